#version 450 core
in vec4 vColor;
out vec4 fragColor;

void main()
{
    fragColor = vec4(vColor.rgb, 1.0);
}
