using System;
using PaintDotNet;
using System.Drawing;


namespace ColorMixer
{
    internal class Utils
    {
        public static double XClamp(double x, double min, double max)
        {
            if (x < min)
            {
                return min;
            }

            if (x > max)
            {
                return max;
            }

            return x;
        }

        public static float XClamp(float x, float min, float max)
        {
            if (x < min)
            {
                return min;
            }

            if (x > max)
            {
                return max;
            }

            return x;
        }

        public static int XClamp(int x, int min, int max)
        {
            if (x < min)
            {
                return min;
            }

            if (x > max)
            {
                return max;
            }

            return x;
        }

        public static byte XClampToByte(double x)
        {
            if (x > 255)
            {
                return 255;
            }

            if (x < 0)
            {
                return 0;
            }

            return (byte)Math.Round(x);
        }

        public static byte XClampToByte(float x)
        {
            if (x > 255)
            {
                return 255;
            }

            if (x < 0)
            {
                return 0;
            }

            return (byte)Math.Round(x);
        }

        public static byte XClampToByte(int x)
        {
            if (x > 255)
            {
                return 255;
            }

            if (x < 0)
            {
                return 0;
            }

            return (byte)x;
        }

        public static float XLerp(float from, float to, float frac)
        {
            return from + (frac * (to - from));
        }

        public static double XLerp(double from, double to, double frac)
        {
            return from + (frac * (to - from));
        }

        public static PointF XLerp(PointF from, PointF to, float frac)
        {
            return new PointF(XLerp(from.X, to.X, frac), XLerp(from.Y, to.Y, frac));
        }

        public static int XColorDifference(ColorBgra a, ColorBgra b)
        {
            return (int)Math.Ceiling(Math.Sqrt(XColorDifferenceSquared(a, b)));
        }

        public static int XColorDifferenceSquared(ColorBgra a, ColorBgra b)
        {
            int val = 0;
            int v;
            v = a.R - b.R; val += v * v;
            v = a.G - b.G; val += v * v;
            v = a.B - b.B; val += v * v;
            return val / 3;
        }
    }
}
