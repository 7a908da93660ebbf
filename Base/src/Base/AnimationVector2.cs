/*
 * Animates a 2D point from a start value to an end value over a duration, using the base Animation
 * clock as the progress fraction. GetCurrentValue maps clock / TotalTime through smooth-step or
 * linear interpolation on each axis separately.
 */
using Microsoft.Xna.Framework;

namespace Base
{
    public class AnimationVector2 : Animation
    {
        protected Vector2 m_startValue;
        protected Vector2 m_endValue;

        public AnimationVector2(Vector2 a_start, Vector2 a_end, int a_totalTime)
        {
            TotalTime = a_totalTime;
            EndValue = a_end;
            StartValue = a_start; 
            // A new instance is Stopped and uses cubic interpolation; update does nothing until
            // Play or PlayBackward is called.
            Status = State.Stopped;
            InterpolationType = Interpolation.Cubic;
        }

        public Vector2 StartValue
        {
            get { return m_startValue; }
            set { m_startValue = value; }
        }
        public Vector2 EndValue
        {
            get { return m_endValue; }
            set { m_endValue = value; }
        }

        public Vector2 GetCurrentValue()
        {
            float ratio;
            // The zero check keeps 0 / 0 from producing NaN when TotalTime is also 0; otherwise,
            // for example, clock 250 of 1000 gives a ratio of 0.25.
            if (clock == 0)
            {
                ratio = 0;
            }
            else
            {
                ratio = (float)clock / TotalTime;
            }
            
            if (InterpolationType == Interpolation.Cubic)
            {
                return new Vector2(MathHelper.SmoothStep(StartValue.X, EndValue.X, ratio),
                                   MathHelper.SmoothStep(StartValue.Y, EndValue.Y, ratio));
            }
            else
            {
                return new Vector2(MathHelper.Lerp(StartValue.X, EndValue.X, ratio),
                                   MathHelper.Lerp(StartValue.Y, EndValue.Y, ratio));
            }
        }
    }
}
