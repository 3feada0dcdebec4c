// Does the host's part in place of Paint.NET: lists the effect, shows its dialog and, on OK,
// renders the input picture with the dialog's token into a PNG at the output path.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ColorMixer;
using PaintDotNet;
using PaintDotNet.Effects;

static class Program
{
    static unsafe int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: ColorMixerExample INPUT-PICTURE OUTPUT.png");
            return 2;
        }

        EffectPlugin effect = new EffectPlugin();
        EffectCategoryAttribute category = (EffectCategoryAttribute)Attribute.GetCustomAttribute(typeof(EffectPlugin), typeof(EffectCategoryAttribute));
        Console.WriteLine(category.Category + ": " + effect.Name);

        EffectConfigDialog dialog = effect.CreateConfigDialog();
        dialog.Text = effect.Name;
        if (dialog.ShowDialog() != DialogResult.OK)
        {
            Console.WriteLine("Cancelled: nothing written.");
            return 0;
        }

        using (Bitmap picture = new Bitmap(args[0]))
        using (Surface src = new Surface(picture.Width, picture.Height))
        using (Surface dst = new Surface(picture.Width, picture.Height))
        {
            int width = picture.Width, height = picture.Height;
            for (int y = 0; y < height; ++y)
            {
                for (int x = 0; x < width; ++x)
                {
                    Color color = picture.GetPixel(x, y);
                    *src.GetPointAddressUnchecked(x, y) = ColorBgra.FromBgra(color.B, color.G, color.R, color.A);
                }
            }

            RenderArgs dstArgs = new RenderArgs(dst), srcArgs = new RenderArgs(src);
            effect.SetRenderInfo(dialog.EffectToken, dstArgs, srcArgs);
            effect.Render(dialog.EffectToken, dstArgs, srcArgs, new[] { new Rectangle(0, 0, width, height) }, 0, 1);

            using (Bitmap output = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                for (int y = 0; y < height; ++y)
                {
                    for (int x = 0; x < width; ++x)
                    {
                        ColorBgra pixel = *dst.GetPointAddressUnchecked(x, y);
                        output.SetPixel(x, y, Color.FromArgb(pixel.A, pixel.R, pixel.G, pixel.B));
                    }
                }
                output.Save(args[1], ImageFormat.Png);
            }
        }
        Console.WriteLine("Written: " + args[1]);
        return 0;
    }
}
