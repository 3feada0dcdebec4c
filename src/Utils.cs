/*
 * Static helpers for clamping, conversion to byte, linear interpolation and RGB distance; Render
 * uses ClampToByte(float) to turn its float channels into final bytes.
 */
using System;
using PaintDotNet;
using System.Drawing;


namespace ColorMixer
{
    internal class Utils
    {
        public static double Clamp(double x, double min, double max)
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

        public static float Clamp(float x, float min, float max)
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

        public static int Clamp(int x, int min, int max)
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

        /// <summary>
        /// Clips to 0–255 and rounds the rest with Math.Round's default to-even rule, so 2.5
        /// becomes 2 and 3.5 becomes 4.
        /// </summary>
        public static byte ClampToByte(double x)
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

        public static byte ClampToByte(float x)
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

        public static byte ClampToByte(int x)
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

        /// <summary>
        /// frac is not clamped: 0 gives from, 1 gives to, and values outside that range
        /// extrapolate.
        /// </summary>
        public static float Lerp(float from, float to, float frac)
        {
            return from + (frac * (to - from));
        }

        public static double Lerp(double from, double to, double frac)
        {
            return from + (frac * (to - from));
        }

        public static PointF Lerp(PointF from, PointF to, float frac)
        {
            return new PointF(Lerp(from.X, to.X, frac), Lerp(from.Y, to.Y, frac));
        }

        public static int ColorDifference(ColorBgra a, ColorBgra b)
        {
            // Ceiling of the root of the mean squared difference; e.g. a squared mean of 3 gives
            // √3 ≈ 1.73, rounded up to 2.
            return (int)Math.Ceiling(Math.Sqrt(ColorDifferenceSquared(a, b)));
        }

        /// <summary>
        /// Ignores alpha and divides the summed squares by 3 with integer division; e.g. channel
        /// differences 3, 0, 0 give 9/3 = 3.
        /// </summary>
        public static int ColorDifferenceSquared(ColorBgra a, ColorBgra b)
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
