// Wire spheres: like ReallySimpleEffect, but a line farther from the camera than g_Len, the
// camera's distance from the world centre (the far side of the planet), fades out.
float4x4 WorldViewProj;
float g_Len;

void SphereVS(float4 inPos : POSITION, float4 inColor : COLOR0,
              out float4 outPos : POSITION, out float4 outColor : COLOR0)
{
    outPos = mul(inPos, WorldViewProj);
    outColor = inColor;
    outColor.a *= saturate(g_Len / max(outPos.w, 0.001));
}

float4 SpherePS(float4 color : COLOR0) : COLOR0
{
    return color;
}

technique RenderSphere
{
    pass P0
    {
        AlphaBlendEnable = true;
        SrcBlend = SrcAlpha;
        DestBlend = InvSrcAlpha;
        VertexShader = compile vs_2_0 SphereVS();
        PixelShader = compile ps_2_0 SpherePS();
    }
}
