// DistortionMap: draws the scene (LastTexture) moved by the wave map (InputTexture).
// The map's red and green carry the offset along screen y and x; 0.5 is none.
uniform sampler2D InputTexture;
uniform sampler2D LastTexture;

varying vec4 vTexCoord0;

void main()
{
    vec4 wave = texture2D(InputTexture, vTexCoord0.xy);
    vec2 offset = (wave.gr - 0.5) * 0.05;
    gl_FragColor = texture2D(LastTexture, vTexCoord0.xy + offset);
}
