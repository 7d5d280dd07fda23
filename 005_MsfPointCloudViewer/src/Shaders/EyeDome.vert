#version 450 core
// Screen quad in clip space; the texture coordinate follows the position.
layout(location = 0) in vec3 position;
out vec2 vUV;
void main()
{
    gl_Position = vec4(position.xy, 0.0, 1.0);
    vUV = position.xy * 0.5 + 0.5;
}
