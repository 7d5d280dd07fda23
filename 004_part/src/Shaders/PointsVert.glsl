#version 450 core
// Point vertex: position relative to its block, colour, tag, and a value scaled to 0..1.
layout(location = 0) in vec3 position;
layout(location = 1) in vec4 color;
layout(location = 2) in float label;
layout(location = 3) in float value;
layout(location = 20) uniform mat4 projection;
layout(location = 21) uniform mat4 modelview;
layout(location = 30) uniform vec4 singleColor;
layout(location = 40) uniform int paintMode;
layout(location = 41) uniform int fillMode;
layout(location = 42) uniform int labelMode;
layout(location = 46) uniform int stopCount;
layout(location = 100) uniform float stops[32];
layout(location = 132) uniform vec4 stopColors[32];
layout(location = 164) uniform vec4 palette[16];
out vec4 vColor;

vec4 gradient(float v)
{
    if (stopCount < 1) return vec4(1.0);
    if (v <= stops[0]) return stopColors[0];
    for (int i = 1; i < stopCount; i++)
    {
        if (v <= stops[i])
            return mix(stopColors[i - 1], stopColors[i], (v - stops[i - 1]) / max(stops[i] - stops[i - 1], 1e-6));
    }
    return stopColors[stopCount - 1];
}

void main()
{
    gl_Position = projection * modelview * vec4(position, 1.0);
    int tag = int(label + 0.5);
    bool tagged = tag == 3;
    // Paint mode 1 hides tagged points, mode 2 shows only them.
    if (paintMode == 1 && tagged || paintMode == 2 && !tagged)
        gl_Position = vec4(0.0, 0.0, 2.0, 1.0);
    if (fillMode == 1)
        vColor = singleColor;
    else if (fillMode == 2)
        vColor = gradient(value);
    else
        vColor = color;
    if (paintMode != 1)
    {
        if (labelMode == 0 && tagged)
            vColor = palette[0];
        else if (labelMode == 1 && tag > 0 && tag < 16)
            vColor = palette[tag];
    }
}
