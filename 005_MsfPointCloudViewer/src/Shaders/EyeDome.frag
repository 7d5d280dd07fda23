#version 450 core
// Eye-dome lighting: a pixel is darkened by how far its eight neighbours lie in front of it.
// mode 0 = shaded colour, 1 = depth as grey, 2 = shading only.
layout(binding = 0) uniform sampler2D colorImage;
layout(binding = 1) uniform sampler2D depthImage;
layout(location = 30) uniform int mode;
layout(location = 31) uniform float strength;
layout(location = 32) uniform vec2 texelSize;
in vec2 vUV;
out vec4 fragColor;
void main()
{
    vec4 color = texture(colorImage, vUV);
    float depth = texture(depthImage, vUV).r;
    if (depth >= 1.0)
    {
        fragColor = color;
        return;
    }
    float response = 0.0;
    for (int i = 0; i < 8; i++)
    {
        float a = float(i) * 0.78539816;
        float d = texture(depthImage, vUV + vec2(cos(a), sin(a)) * texelSize).r;
        if (d < 1.0)
            response += max(0.0, depth - d) * strength;
    }
    float shade = exp(-response / 8.0);
    if (mode == 1)
        fragColor = vec4(vec3(depth), color.a);
    else if (mode == 2)
        fragColor = vec4(vec3(shade), color.a);
    else
        fragColor = vec4(color.rgb * shade, color.a);
}
