// Lines and trails: each position times WorldViewProj, the vertex colour passed through.
float4x4 WorldViewProj;

void TransformVS(float4 inPos : POSITION, float4 inColor : COLOR0,
                 out float4 outPos : POSITION, out float4 outColor : COLOR0)
{
    outPos = mul(inPos, WorldViewProj);
    outColor = inColor;
}

float4 TransformPS(float4 color : COLOR0) : COLOR0
{
    return color;
}

technique TransformTechnique
{
    pass P0
    {
        VertexShader = compile vs_1_1 TransformVS();
        PixelShader = compile ps_1_1 TransformPS();
    }
}
