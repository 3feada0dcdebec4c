using System;
using System.Drawing;
using ColorMixer;
using PaintDotNet;
using PaintDotNet.Effects;
using Xunit;

public class EffectPluginTests
{
    internal static readonly ColorBgra[] Colours =
    {
        ColorBgra.FromBgra(0, 0, 255, 255),     // red
        ColorBgra.FromBgra(0, 255, 255, 255),   // yellow
        ColorBgra.FromBgra(0, 200, 0, 128),     // green, half transparent
        ColorBgra.FromBgra(255, 0, 0, 255),     // blue
        ColorBgra.FromBgra(90, 140, 200, 255),  // a light orange
        ColorBgra.FromBgra(128, 128, 128, 255), // grey
        ColorBgra.FromBgra(0, 0, 100, 255),     // a dark red
        ColorBgra.FromBgra(200, 200, 255, 255), // a light red
    };

    // renders the colours, a pixel each in one row, as the host does: rois[startIndex] alone, or the whole row
    internal static unsafe ColorBgra[] Render(EffectConfigToken token, int startIndex = 0, params Rectangle[] rois)
    {
        using (Surface src = new Surface(Colours.Length, 1), dst = new Surface(Colours.Length, 1))
        {
            for (int x = 0; x < Colours.Length; ++x)
            {
                *src.GetPointAddressUnchecked(x, 0) = Colours[x];
            }
            if (rois.Length == 0)
            {
                rois = new[] { new Rectangle(0, 0, Colours.Length, 1) };
            }
            EffectPlugin effect = new EffectPlugin();
            RenderArgs dstArgs = new RenderArgs(dst), srcArgs = new RenderArgs(src);
            effect.SetRenderInfo(token, dstArgs, srcArgs);
            effect.Render(token, dstArgs, srcArgs, rois, startIndex, 1);
            ColorBgra[] output = new ColorBgra[Colours.Length];
            for (int x = 0; x < Colours.Length; ++x)
            {
                output[x] = *dst.GetPointAddressUnchecked(x, 0);
            }
            return output;
        }
    }

    static void AssertNear(ColorBgra expected, ColorBgra actual)
    {
        string message = $"expected {expected.R},{expected.G},{expected.B},{expected.A}, got {actual.R},{actual.G},{actual.B},{actual.A}";
        Assert.True(Math.Abs(expected.R - actual.R) <= 1 && Math.Abs(expected.G - actual.G) <= 1
            && Math.Abs(expected.B - actual.B) <= 1 && expected.A == actual.A, message);
    }

    [Fact]
    public void TheHostListsItUnderAdjustments()
    {
        EffectPlugin effect = new EffectPlugin();
        Assert.Equal("Color Mixer", effect.Name);
        Assert.NotNull(effect.Image);
        Assert.Null(effect.SubMenuName);
        Assert.Equal(EffectFlags.Configurable, effect.Flags);
        EffectCategoryAttribute category = (EffectCategoryAttribute)Attribute.GetCustomAttribute(typeof(EffectPlugin), typeof(EffectCategoryAttribute));
        Assert.Equal(EffectCategory.Adjustment, category.Category);
    }

    internal static void AssertLeavesThePictureAsItIs(EffectConfigToken token)
    {
        ColorBgra[] output = Render(token);
        for (int x = 0; x < Colours.Length; ++x)
        {
            AssertNear(Colours[x], output[x]);
        }
    }

    [Fact]
    public void TheDefaultTokenLeavesThePictureAsItIs()
    {
        AssertLeavesThePictureAsItIs(new EffectPluginConfigToken());
    }

    [Fact]
    public void AHueShiftMovesOnlyItsOwnRange()
    {
        ColorBgra[] output = Render(new EffectPluginConfigToken { hueRed = 120 });
        AssertNear(ColorBgra.FromBgra(0, 255, 0, 255), output[0]);
        AssertNear(Colours[3], output[3]);
    }

    [Fact]
    public void BaseSaturationZeroTurnsColoursGrey()
    {
        foreach (ColorBgra pixel in Render(new EffectPluginConfigToken { satBase = 0 }))
        {
            Assert.True(pixel.R == pixel.G && pixel.G == pixel.B, $"{pixel.R},{pixel.G},{pixel.B} is not grey");
        }
    }

    [Fact]
    public void WithOnlyShadowsALightPixelIsLeftAloneAndADarkOneChanges()
    {
        ColorBgra[] output = Render(new EffectPluginConfigToken { satBase = 0, Midtones = false, Highlights = false });
        AssertNear(Colours[7], output[7]);
        Assert.Equal(output[6].R, output[6].G);
    }

    [Fact]
    public void WithTheEffectOffTheSourceIsCopiedThrough()
    {
        ColorBgra[] output = Render(new EffectPluginConfigToken { EffectOn = false, hueRed = 120, satBase = 0, lightBase = 50 });
        Assert.Equal(Colours, output);
    }

    [Fact]
    public void OnlyTheRectanglesFromStartIndexAreWritten()
    {
        // rois[1] alone is rendered: the pixels 2 and 3
        ColorBgra[] output = Render(new EffectPluginConfigToken { satBase = 0 }, 1, new Rectangle(0, 0, 2, 1), new Rectangle(2, 0, 2, 1));
        Assert.Equal(default(ColorBgra), output[0]);
        Assert.Equal(output[3].R, output[3].B);
        Assert.Equal(default(ColorBgra), output[4]);
    }
}
