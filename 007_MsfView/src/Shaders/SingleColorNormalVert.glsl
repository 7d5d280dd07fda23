#version 450 core
// Position and normal (normal at 1); every vertex takes the colour uniform.
layout(location = 0) in vec3 position;
layout(location = 1) in vec3 normal;
layout(location = 20) uniform mat4 projection;
layout(location = 21) uniform mat4 modelview;
layout(location = 22) uniform vec4 color;
out vec4 vColor;
out vec3 vNormal;
out vec3 vPosition;
void main()
{
    vec4 p = modelview * vec4(position, 1.0);
    gl_Position = projection * p;
    vPosition = p.xyz;
    vNormal = mat3(modelview) * normal;
    vColor = color;
}
