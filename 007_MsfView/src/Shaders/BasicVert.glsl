#version 450 core
// Position and per-vertex colour (XyzRgba format).
layout(location = 0) in vec3 position;
layout(location = 1) in vec4 color;
layout(location = 20) uniform mat4 projection;
layout(location = 21) uniform mat4 modelview;
out vec4 vColor;
void main()
{
    gl_Position = projection * modelview * vec4(position, 1.0);
    vColor = color;
}
