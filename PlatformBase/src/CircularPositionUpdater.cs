/*
 * Moves a point around a circle centred on the origin, taken as the parent pivot. Each Update
 * advances CurrentAngle by elapsed time times SpeedAngle, with the sign chosen by PlatformType,
 * then rebuilds Position at DistanceToParentPivot from the origin. GetPosition returns that
 * offset, and SetPosition ignores its argument, so only Update moves the point. The constructor
 * stores the zero vector, so GetPosition returns (0,0) until the first Update.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public class CircularPositionUpdater : NoRepulsePositionUpdater
    {
        public enum ECircularPlatformType
        {
            Clockwise = 0,
            CounterClockWise,
        }

        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public double CurrentAngle
        {
            get { return m_currentAngle; }
            set { m_currentAngle = value; }
        }

        public float DistanceToParentPivot
        {
            get { return m_distanceToParentPivot; }
            set { m_distanceToParentPivot = value; }
        }

        public double SpeedAngle
        {
            get { return m_speedAngle; }
            set { m_speedAngle = value; }
        }

        public ECircularPlatformType PlatformType
        {
            get { return m_circularPlatformType; }
            set { m_circularPlatformType = value; }
        }

        public CircularPositionUpdater(Vector2 a_initialPosition, double a_speedAngle, float a_distanceToParentPivot, ECircularPlatformType a_circularPlatformType)
        {
            m_position = new Vector2();

            m_speedAngle = a_speedAngle;
            m_distanceToParentPivot = a_distanceToParentPivot;
            m_circularPlatformType = a_circularPlatformType;

            // The angle starts at 0, so after the first Update the point sits near (radius, 0), to
            // the right of the pivot.
            m_currentAngle = 0;
        }

        public override Vector2 GetPosition()
        {
            return Position;
        }

        /// <summary>
        /// Ignores the given position, so Update alone decides where the point is.
        /// </summary>
        public override void SetPosition(Vector2 a_position)
        {
        }

        //--------------------------------------------------------
        // Update : Derivation of method inherited from the inferface
        // IUpdatable.
        // 
        //--------------------------------------------------------
        public override bool Update(GameTime gameTime)
        {
            float deltaTms = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // SpeedAngle is in radians per second. Example: 1.57 rad/s over a 16 ms frame adds
            // about 0.025 rad. Y grows downward, so a growing angle turns clockwise on screen and
            // CounterClockWise turns the other way for the same speed.
            double direction = (m_circularPlatformType == ECircularPlatformType.CounterClockWise) ? -1.0 : 1.0;
            m_currentAngle += direction * (deltaTms * m_speedAngle / 1000.0);

            // With a radius of 100, angle 0 gives (100, 0) and angle pi/2 gives (0, 100), which is
            // below the pivot on screen.
            Position = new Vector2(m_distanceToParentPivot * (float)Math.Cos(m_currentAngle),
                                   m_distanceToParentPivot * (float)Math.Sin(m_currentAngle));

            return true;
        }

        private Vector2 m_position;
        private double m_currentAngle;
        private float m_distanceToParentPivot;
        private double m_speedAngle;
        private ECircularPlatformType m_circularPlatformType;
    }
}
