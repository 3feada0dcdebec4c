using ColorMixer;
using Xunit;

public class RGBtoHSVTests
{
    [Theory]
    [InlineData(255, 0, 0, 0, 100, 100)]    // red
    [InlineData(51, 153, 255, 210, 80, 100)] // a sky blue
    [InlineData(255, 0, 128, 329.88f, 100, 100)] // a pink: the hue wraps below 360
    [InlineData(128, 128, 128, 0, 0, 50.2f)] // grey has no saturation
    public void ConvertsBothWays(float r, float g, float b, float h, float s, float v)
    {
        RGBtoHSV.GetHSV(r, g, b, out float hue, out float saturation, out float value);
        Assert.Equal(h, hue, 1);
        Assert.Equal(s, saturation, 1);
        Assert.Equal(v, value, 1);

        RGBtoHSV.GetRGB(hue, saturation, value, out float red, out float green, out float blue);
        Assert.Equal(r, red, 2);
        Assert.Equal(g, green, 2);
        Assert.Equal(b, blue, 2);
    }
}
