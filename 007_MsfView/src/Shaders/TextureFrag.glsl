#version 450 core
layout(binding = 0) uniform sampler2D image;
in vec2 vUV;
out vec4 fragColor;
void main()
{
    fragColor = texture(image, vUV);
}
