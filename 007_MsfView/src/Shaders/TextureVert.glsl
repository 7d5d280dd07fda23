#version 450 core
// Position and texture coordinate (Texture format: uv at 1).
layout(location = 0) in vec3 position;
layout(location = 1) in vec2 uv;
layout(location = 20) uniform mat4 projection;
layout(location = 21) uniform mat4 modelview;
out vec2 vUV;
void main()
{
    gl_Position = projection * modelview * vec4(position, 1.0);
    vUV = uv;
}
