/*
 * Builds an evenly spaced gradient of colors, interpolating red, green and blue separately from a
 * start color to an end color.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Base
{
    class ColorPalette
    {
        public List<Color> Colors;

        public ColorPalette(int a_colorNb, Color a_startColor, Color a_endColor)
        {
            Colors = new List<Color>();

            // With 3 colors the step is 0.5, giving ratios 0, 0.5 and 1. Each channel is cast to
            // byte, which truncates the fraction. Alpha is not interpolated.
            float colorStep = 1.0f / (a_colorNb - 1f);
            float colorRatio = 0;
            for (int i = 0; i < a_colorNb; i++)
            {
                Color col = new Color((byte)MathHelper.Lerp(a_startColor.R, a_endColor.R, colorRatio),
                                      (byte)MathHelper.Lerp(a_startColor.G, a_endColor.G, colorRatio),
                                      (byte)MathHelper.Lerp(a_startColor.B, a_endColor.B, colorRatio));
                Colors.Add(col);
                colorRatio += colorStep;
            }
        }
    }
}
