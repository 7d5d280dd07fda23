#version 450 core
// The height mapped from [-256, 256) onto [0, 1) and written as four base-255 digits, red first.
in float height;
out vec4 fragColor;

void main()
{
    float t = clamp((height + 256.0) / 512.0, 0.0, 0.999999) * 255.0;
    float r = floor(t); t = (t - r) * 255.0;
    float g = floor(t); t = (t - g) * 255.0;
    float b = floor(t); t = (t - b) * 255.0;
    float a = floor(t);
    fragColor = vec4(r, g, b, a) / 255.0;
}
