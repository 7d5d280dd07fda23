#version 450 core
layout(location = 0) in vec3 position;
layout(location = 20) uniform mat4 projection;
layout(location = 21) uniform mat4 modelview;
void main()
{
    gl_Position = projection * modelview * vec4(position, 1.0);
}
