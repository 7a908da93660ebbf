/*
 * Moves a body by simple per-frame integration: Update adds gravity times the frame time to the
 * speed, damps horizontal speed by friction, clamps both components and then adds the speed to the
 * position. Player input feeds horizontal speed through HandleEntry, and the four repulse methods
 * cancel one speed component and step the body one unit along that axis. LevelBase.HandleCollision
 * sets HandleGravity and Gravity from contacts. IsActive gates Update and SetPosition.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public class GravityPositionUpdater : IPositionUpdater, IUpdatable
    {
        /// <summary>
        /// These fixed-step constants (120 Hz, about 8.33 ms, about 0.00833 s) are not read
        /// anywhere.
        /// </summary>
        private static double m_sNbFpsForPhysic = 120; //number of times the physics is updated by seconds
        private static double m_sNbMsPerFrameForPhysic = 1000 / m_sNbFpsForPhysic;
        private static double m_sConstantDeltaS = m_sNbMsPerFrameForPhysic / 1000;

        private Vector2 m_position;
        private Vector2 m_speed;
        private float m_acceleration;
        private Vector2 m_gravity;
        private float m_friction;
        private float m_maxHoriSpeed;
        private float m_maxVertSpeed;
        private bool m_handleGravity;
        private bool m_isActive;

        /// <summary>
        /// Defaults leave speed undamped by friction and unclamped; gravity handling and activity
        /// start on.
        /// </summary>
        public GravityPositionUpdater(Vector2 a_initialPosition, Vector2 a_initialSpeed, float a_acceleration, Vector2 a_gravity, float a_friction = 1f, float a_maxHoriSpeed = float.MaxValue, float a_maxVertSpeed = float.MaxValue)
        {
            m_position = a_initialPosition;
            m_speed = a_initialSpeed;
            m_acceleration = a_acceleration;
            m_gravity = a_gravity;
            m_friction = a_friction;
            m_maxHoriSpeed = a_maxHoriSpeed;
            m_maxVertSpeed = a_maxVertSpeed;
            m_handleGravity = true;
            m_isActive = true;
        }

        public virtual Vector2 GetPosition()
        {
            return Position;
        }

        public virtual void SetPosition(Vector2 a_position)
        {
            // Ignored while inactive; the Position setter itself is not gated.
            if (!IsActive) { return; }
            Position = a_position;
        }

        /// <summary>
        /// Each repulse zeroes the speed component on its axis and steps the position one unit:
        /// Right toward -X, Left toward +X, Up toward +Y, Down toward -Y.
        /// </summary>
        public virtual void RightRepulse()
        {
            Speed = new Vector2(0, Speed.Y);
            Position = new Vector2(Position.X - 1, Position.Y);
        }

        public virtual void LeftRepulse()
        {
            Speed = new Vector2(0, Speed.Y);
            Position = new Vector2(Position.X + 1, Position.Y);
        }

        public virtual void UpRepulse()
        {
            Speed = new Vector2(Speed.X, 0);
            Position = new Vector2(Position.X, Position.Y + 1);
        }

        /// <summary>
        /// With handlePosition false only the vertical speed is zeroed.
        /// </summary>
        public virtual void DownRepulse(bool handlePosition)
        {
            Speed = new Vector2(Speed.X, 0);
            if (handlePosition)
            {
                Position = new Vector2(Position.X, Position.Y - 1);
            }
        }

        public virtual bool IsClimbing() { return false; }
        public virtual bool Update(GameTime gameTime)
        {
            // Inactive bodies neither move nor report an update.
            if (!IsActive) { return false; }
            // The frame time in whole milliseconds.
            float deltaS = (int)gameTime.ElapsedGameTime.TotalMilliseconds * 0.001f;
            // Gravity is scaled per second: a 16.7 ms frame truncates to 16 ms, deltaS 0.016, and
            // gravity (0, 500) adds (0, 8) to Speed.
            if (HandleGravity)
            {
                Speed += Gravity * new Vector2(deltaS, deltaS);
            }
            float speedx = Speed.X;
            float speedy = Speed.Y;
            // Friction multiplies horizontal speed once per call, not per second: 0.9 removes 10%
            // each frame; vertical speed is not damped.
            speedx *= m_friction;
            // Clamping follows friction; with the float.MaxValue defaults it never triggers. A max
            // of 5 turns X speed 7 into 5 and -7 into -5.
            if (speedx >= m_maxHoriSpeed)
            {
                speedx = m_maxHoriSpeed;
            }
            else if (speedx <= -m_maxHoriSpeed)
            {
                speedx = -m_maxHoriSpeed;
            }
            if (speedy >= m_maxVertSpeed)
            {
                speedy = m_maxVertSpeed;
            }
            else if (speedy <= -m_maxVertSpeed)
            {
                speedy = -m_maxVertSpeed;
            }
            Speed = new Vector2(speedx, speedy);
            // Speed is added without deltaS, so it is distance per Update call.
            Position = new Vector2(Position.X + Speed.X, Position.Y + Speed.Y);
            return true;
        }

        public virtual void HandleEntry(float a_moveX, float a_moveY, float a_gameTimeDelta)
        {
            // Only horizontal input is used; a_moveY is ignored. a_moveX 1, Acceleration 300 and a
            // delta of 0.016 add 4.8 to X speed.
            Speed += new Vector2(a_moveX * Acceleration * a_gameTimeDelta, 0);
        }
        #region AccessorMutator
        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public Vector2 Speed
        {
            get { return m_speed; }
            set { m_speed = value; }
        }

        public float Acceleration
        {
            get { return m_acceleration; }
            set { m_acceleration = value; }
        }

        public Vector2 Gravity
        {
            get { return m_gravity; }
            set { m_gravity = value; }
        }

        private float MaxHoriSpeed
        {
            get { return m_maxHoriSpeed; }
            set { m_maxHoriSpeed = value; }
        }

        public float MaxVertSpeed
        {
            get { return m_maxVertSpeed; }
            set { m_maxVertSpeed = value; }
        }

        public float Friction
        {
            get { return m_friction; }
            set { m_friction = value; }
        }

        public bool HandleGravity
        {
            get { return m_handleGravity; }
            set { m_handleGravity = value; }
        }

        public bool IsActive
        {
            get { return m_isActive; }
            // Setting true zeroes speed even when already active; setting false keeps it.
            set { m_isActive = value; if (value) { Speed = new Vector2(0,0); } }
        }
        #endregion
    }
}
