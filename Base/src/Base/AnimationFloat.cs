#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace Base
{
    /// <summary>
    /// A class to animate a traditional float.
    /// </summary>
    public class AnimationFloat : Animation
    {
        private float m_startValue;
        private float m_endValue;

        /// <summary>
        /// Creates an AnimationFloat object.
        /// </summary>
        public AnimationFloat(float a_start, float a_end, int a_totalTime)
        {
            TotalTime = a_totalTime;
            EndValue = a_end;
            StartValue = a_start;
            Status = State.Stopped;
            InterpolationType = Interpolation.Cubic;
        }

        public float StartValue { get { return m_startValue; } set { m_startValue = value; } }
        public float EndValue { get { return m_endValue; } set { m_endValue = value; } }

        /// <summary>
        /// Gets the current value based on the clock and interpoltaion type.
        /// </summary>
        /// <returns></returns>
        public float GetCurrentValue()
        {
            float linearValue;
            // A clock of zero always yields the start value. Otherwise the progress is clock over
            // TotalTime: for example, 250 of 1000 gives 0.25.
            if (clock == 0) // avoid division by zero
                linearValue = 0;
            else
                linearValue = (float)clock / TotalTime;


            // From 0 to 100 at progress 0.25, Cubic gives 15.625 and linear gives 25. Lerp does
            // not clamp, so a clock past TotalTime carries the linear value beyond EndValue.
            if (InterpolationType == Interpolation.Cubic)
                return MathHelper.SmoothStep(StartValue, EndValue, linearValue);
            else
                return MathHelper.Lerp(StartValue, EndValue, linearValue);
        }
    }
}
