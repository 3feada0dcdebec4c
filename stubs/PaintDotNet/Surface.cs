// Stand-in for Paint.NET (the host program that loads the plugin, not rebuilt here):
// its pixel types, with real pixels and a real copy.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PaintDotNet
{
    // one pixel, stored in the order blue, green, red, alpha
    [StructLayout(LayoutKind.Sequential)]
    public struct ColorBgra
    {
        public byte B;
        public byte G;
        public byte R;
        public byte A;

        public static ColorBgra FromBgra(byte b, byte g, byte r, byte a)
        {
            ColorBgra color;
            color.B = b;
            color.G = g;
            color.R = r;
            color.A = a;
            return color;
        }
    }

    // a picture: width x height pixels, row after row, in memory that does not move until
    // its owner disposes of it
    public sealed class Surface : IDisposable
    {
        readonly GCHandle pixels;

        public Surface(int width, int height)
        {
            Width = width;
            pixels = GCHandle.Alloc(new ColorBgra[width * height], GCHandleType.Pinned);
        }

        public void Dispose()
        {
            pixels.Free();
        }

        public int Width { get; }

        public unsafe ColorBgra* GetPointAddressUnchecked(int x, int y)
        {
            return (ColorBgra*)pixels.AddrOfPinnedObject() + y * Width + x;
        }
    }

    // what an effect renders from or into
    public class RenderArgs
    {
        public RenderArgs(Surface surface)
        {
            Surface = surface;
        }

        public Surface Surface { get; }
    }

    public static class UnaryPixelOps
    {
        // leaves pixels as they are: copies them from src to dst
        public class Identity
        {
            public unsafe void Apply(Surface dst, Surface src, Rectangle[] rois, int startIndex, int length)
            {
                for (int i = startIndex; i < startIndex + length; ++i)
                {
                    Rectangle rect = rois[i];
                    for (int y = rect.Top; y < rect.Bottom; ++y)
                    {
                        for (int x = rect.Left; x < rect.Right; ++x)
                        {
                            *dst.GetPointAddressUnchecked(x, y) = *src.GetPointAddressUnchecked(x, y);
                        }
                    }
                }
            }
        }
    }
}
