#version 450 core
// A quad already in clip space (-1..1); the texture coordinate follows the position, and a flip
// of -1 turns the texture upside down (bitmaps store their top row first).
layout(location = 0) in vec3 position;
layout(location = 20) uniform float flip;
out vec2 vUV;
void main()
{
    gl_Position = vec4(position.xy, 0.0, 1.0);
    vUV = vec2(position.x, position.y * flip) * 0.5 + 0.5;
}
