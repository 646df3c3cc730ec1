// PaletteSwap: each pixel whose colour is SourceColorN is shown in PaletteColorN.
// Source of the effect Content.Load<Effect>("PaletteSwap"), written by stubs/XnbWriter.
#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif

uniform vec4 SourceColor1;
uniform vec4 SourceColor2;
uniform vec4 SourceColor3;
uniform vec4 SourceColor4;
uniform vec4 PaletteColor1;
uniform vec4 PaletteColor2;
uniform vec4 PaletteColor3;
uniform vec4 PaletteColor4;
uniform sampler2D TextureSampler;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;

void main()
{
    vec4 color = texture2D(TextureSampler, vTexCoord0.xy) * vFrontColor;
    vec4 result = color;
    if (distance(color.rgb, SourceColor1.rgb) < 0.02) result.rgb = PaletteColor1.rgb;
    if (distance(color.rgb, SourceColor2.rgb) < 0.02) result.rgb = PaletteColor2.rgb;
    if (distance(color.rgb, SourceColor3.rgb) < 0.02) result.rgb = PaletteColor3.rgb;
    if (distance(color.rgb, SourceColor4.rgb) < 0.02) result.rgb = PaletteColor4.rgb;
    gl_FragColor = result;
}
