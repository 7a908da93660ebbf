/*
 * Converts from the 1280×720 reference layout that drawing code uses to the actual viewport with
 * per-axis ratios, a single uniform ratio and rectangle scaling, and fades colours; Trace discards
 * its messages.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public static class Helper
    {
            public const int DefaultResolutionHeight = 720;
            public const int DefaultResolutionWidth = 1280;
            public static class Trace
            {
                public static void WriteLine( string a_message ) { }
                public static void WriteLine(string a_message, string a_category) { }
            }
            public static float GetResolutionRatio(Viewport a_viewport)
            {
                float ratio = a_viewport.Height / (float)DefaultResolutionHeight;
                // The height ratio is used unless it falls below 0.5625; a 1280×200 viewport gives
                // a height ratio of 0.28, so the width ratio 1.0 is returned instead.
                if (ratio < .5625f)
                {
                    ratio = a_viewport.Width / (float)DefaultResolutionWidth;
                }
                return ratio;
            }
            public static float GetWidthResolutionRatio(Viewport a_viewport)
            {
                return (a_viewport.Width / (float)DefaultResolutionWidth);
            }
            public static float GetHeightResolutionRatio(Viewport a_viewport)
            {
                return (a_viewport.Height / (float)DefaultResolutionHeight);
            }
            public static Rectangle ScaleRectangleToScreen( Rectangle a_rectangle, Viewport a_viewport ) {
                // Each value is scaled on its own axis and truncated toward zero: at 1920×1080
                // both ratios are 1.5, so (10,10,101,40) becomes (15,15,151,60).
                a_rectangle.X = (int)(a_rectangle.X * GetWidthResolutionRatio(a_viewport) );
                a_rectangle.Y = (int)(a_rectangle.Y * GetHeightResolutionRatio(a_viewport) );
                a_rectangle.Width = (int)(a_rectangle.Width * GetWidthResolutionRatio(a_viewport) );
                a_rectangle.Height = (int)(a_rectangle.Height * GetHeightResolutionRatio(a_viewport) );
                return a_rectangle;
            }

            /// <summary>
            /// Scales all four channels, alpha included: 255 leaves the colour unchanged and 0
            /// gives fully transparent black.
            /// </summary>
            public static Color FadeColor( Color a_inputColor, byte a_fadeValue )
            {
                return a_inputColor * ( a_fadeValue / 255f );
            }
    }
}
