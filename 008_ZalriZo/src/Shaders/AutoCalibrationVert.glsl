#version 450 core
// AutoCalibrator's pass rendering: one pass (a time range) of the chunk points, seen from above,
// coloured by height. depthSign -1 puts higher points nearer, +1 lower ones.
layout(location = 0) in vec3 position;
layout(location = 2) in float time;

layout(location = 20) uniform vec2 scale;      // clip units per world unit
layout(location = 21) uniform vec3 offset;     // cloud origin minus view centre, plus the pass shift
layout(location = 22) uniform vec2 passRange;  // times of the pass
layout(location = 23) uniform float depthSign;

out float height;

void main()
{
    vec3 p = position + offset;
    height = p.z;
    gl_Position = vec4(p.xy * scale, depthSign * p.z / 1000.0, 1.0);
    gl_PointSize = 3.0;
    if (time < passRange.x || time > passRange.y)
        gl_Position = vec4(2.0, 2.0, 2.0, 1.0);
}
