using PaintDotNet.Effects;

namespace ColorMixer
{
    // the settings that Render reads. a new token leaves a picture as it is:
    // no hue shift, saturation 100, lightness and contrast 0, all tones, the effect on.
    public class EffectPluginConfigToken : EffectConfigToken
    {
        // hue shift in degrees, per colour range and for all colours (Base)
        public int hueRed, hueYellow, hueGreen, hueCyan, hueBlue, hueMagenta, hueBase;

        public int satRed = 100, satYellow = 100, satGreen = 100, satCyan = 100, satBlue = 100, satMagenta = 100, satBase = 100;

        public int lightRed, lightYellow, lightGreen, lightCyan, lightBlue, lightMagenta, lightBase;

        public int contRed, contYellow, contGreen, contCyan, contBlue, contMagenta, contBase;

        // the effect is on
        public bool EffectOn = true;

        // the tones that the effect acts on
        public bool Shadows = true, Midtones = true, Highlights = true;
    }
}
