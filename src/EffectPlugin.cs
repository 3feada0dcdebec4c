/*
 * Implements a Paint.NET adjustment that selectively changes colors. Each source pixel is
 * converted to HSV and its hue is remapped through six user-set anchor hues plus a global shift.
 * Saturation, brightness and contrast amounts are then chosen for the pixel's hue band, blending
 * between neighbouring bands. Every change is scaled by a tone weight, which comes from the
 * pixel's luma and the Shadows/Midtones/Highlights flags, and by a low-saturation fade. Render
 * reads all its settings from the token built by the dialog that CreateConfigDialog returns,
 * writes rows through raw pointers, and copies pixels unchanged when the effect is switched off.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace ColorMixer
{
    // this is the entry point for your plugin. all it has to do is associate some
    // string metadata with your plugin and give Paint.NET a way to create an
    // instance of it per-invocation.
    [EffectCategory(EffectCategory.Adjustment)]
    public class EffectPlugin
      : PaintDotNet.Effects.Effect
    {
        public static string StaticName
        {
            get
            {
                return "Color Mixer";
            }
        }

        /// <summary>
        /// Builds a new Bitmap on every access from the manifest resource EffectPluginIcon.png,
        /// looked up in the namespace of EffectPlugin; if that resource is absent from the
        /// assembly, construction throws.
        /// </summary>
        public static Bitmap StaticImage
        {
            get
            {
				return new Bitmap(typeof(EffectPlugin), "EffectPluginIcon.png");
			}
        }

        public static string StaticSubMenuName
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// The Configurable flag makes Paint.NET open the dialog from CreateConfigDialog before
        /// rendering.
        /// </summary>
        public EffectPlugin()
            : base(StaticName, StaticImage, StaticSubMenuName, EffectFlags.Configurable)
        {
        }

        /// <summary>
        /// Identity pixel op that Render uses to copy src to dst unchanged when the effect is
        /// turned off.
        /// </summary>
        PaintDotNet.UnaryPixelOps.Identity Nop = new PaintDotNet.UnaryPixelOps.Identity();
		
        public override EffectConfigDialog CreateConfigDialog()
        {
            return new EffectPluginConfigDialog();
        }

        protected override void OnSetRenderInfo(EffectConfigToken parameters,
                                                RenderArgs dstArgs, RenderArgs srcArgs)
        {
            base.OnSetRenderInfo(parameters, dstArgs, srcArgs);
        }

        public override unsafe void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            // The cast throws if Paint.NET passes any token type other than
            // EffectPluginConfigToken.
            EffectPluginConfigToken token = (EffectPluginConfigToken)parameters;
		int SatRed = token.satRed;
		int SatYellow = token.satYellow;
		int SatGreen = token.satGreen;
		int SatCyan = token.satCyan;
		int SatBlue = token.satBlue;
		int SatMagenta = token.satMagenta;
		int SatBase = token.satBase;
		
		bool EffectOn = token.EffectOn;
		
		
		int HueRed = token.hueRed;
		// Each anchor is the user offset plus the colour's base hue, so all-zero offsets give
		// anchors at 0, 60, 120, 180, 240 and 300 and leave hue unchanged.
		int HueYellow = (token.hueYellow) + 60;
		int HueGreen = (token.hueGreen) + 120;
		int HueCyan = (token.hueCyan) + 180;
		int HueBlue = (token.hueBlue) + 240;
		int HueMagenta = (token.hueMagenta) + 300;
		int HueBase = token.hueBase;
		
		
		int LightRed = token.lightRed;
		int LightYellow = token.lightYellow;
		int LightGreen = token.lightGreen;
		int LightCyan = token.lightCyan;
		int LightBlue = token.lightBlue;
		int LightMagenta = token.lightMagenta;
		int LightBase = token.lightBase;
		
		int ContRed = token.contRed;
		int ContYellow = token.contYellow;
		int ContGreen = token.contGreen;
		int ContCyan = token.contCyan;
		int ContBlue = token.contBlue;
		int ContMagenta = token.contMagenta;
		int ContBase = token.contBase;
		
		
		bool Shadows = token.Shadows;
		bool Midtones = token.Midtones;
		bool Highlights = token.Highlights;
		
		Surface dst = dstArgs.Surface;
        	Surface src = srcArgs.Surface;
		
		// Bypass path: src is copied to dst for the same rectangles, so the output still gets
		// written.
		if(EffectOn == false)
		{
			Nop.Apply(dst,src,rois,startIndex,length);return;
		}

            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    // Unchecked addresses rely on every roi lying inside both surfaces; the two
                    // pointers advance together once per pixel.
                    ColorBgra* srcPixelPtr = src.GetPointAddressUnchecked(rect.Left, y);
                    ColorBgra* dstPixelPtr = dst.GetPointAddressUnchecked(rect.Left, y);
                    byte a;
                    float r,g,b,h,s,v;
                    ColorBgra pixel;
                
                    for (int x = rect.Left; x < rect.Right; ++x)
    				{
				
					pixel = *srcPixelPtr;
					r = pixel.R;
					g = pixel.G;
                   		 	b = pixel.B;
                   		 	a = pixel.A;
					
					RGBtoHSV.GetHSV(r, g, b, out h, out s, out v);
					// Luma on a 0–255 scale; the tone-weight ramps below compare against it.
					float lightness = 0.114f*b + 0.587f*g + 0.299f*r;
						 
						 float ShadowsEnd = 85f;
						 float ShadowsFadeEnd = 115f;
						 
						 float MidtonesEnd = 170f;
						 
						 // Stays 1 when all three flags are set, because none of the branches
						 // below matches that combination.
						 float toneWeight = 1f;
						 
						 
						 // Shadows only: full weight up to 85, then a linear fade to 0 at 115;
						 // e.g. lightness 100 gives 1 - 15/30 = 0.5.
						 if(Shadows == true && Midtones == false && Highlights == false)
						 {
							 if(lightness > ShadowsEnd){
							 	toneWeight = 1f - (lightness - ShadowsEnd) / 30f;}
							 if(lightness > ShadowsFadeEnd){
							 	toneWeight = 0f;}
						 }
						 if(Shadows == true)
						 {
							 // Shadows plus Midtones: full weight up to 170, fading to 0 at 200.
							 if(Midtones == true && Highlights == false)
							 {
							 	if(lightness > MidtonesEnd){
							 		toneWeight = 1f - (lightness - MidtonesEnd) / 30f;}
							 if(lightness > 200f){
							 	toneWeight = 0f;}
							 }
						 }
						 if(Shadows == false)
						 {
							 if(Midtones == true && Highlights == false)
							 {
							 // Midtones only: ramps from 0 at 55 to 1 at 85, holds until 170, then
							 // fades to 0 at 200; e.g. lightness 70 gives 0.5.
							 if(lightness < ShadowsEnd){
							 	toneWeight = (lightness - 55f) / 30f;}
							 if(lightness < 55f){
							 	toneWeight = 0f;}
							 if(lightness > MidtonesEnd){
							 	toneWeight = 1f - (lightness - MidtonesEnd) / 30f;}
							 if(lightness > 200f){
							 	toneWeight = 0f;}
							 }
						 }
						 if(Shadows == false)
						 {
						 if(Midtones == true)
						 {
							 if(Highlights == true)
							 {
							 // Midtones plus Highlights: the same ramp-in from 55 to 85, then full
							 // weight to the top.
							 if(lightness < ShadowsEnd){
							 	toneWeight = (lightness - 55f) / 30f;}
							 if(lightness < 55f){
							 	toneWeight = 0f;}
							 }
						 }
						 
						 }
						 if(Shadows == false)
						 {
						 if(Midtones == false)
						 {
							 if(Highlights == true)
							 {
							 // Highlights only: 0 below 140, rising to 1 at 170; e.g. lightness
							 // 155 gives 0.5.
							 if(lightness < MidtonesEnd){
							 	toneWeight = (lightness - 140f) / 30f;}
							 if(lightness < 140f){
							 	toneWeight = 0f;}
							 }
						 }
						 
						 }
						 if(Shadows == true && Midtones == false)
						 {
						 if(Highlights == true)
						 {
							 // Shadows plus Highlights: 1 below 85, fading to 0 at 115, 0 from 115
							 // to 140, then rising to 1 at 170.
							 toneWeight = 0f;
							 if(lightness < ShadowsFadeEnd){
							 	toneWeight = 1f - (lightness - ShadowsEnd) / 30f;}
							 if(lightness < ShadowsEnd){
							 	toneWeight = 1f;}
							 
							 if(lightness > 140f){
							 	toneWeight = (lightness - 140f) / 30f;}
							 if(lightness > MidtonesEnd){
							 	toneWeight = 1f;}
							 
						 }
						 
						 }
						 if(Shadows == false)
						 {
						 if(Midtones == false)
						 {
						 if(Highlights == false)
						 {
						 // No tone selected: weight 0, so hue, saturation, brightness and contrast
						 // all stay as in the source.
						 toneWeight = 0f;
						 }
						 }
						 }
						 
					//Satty
					float saturationWeight = 1f;
					// s is on a 0–100 scale, so nearly gray pixels fade in; e.g. s = 4 gives 0.5.
					// Only brightness and contrast use this weight.
					if(s < 8f){
					saturationWeight = s / 8f;}

					//Colors
				    int HueRedAt360 = 360 + HueRed ;
					
				    // Piecewise-linear map from source hue to target hue through the anchors; e.g.
				    // with HueRed 0 and HueYellow 70, h = 30 maps to 30 × 70/60 = 35.
				    float newHue = 0;
				    if (h == 0)
				    {
				            newHue = HueRed;
				    }
				    if ((h > 0) && (h < 60))
				    {
				            newHue = HueRed + (h - 0) * ((float)(HueYellow - HueRed) / (60 - 0));
				    }
				    if (h  == 60)
				    {
				            newHue = HueYellow;
				    }
				    if ((h > 60) && (h < 120))
				    {
				            newHue = HueYellow + (h - 60) * ((float)(HueGreen - HueYellow) / (120 - 60));
				    }
				    if (h  == 120)
				    {
				            newHue = HueGreen;
				    }
				    if ((h > 120) && (h < 180))
				    {
				            newHue = HueGreen + (h - 120) * ((float)(HueCyan - HueGreen) / (180 - 120));
				    }
				    if (h  == 180)
				    {
				            newHue = HueCyan;
				    }
				    if ((h > 180) && (h < 240))
				    {
				            newHue = HueCyan + (h - 180) * ((float)(HueBlue - HueCyan) / (240 - 180));
				    }
				    if (h  == 240)
				    {
				            newHue = HueBlue;
				    }
				    if ((h > 240) && (h < 300))
				    {
				            newHue = HueBlue + (h - 240) * ((float)(HueMagenta - HueBlue) / (300 - 240));
				    }
				    if (h == 300)
				    {
				            newHue = HueMagenta;
				    }
				    if (h > 300)
				    {
				            // The last segment runs toward red moved to 360 + HueRed, so the map
				            // wraps continuously back to red.
				            newHue = HueMagenta + (h - 300) * ((float)(HueRedAt360 - HueMagenta) / (360 - 300));
				    }
					
					newHue = newHue + HueBase;
					
					
					// Blends the target hue back toward the source hue by the tone weight; e.g. h
					// 30, target 35 and weight 0.5 give 32.5.
					newHue = h + (newHue - h) * toneWeight;
					
				    float huediff = newHue - h;
					
                   		 float NewRed = pixel.R;
                   		 float NewGreen = pixel.G;
                  		  float NewBlue = pixel.B;
				    
				    // Pixels whose hue does not move keep their exact source RGB, so no HSV
				    // round-trip is applied to them.
				    if (huediff != 0)
				    {
				            float temphue = newHue;
				            while (temphue < 0)
				            {
				                    temphue += 360;
				            }
				            while (temphue > 360)
				            {
				                    temphue -= 360;
				            }
				            
				            RGBtoHSV.GetRGB(temphue, s, v, out NewRed, out NewGreen, out NewBlue);
				            // Band selection below uses the shifted hue, so a pixel's adjustments
				            // follow its new colour.
				            h = temphue;
				    }
					
					
					// Neutral defaults: 100% saturation and no brightness or contrast change, for
					// hues that no band below catches.
					float satAdj = 100;
					float lumAdj = 0;
					float conAdj = 0;
                			if (h > 344)
                			{
							satAdj = SatRed;
							lumAdj = LightRed;
							conAdj = ContRed;
                			}
                			// The s != 0 test keeps gray pixels, which GetHSV reports with hue 0,
                			// out of the red band.
                			if (h < 16 && s != 0)
                			{
							satAdj = SatRed;
							lumAdj = LightRed;
							conAdj = ContRed;
					}
					if (h > 44)
					{
						if (h < 76)
						{
							satAdj = SatYellow;
							lumAdj = LightYellow;
							conAdj = ContYellow;
						}}
					if (h > 104)
					{
						if (h < 136)
						{
							satAdj = SatGreen;
							lumAdj = LightGreen;
							conAdj = ContGreen;
						}}
					if (h > 164)
					{
						if (h < 196)
						{
							satAdj = SatCyan;
							lumAdj = LightCyan;
							conAdj = ContCyan;
						}}
					if (h > 224)
					{
						if (h < 256)
						{
							satAdj = SatBlue;
							lumAdj = LightBlue;
							conAdj = ContBlue;
						}}
					if (h > 284)
					{
						if (h < 316)
						{
							satAdj = SatMagenta;
							lumAdj = LightMagenta;
							conAdj = ContMagenta;
						}}
					// Transition zones are tested after the core bands, so where ranges overlap
					// they win; e.g. h = 30 takes the exact midpoint of the red and yellow
					// settings.
					if (h > 15)
					{
						if (h < 45)
						{
							satAdj = SatRed + (SatYellow - SatRed) * ((h - 15f) / 30f);
							lumAdj = LightRed + (LightYellow - LightRed) * ((h - 15f) / 30f);
							conAdj = ContRed + (ContYellow - ContRed) * ((h - 15f) / 30f);
						}}
					if (h > 75)
					{
						if (h < 105)
						{
							satAdj = SatYellow + (SatGreen - SatYellow) * ((h - 75f) / 30f);
							lumAdj = LightYellow + (LightGreen - LightYellow) * ((h - 75f) / 30f);
							conAdj = ContYellow + (ContGreen - ContYellow) * ((h - 75f) / 30f);
						}}
					if (h > 135)
					{
						if (h < 165)
						{
							satAdj = SatGreen + (SatCyan - SatGreen) * ((h - 135f) / 30f);
							lumAdj = LightGreen + (LightCyan - LightGreen) * ((h - 135f) / 30f);
							conAdj = ContGreen + (ContCyan - ContGreen) * ((h - 135f) / 30f);
						}}
					if (h > 195)
					{
						if (h < 225)
						{
							satAdj = SatCyan + (SatBlue - SatCyan) * ((h - 195f) / 30f);
							lumAdj = LightCyan + (LightBlue - LightCyan) * ((h - 195f) / 30f);
							conAdj = ContCyan + (ContBlue - ContCyan) * ((h - 195f) / 30f);
						}}
					if (h > 255)
					{
						if (h < 285)
						{
							satAdj = SatBlue + (SatMagenta - SatBlue) * ((h - 255f) / 30f);
							lumAdj = LightBlue + (LightMagenta - LightBlue) * ((h - 255f) / 30f);
							conAdj = ContBlue + (ContMagenta - ContBlue) * ((h - 255f) / 30f);
						}}
					if (h > 315)
					{
						if (h < 345)
						{
							satAdj = SatMagenta + (SatRed - SatMagenta) * ((h - 315f) / 30f);
							lumAdj = LightMagenta + (LightRed - LightMagenta) * ((h - 315f) / 30f);
							conAdj = ContMagenta + (ContRed - ContMagenta) * ((h - 315f) / 30f);
						}}

					// Brightness and contrast fade out for nearly gray pixels, while saturation
					// keeps its band value.
					lumAdj = lumAdj * saturationWeight ;
					
					conAdj = conAdj * saturationWeight;
					
					// For fully gray pixels, brightness and contrast from the bands are cleared
					// here; the global LightBase and ContBase added below still apply.
					if (s == 0)
					{
					lumAdj = 0;
					conAdj = 0;
					}
					
					// SatBase is centred on 100, and the total is pulled toward 100% by the tone
					// weight.
					satAdj += SatBase - 100;
					satAdj = 100 + (satAdj - 100) * toneWeight;
					// Turns the percentage offset into a multiplier; e.g. a band value of 20 and
					// LightBase 0 give 1.2.
					lumAdj += LightBase + 100;
					lumAdj = lumAdj / 100;
					conAdj += ContBase;
					conAdj = conAdj/ 100;
					lumAdj = 1 + (lumAdj -1 ) * toneWeight;
					conAdj = conAdj * toneWeight;
					
					
					// Keeps the value before the boost below, so the neutral test at the next if
					// still compares against 100.
					float satPercent = satAdj;
					if (satAdj > 100)
					{
						// Increases above 100% are tripled while decreases stay linear; e.g. 120
						// becomes 160, a factor of 1.6.
						satAdj = (satAdj - 100) * 3 + 100;
					}
					
					satAdj = satAdj/ 100;
					
					float outRed = NewRed;
                			float outGreen = NewGreen;
                			float outBlue = NewBlue;
					float intensity = 0.114f*NewBlue + 0.587f*NewGreen + 0.299f*NewRed;
					
					// Neutral settings skip the arithmetic, so the 0.01 offset below never alters
					// untouched pixels.
					if (satPercent != 100 || lumAdj != 1 || conAdj != 0)
					{
					        outRed = intensity + (NewRed - intensity) * satAdj;
                					outRed = outRed * lumAdj;
					        outGreen = intensity + (NewGreen - intensity) * satAdj;
                					outGreen = outGreen * lumAdj;
					        outBlue = intensity + (NewBlue - intensity) * satAdj;
                					outBlue = outBlue * lumAdj;
						// The small offset keeps avg above zero, so the division by avg below
						// cannot divide by zero on black pixels.
						outRed += 0.01f; 
			                outGreen += 0.01f;
			                outBlue += 0.01f;
					        float avg = (outBlue + outGreen + outRed) / 3;
					        // Contrast pivots around mid-gray scaled by the brightness multiplier,
					        // e.g. 127.5 when lumAdj is 1.
					        float gray = 255f * lumAdj / 2;
					        float con = avg + (avg - gray) * conAdj;
					        // Turns the stretched average into a ratio applied to each channel;
					        // e.g. avg 200, gray 127.5, conAdj 0.5 gives 236.25/200 ≈ 1.18.
					        con = con / avg;
					        outRed = outRed * con;
					        outGreen = outGreen * con;
					        outBlue = outBlue * con;
					}
                		 	 // Values above 255 or below 0 are clipped here, before rounding.
                		 	 byte newRed = Utils.ClampToByte(outRed);
                			 byte newGreen = Utils.ClampToByte(outGreen);
                			 byte newBlue = Utils.ClampToByte(outBlue);
					
				    	 // Alpha is copied from the source, so transparency is never changed.
				    	 pixel = ColorBgra.FromBgra(newBlue, newGreen, newRed, a);
				    
					 *dstPixelPtr = pixel;
					dstPixelPtr++;
					srcPixelPtr++;
					}

            }
        }
       
        }
    }
}
