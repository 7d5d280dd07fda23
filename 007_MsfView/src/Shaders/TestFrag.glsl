#version 450 core
layout(location = 22) uniform vec4 color;
out vec4 fragColor;
void main()
{
    fragColor = color;
}
