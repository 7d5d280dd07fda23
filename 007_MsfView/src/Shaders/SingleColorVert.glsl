#version 450 core
// Position only; every vertex takes the colour uniform.
layout(location = 0) in vec3 position;
layout(location = 20) uniform mat4 projection;
layout(location = 21) uniform mat4 modelview;
layout(location = 22) uniform vec4 color;
out vec4 vColor;
void main()
{
    gl_Position = projection * modelview * vec4(position, 1.0);
    vColor = color;
}
