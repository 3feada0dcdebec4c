using System;

namespace ColorMixer
{
    /// <summary>
    /// provides methods for converting RGB to HSV or vice versa
    /// </summary>
    public static class RGBtoHSV
    {
        
        /// <summary>
        /// Takes channels in 0..255 and returns h in [0, 360), s and v in 0..100. Gray and black
        /// give s 0 and h 0.
        /// </summary>
        public static void GetHSV(float r, float g, float b, out float h, out float s, out float v)
        {
            //normalized color values
            r = r / 255f;
            g = g / 255f;
            b = b / 255f;



            //max color value to calculate v
            float max = System.Math.Max(System.Math.Max(r, g), b);

            //min color value to calculate v
            float min = System.Math.Min(System.Math.Min(r, g), b);


            //expected output
            float hue = 0f;
            float saturation = 0f;
            float value = 0f;


            //downscale color value
            value = max;

            //get delta of color
            float delta = max - min;

            if (max == 0 || delta == 0)
            {
                //black or gray color tone        
                saturation = 0f;
                hue = 0f;
            }
            else
            {
                saturation = delta / max;

                // Ties for the maximum resolve to red, then green. Sector bases 0, 2 and 4 become
                // 0, 120 and 240 degrees.
                if (r == max)
                {
                    hue = (g - b) / delta;
                }
                else if (g == max)
                {
                    hue = 2f + ((b - r) / delta);
                }
                else // b == max
                {
                    hue = 4f + ((r - g) / delta);
                }
                    
            }

            //get hue
            hue = hue * 60f;

            //if value in negative
            //add negative sum with 360 to get 0-360 range
            if (hue < 0f){
                // A red maximum with g < b gives a negative sector: r 1, g 0, b 0.5 yields -30,
                // which becomes 330.
                hue = hue + 360f;
            }

            //upscale color value
            saturation = saturation * 100f;
            value = value * 100f;
		
		h = hue; s = saturation; v = value;
        }



 /// <summary>
 /// Expects s and v in 0..100 and returns channels in 0..255.
 /// </summary>
 public static void GetRGB(float h, float s, float v, out float r, out float g, out float b)
        {
		// Maps 360 to 0 so the sector index stays in 0..5 for h in [0, 360].
		h = h % 360;
		
            //initial values
            float Rf = 0f;  
            float Gf = 0f;
            float Bf = 0f;

            //normalized hsv values
            float saturation = s/100;
            float value = v/100;


            //if saturation = 0, return v
            if (saturation == 0)
            {
                //white or gray color tone
                Rf = value;
                Gf = value;
                Bf = value;

            }
		else
		{

            //black or other color tone

            float f;
            float p;
            float q;
            float t;
		int I;
            float hue = h/60;
            
            // Sector index and the fraction within it: h 90 gives I 1 and f 0.5.
            I = (int)Math.Floor(hue);
            f = hue - I;     

            
            p = value * (1f - saturation);
            q = value * (1f - saturation * f);
            t = value * (1f - saturation * (1f - f));

            // Each sector sets one channel to value, one to p, and one to the rising t or falling
            // q.
            switch ((I))
            {
                case 0:
                    Rf = value;
                    Gf = t;
                    Bf = p;
                    break;
                    

                case 1:
                    Rf = q;
                    Gf = value;
                    Bf = p;
                    break;

                case 2:
                    Rf = p;
                    Gf = value;
                    Bf = t;
                    break;

                case 3:
                    Rf = p;
                    Gf = q;
                    Bf = value;
                    break;

                case 4:
                    Rf = t;
                    Gf = p;
                    Bf = value;
                    break;
                
                case 5:
                    Rf = value;
                    Gf = p;
                    Bf = q;
                    break;
            }
		
		}

            //convert values to rgb value
            r = Rf*255; g = Gf*255; b = Bf*255;
            
        }



    }
}
