using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using ColorMixer;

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
        
        public EffectPlugin()
            : base(StaticName, StaticImage, StaticSubMenuName, EffectFlags.Configurable)
        {
        }

        PaintDotNet.UnaryPixelOps.Identity Nop = new PaintDotNet.UnaryPixelOps.Identity();
		
        public override EffectConfigDialog CreateConfigDialog()
        {
            return new EffectPluginConfigDialog();
        }

        protected override void OnSetRenderInfo(EffectConfigToken parameters,
                                                RenderArgs dstArgs, RenderArgs srcArgs)
        {
		
            EffectPluginConfigToken token = (EffectPluginConfigToken)parameters;

            base.OnSetRenderInfo(parameters, dstArgs, srcArgs);
        }

        public override unsafe void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            EffectPluginConfigToken token = (EffectPluginConfigToken)parameters;
		int SatRed = token.satRed;
		int SatYellow = token.satYellow;
		int SatGreen = token.satGreen;
		int SatCyan = token.satCyan;
		int SatBlue = token.satBlue;
		int SatMagenta = token.satMagenta;
		int SatBase = token.satBase;
		
		bool EffectOff = token.checkBox1;
		
		
		int HueRed = token.hueRed;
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
		
		if(EffectOff == false)
		{
			Nop.Apply(dst,src,rois,startIndex,length);return;
		}

            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    ColorBgra* srcPixelPtr = src.GetPointAddressUnchecked(rect.Left, y);
                    ColorBgra* dstPixelPtr = dst.GetPointAddressUnchecked(rect.Left, y);
                    byte a;
                    float r,g,b,h,s,v;
                    ColorBgra pixel;
                
                    for (int x = rect.Left; x < rect.Right; ++x)
    				{
				
					pixel = *srcPixelPtr;
					r = (float)pixel.R;
					g = (float)pixel.G;
                   		 	b = (float)pixel.B;
                   		 	a = (byte)pixel.A;
					
					RGBtoHSV.GetHSV(r, g, b, out h, out s, out v);
					float HahaLightness = 0.114f*b + 0.587f*g + 0.299f*r;
						 
						 float Shad = 85f;
						 float sstart = 115f;
						 
						 float Mid = 170f;
						 
						 float Highiness = 1f;
						 
						 
						 if(Shadows == true && Midtones == false && Highlights == false)
						 {
							 if(HahaLightness > 85f){
							 	Highiness = 1f - (HahaLightness - Shad) / 30f;}
							 if(HahaLightness > sstart){
							 	Highiness = 0f;}
						 }
						 if(Shadows == true)
						 {
							 if(Midtones == true && Highlights == false)
							 {
							 	if(HahaLightness > 170f){
							 		Highiness = 1f - (HahaLightness - Mid) / 30f;}
							 if(HahaLightness > 200f){
							 	Highiness = 0f;}
							 }
						 }
						 if(Shadows == false)
						 {
							 if(Midtones == true && Highlights == false)
							 {
							 if(HahaLightness < 85f){
							 	Highiness = (HahaLightness - 55f) / 30f;}
							 if(HahaLightness < 55f){
							 	Highiness = 0f;}
							 if(HahaLightness > 170f){
							 	Highiness = 1f - (HahaLightness - 170f) / 30f;}
							 if(HahaLightness > 200f){
							 	Highiness = 0f;}
							 }
						 }
						 if(Shadows == false)
						 {
						 if(Midtones == true)
						 {
							 if(Highlights == true)
							 {
							 if(HahaLightness < 85f){
							 	Highiness = (HahaLightness - 55f) / 30f;}
							 if(HahaLightness < 55f){
							 	Highiness = 0f;}
							 }
						 }
						 
						 }
						 if(Shadows == false)
						 {
						 if(Midtones == false)
						 {
							 if(Highlights == true)
							 {
							 if(HahaLightness < 170f){
							 	Highiness = (HahaLightness - 140f) / 30f;}
							 if(HahaLightness < 140f){
							 	Highiness = 0f;}
							 }
						 }
						 
						 }
						 if(Shadows == true && Midtones == false)
						 {
						 if(Highlights == true)
						 {
							 Highiness = 0f;
							 if(HahaLightness < 115f){
							 	Highiness = 1f - (HahaLightness - 85f) / 30f;}
							 if(HahaLightness < 85f){
							 	Highiness = 1f;}
							 
							 if(HahaLightness > 140f){
							 	Highiness = (HahaLightness - 140f) / 30f;}
							 if(HahaLightness > 170f){
							 	Highiness = 1f;}
							 
						 }
						 
						 }
						 if(Shadows == false)
						 {
						 if(Midtones == false)
						 {
						 if(Highlights == false)
						 {
						 Highiness = 0f;
						 }
						 }
						 }
						 
					//Satty
					float Saturationness = 1f;
					if(s < 8f){
					Saturationness = s / 8f;}

					//Colors
				    int Crimson = 360 + HueRed ;
					
				    float red = 0;
				    if (h == 0)
				    {
				            red = HueRed;
				    }
				    if ((h > 0) && (h < 60))
				    {
				            red = (float)(HueRed + (h - 0) * ((float)(HueYellow - HueRed) / (60 - 0)));
				    }
				    if (h  == 60)
				    {
				            red = HueYellow;
				    }
				    if ((h > 60) && (h < 120))
				    {
				            red = (float)(HueYellow + (h - 60) * ((float)(HueGreen - HueYellow) / (120 - 60)));
				    }
				    if (h  == 120)
				    {
				            red = HueGreen;
				    }
				    if ((h > 120) && (h < 180))
				    {
				            red = (float)(HueGreen + (h - 120) * ((float)(HueCyan - HueGreen) / (180 - 120)));
				    }
				    if (h  == 180)
				    {
				            red = HueCyan;
				    }
				    if ((h > 180) && (h < 240))
				    {
				            red = (float)(HueCyan + (h - 180) * ((float)(HueBlue - HueCyan) / (240 - 180)));
				    }
				    if (h  == 240)
				    {
				            red = HueBlue;
				    }
				    if ((h > 240) && (h < 300))
				    {
				            red = (float)(HueBlue + (h - 240) * ((float)(HueMagenta - HueBlue) / (300 - 240)));
				    }
				    if (h == 300)
				    {
				            red = HueMagenta;
				    }
				    if (h > 300)
				    {
				            red = (float)(HueMagenta + (h - 300) * ((float)(Crimson - HueMagenta) / (360 - 300)));
				    }
					
					red = red + HueBase;
					
					
					red = h + (red - h) * Highiness;
					
				    float huediff = red - h;
					
                		 ColorBgra ColWi = (ColorBgra)pixel;
                   		 float NewRed = (float)ColWi.R;
                   		 float NewGreen = (float)ColWi.G;
                  		  float NewBlue = (float)ColWi.B;
				    
				    if (huediff != 0)
				    {
				            float temphue = red;
				            while (temphue < 0)
				            {
				                    temphue += 360;
				            }
				            while (temphue > 360)
				            {
				                    temphue -= 360;
				            }
				            
				            float[] manipCol = new float[3] {0,0,0};
				            
				            RGBtoHSV.GetRGB(temphue, s, v, out manipCol[0], out manipCol[1], out manipCol[2]);
						float nR = manipCol[0];
						float nG = manipCol[1];
						float nB = manipCol[2];
							NewRed = nR;
							NewGreen = nG;
							NewBlue = nB;
				            h = temphue;
				    }
					
					
					float redSatAdj = 100;
					float redLumAdj = 0;
					float redConAdj = 0;
                			if (h > 344)
                			{
							redSatAdj = SatRed;
							redLumAdj = LightRed;
							redConAdj = ContRed;
                			}
                			if (h < 16 && s != 0)
                			{
							redSatAdj = SatRed;
							redLumAdj = LightRed;
							redConAdj = ContRed;
					}
					if (h > 44)
					{
						if (h < 76)
						{
							redSatAdj = SatYellow;
							redLumAdj = LightYellow;
							redConAdj = ContYellow;
						}}
					if (h > 104)
					{
						if (h < 136)
						{
							redSatAdj = SatGreen;
							redLumAdj = LightGreen;
							redConAdj = ContGreen;
						}}
					if (h > 164)
					{
						if (h < 196)
						{
							redSatAdj = SatCyan;
							redLumAdj = LightCyan;
							redConAdj = ContCyan;
						}}
					if (h > 224)
					{
						if (h < 256)
						{
							redSatAdj = SatBlue;
							redLumAdj = LightBlue;
							redConAdj = ContBlue;
						}}
					if (h > 284)
					{
						if (h < 316)
						{
							redSatAdj = SatMagenta;
							redLumAdj = LightMagenta;
							redConAdj = ContMagenta;
						}}
					if (h > 15)
					{
						if (h < 45)
						{
							redSatAdj = (float)SatRed + ((float)SatYellow - (float)SatRed) * (((float)h - 15f) / 30f);
							redLumAdj = (float)LightRed + ((float)LightYellow - (float)LightRed) * (((float)h - 15f) / 30f);
							redConAdj = (float)ContRed + ((float)ContYellow - (float)ContRed) * (((float)h - 15f) / 30f);
						}}
					if (h > 75)
					{
						if (h < 105)
						{
							redSatAdj = (float)SatYellow + ((float)SatGreen - (float)SatYellow) * (((float)h - 75f) / 30f);
							redLumAdj = (float)LightYellow + ((float)LightGreen - (float)LightYellow) * (((float)h - 75f) / 30f);
							redConAdj = (float)ContYellow + ((float)ContGreen - (float)ContYellow) * (((float)h - 75f) / 30f);
						}}
					if (h > 135)
					{
						if (h < 165)
						{
							redSatAdj = (float)SatGreen + ((float)SatCyan - (float)SatGreen) * (((float)h - 135f) / 30f);
							redLumAdj = (float)LightGreen + ((float)LightCyan - (float)LightGreen) * (((float)h - 135f) / 30f);
							redConAdj = (float)ContGreen + ((float)ContCyan - (float)ContGreen) * (((float)h - 135f) / 30f);
						}}
					if (h > 195)
					{
						if (h < 225)
						{
							redSatAdj = (float)SatCyan + ((float)SatBlue - (float)SatCyan) * (((float)h - 195f) / 30f);
							redLumAdj = (float)LightCyan + ((float)LightBlue - (float)LightCyan) * (((float)h - 195f) / 30f);
							redConAdj = (float)ContCyan + ((float)ContBlue - (float)ContCyan) * (((float)h - 195f) / 30f);
						}}
					if (h > 255)
					{
						if (h < 285)
						{
							redSatAdj = (float)SatBlue + ((float)SatMagenta - (float)SatBlue) * (((float)h - 255f) / 30f);
							redLumAdj = (float)LightBlue + ((float)LightMagenta - (float)LightBlue) * (((float)h - 255f) / 30f);
							redConAdj = (float)ContBlue + ((float)ContMagenta - (float)ContBlue) * (((float)h - 255f) / 30f);
						}}
					if (h > 315)
					{
						if (h < 345)
						{
							redSatAdj = (float)SatMagenta + ((float)SatRed - (float)SatMagenta) * (((float)h - 315f) / 30f);
							redLumAdj = (float)LightMagenta + ((float)LightRed - (float)LightMagenta) * (((float)h - 315f) / 30f);
							redConAdj = (float)ContMagenta + ((float)ContRed - (float)ContMagenta) * (((float)h - 315f) / 30f);
						}}

					redLumAdj = redLumAdj * Saturationness ;
					
					redConAdj = redConAdj * Saturationness;
					
					if (s == 0)
					{
					redLumAdj = 0;
					redConAdj = 0;
					}
					
					redSatAdj += SatBase - 100;
					redSatAdj = 100 + (redSatAdj - 100) * Highiness;
					redLumAdj += LightBase + 100;
					redLumAdj = redLumAdj / 100;
					redConAdj += ContBase;
					redConAdj = redConAdj/ 100;
					redLumAdj = 1 + (redLumAdj -1 ) * Highiness;
					redConAdj = (redConAdj - 0) * Highiness + 0;
					
					
					float rrSaturationness = redSatAdj;
			        	float rrLumAdj = redLumAdj;
			        	float rrConAdj = redConAdj;
					if (redSatAdj > 100)
					{
						redSatAdj = (redSatAdj - 100) * 3 + 100;
					}
					
					redSatAdj = redSatAdj/ 100;
					
					float NorX = NewRed;
                			float NorY = NewGreen;
                			float NorZ = NewBlue;
					float intensity = 0.114f*NewBlue + 0.587f*NewGreen + 0.299f*NewRed;
					
					if (rrSaturationness != 100 || rrLumAdj != 1 || rrConAdj != 0)
					{
					        NorX = intensity + (NewRed - intensity) * redSatAdj;
                					NorX = (float)(NorX* rrLumAdj);
					        NorY = intensity + (NewGreen - intensity) * redSatAdj;
                					NorY = (float)(NorY* rrLumAdj);
					        NorZ = intensity + (NewBlue - intensity) * redSatAdj;
                					NorZ = (float)(NorZ* rrLumAdj);
						NorX += (float)(0.01f); 
			                NorY += (float)(0.01f);
			                NorZ += (float)(0.01f);
					        float avg = (NorZ + NorY + NorX) / 3;
					        float gray = 255f * rrLumAdj / 2;
					        float con = avg + (avg - gray) * rrConAdj;
					        con = con / avg;
					        NorX = NorX * con;
					        NorY = NorY * con;
					        NorZ = NorZ * con;
					}
                		 	 byte newRed = Utils.XClampToByte(NorX);
                			 byte newGreen = Utils.XClampToByte(NorY);
                			 byte newBlue = Utils.XClampToByte(NorZ);
					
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
