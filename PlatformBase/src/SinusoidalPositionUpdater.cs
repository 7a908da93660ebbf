/*
 * Overlays a vertical sine wave on the linear path. Update first lets the base advance Position,
 * then grows the angle by SinSpeed per second and stores Position shifted in Y by Range times the
 * sine as CurrentPosition, which GetPosition returns. Reaching an end resets the angle to zero,
 * and SetPosition is ignored.
 */
using System;
using Microsoft.Xna.Framework;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class SinusoidalPositionUpdater : LinearPositionUpdater
    {
        private Vector2 m_currentPosition;//The position updated by the sine 
        private float m_currentAngle;//current angle of the sine function
        private float m_sinSpeed;//speed of the sine
        private float m_range;//range of the sine

        public SinusoidalPositionUpdater(SinusoidalPositionUpdaterParams a_params)
            : base(a_params, true)
        {
            // Widened before any Update, so the base box test allows 10 extra units each way on Y.
            MaxLimit += new Vector2(0.0f, 10.0f);
            MinLimit += new Vector2(0.0f, -10.0f);
            m_currentAngle = 0;
            m_sinSpeed = a_params.SinSpeed;
            m_range = a_params.Range;
        }

        public SinusoidalPositionUpdater(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir, float a_range, float a_sinSpeed)
            :this(new SinusoidalPositionUpdaterParams(a_initialPosition,a_speed,a_limit1,a_limit2,a_biDir,a_range,a_sinSpeed))
        {
        }

        public override Vector2 GetPosition()
        {
            return CurrentPosition;
        }

        public override void SetPosition(Vector2 a_position)
        {

        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            m_currentAngle = m_currentAngle + elapsed * m_sinSpeed / 1000;
            // Math.Sin takes radians: SinSpeed 3.14 over 500 ms adds about 1.57 to the angle.
            // Until the first Update, CurrentPosition stays (0, 0).
            CurrentPosition = this.Position + new Vector2(0, m_range * (float)Math.Sin(m_currentAngle));
            return true;
        }

        public override void OnReachEnd()
        {
            base.OnReachEnd();
            m_currentAngle = 0;
        }

        public Vector2 CurrentPosition
        {
            get { return m_currentPosition; }
            set { m_currentPosition = value; }
        }

        public float SinSpeed
        {
            get { return m_sinSpeed; }
            set { m_sinSpeed = value; }
        }

        public float Range
        {
            get { return m_range; }
            set { m_range = value; }
        }
    }
}
