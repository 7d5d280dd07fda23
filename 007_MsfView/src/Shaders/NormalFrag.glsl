#version 450 core
// Ambient plus diffuse light from a point light.
layout(location = 23) uniform vec3 lightPosition;
layout(location = 24) uniform float ambientStrength;
in vec4 vColor;
in vec3 vNormal;
in vec3 vPosition;
out vec4 fragColor;
void main()
{
    vec3 n = normalize(vNormal);
    vec3 l = normalize(lightPosition - vPosition);
    float diffuse = max(dot(n, l), 0.0);
    fragColor = vec4(vColor.rgb * min(ambientStrength + diffuse, 1.0), vColor.a);
}
