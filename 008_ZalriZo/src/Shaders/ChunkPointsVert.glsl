#version 450 core
// Chunk points (ChunkPoint records) coloured by the display settings, as UniformUploader and
// ChunkCache bind them.
layout(location = 0) in vec3 position;      // relative to the cloud origin
layout(location = 1) in float reflectivity;
layout(location = 2) in float time;
layout(location = 3) in float angle;
layout(location = 4) in float pdop;
layout(location = 5) in uvec4 numbers;      // scan file, echo, mirror, flags

layout(location = 20) uniform mat4 projection;
layout(location = 21) uniform vec3 offset;  // cloud origin minus camera centre
layout(location = 30) uniform int colorType;
layout(location = 31) uniform int rampCount;
layout(location = 32) uniform float rampPositions[32];
layout(location = 64) uniform vec4 rampColors[32];
layout(location = 100) uniform int rangeCount;  // negative: no range filter
layout(location = 101) uniform vec2 ranges[69];
layout(location = 170) uniform ivec4 echoFlags;
layout(location = 171) uniform ivec4 mirrorFlags;
layout(location = 172) uniform ivec4 scanFlags[8];
layout(location = 180) uniform vec3 mountOffset; // the session's mount offsets on the secondary scan
layout(location = 181) uniform float heightBase; // cloud origin height above its lowest point

out vec4 vColor;

vec4 ramp(float v)
{
    if (rampCount < 1) return vec4(1.0);
    if (v <= rampPositions[0]) return rampColors[0];
    for (int i = 1; i < rampCount; i++)
    {
        if (v <= rampPositions[i])
            return mix(rampColors[i - 1], rampColors[i], (v - rampPositions[i - 1]) / max(rampPositions[i] - rampPositions[i - 1], 1e-6));
    }
    return rampColors[rampCount - 1];
}

int rangeOf(float t)
{
    for (int i = 0; i < rangeCount; i++)
    {
        if (t >= ranges[i].x && t <= ranges[i].y && ranges[i] != vec2(0.0)) return i;
    }
    return -1;
}

void main()
{
    vec3 p = position + mountOffset;
    gl_Position = projection * vec4(p + offset, 1.0);
    gl_PointSize = 3.0;

    int scn = int(numbers.x);
    int echo = int(numbers.y);
    int mirror = int(numbers.z);
    int range = rangeCount < 0 ? 0 : rangeOf(time);
    bool shown = range >= 0
        && (echo < 1 || echo > 4 || echoFlags[echo - 1] != 0)
        && (mirror < 1 || mirror > 4 || mirrorFlags[mirror - 1] != 0)
        && (scn > 31 || scanFlags[scn / 4][scn % 4] != 0);
    if (!shown)
    {
        gl_Position = vec4(2.0, 2.0, 2.0, 1.0);
    }

    float v;
    if (colorType == 0) v = p.z + heightBase;
    else if (colorType == 1) v = reflectivity;
    else if (colorType == 2) v = float(scn);
    else if (colorType == 3) v = float(echo);
    else if (colorType == 4) v = float(mirror);
    else if (colorType == 5) v = float(max(range, 0) % 8);
    else if (colorType == 6) v = abs(angle);
    else if (colorType == 7) v = pdop;
    else { vColor = vec4(1.0); return; }
    vColor = ramp(v);
}
