using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class LinearPositionUpdaterVPhysics : LinearPositionUpdater
    {
        public const float mc_nullImpulse = 0;  

        public float Mass
        {
            get { return m_mass; }
            set { m_mass = value; }
        }

        public float Gravity
        {
            get { return m_gravity; }
            set { m_gravity = value; }
        }

       public float Impulse
        {
            get { return m_impulse; }
            set { m_impulse = value; }
        }

       public bool Assistance
       {
           get { return m_assistance; }
           set { m_assistance = value; }
       }

        public LinearPositionUpdaterVPhysics(LinearPositionUpdaterVPhysicsParams a_params):base(a_params,false)
        {
            m_mass = a_params.Mass;
            m_gravity = a_params.Gravity;
            m_impulse = a_params.Impulse;
            m_startImpulseRatio = a_params.StartImpulseRatio;
            m_minSpeed = a_params.MinSpeed;
            m_maxSpeed = a_params.MaxSpeed;
            m_assistance = a_params.Assistance;
            m_roofY = a_params.RoofY;

            // Impulse to apply
            m_impulseFactor = 0;
            m_start = true;
        }

        public virtual void SetApplyImpulse(float a_value)
        {
            m_impulseFactor = a_value;
        }

        
        /// <summary>
        /// The base linear motion runs first; vertical physics then adds its offset on top in
        /// GetPosition.
        /// </summary>
        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            return PhysicUpdate(gameTime);
        }

        /// <summary>
        /// Ignored: the vertical position comes only from the physics state.
        /// </summary>
        public override void SetPosition(Vector2 a_position)
        {
        }

        public override Vector2 GetPosition()
        {
            Vector2 returnVect = base.GetPosition();

            // Pending is the motion inside the part of a physics step not yet simulated, so
            // rendering stays smooth between fixed steps.
            float newPos = returnVect.Y + (float)m_y + (float)m_yPending;
            // A smaller Y is higher on screen, so the roof is a minimum Y. Reaching it rebuilds
            // m_y to hit the roof exactly and zeroes the speed.
            if (newPos < m_roofY)
            {

                newPos = m_roofY;

                // Correction of the position and speed
                m_y = m_roofY-returnVect.Y;
                m_s = 0;
                m_yPending = 0;

                OnReachRoof();
            }

            return new Vector2(returnVect.X, newPos);
        }

        public virtual void OnReachRoof()
        {
        }

        public bool PhysicUpdate(GameTime gameTime)
        {
            float impulse = 0;
            if (m_start)
            {
                m_start = false;

                // A negative ratio means a gravity-free delay of that many seconds instead of an
                // initial impulse. Example: -0.5 holds the body for 0.5 s.
                if (m_startImpulseRatio >= 0)
                {
                    impulse = m_startImpulseRatio*m_impulse;
                }
                else
                {
                    // initial gravity delay
                    m_startCounter = -m_startImpulseRatio;
                }
                ApplyPhysics(impulse, m_sConstantDeltaS);
            }
            else
            {

                // Impulse is applied if demanded, after verification / error correction. 
                // Impulse is not cumulative and is applied as soon as it has been demanded.
                if (m_impulseFactor != LinearPositionUpdaterVPhysics.mc_nullImpulse)
                {
                    // The impulse is given to the first fixed step only; a frame that runs no step
                    // keeps it for the next frame.
                    impulse = m_impulseFactor * m_impulse;

                    // An impulse cancels any initial gravity delay that is still running.
                    m_startCounter = 0;
                }

                m_nbMsAccumulator += gameTime.ElapsedGameTime.TotalMilliseconds;
                // Fixed 120 Hz steps of about 8.33 ms. Example: a 20 ms frame runs 2 steps and
                // carries about 3.33 ms over.
                while (m_nbMsAccumulator >= m_sNbMsPerFrameForPhysic)
                {
                    ApplyPhysics(impulse, m_sConstantDeltaS);
                    m_nbMsAccumulator -= m_sNbMsPerFrameForPhysic;

                    // Reset impulseFactor
                    impulse = 0;
                    m_impulseFactor = 0;
                }

                //
                // Considerer les Pending avant d'ajouter le m_nbMsAccumulator à venir
                // au m_timeMs... decaller le temps au lieu de considérer que les m_y et m_s
                // sont la réelle
                m_yPending = m_s * m_nbMsAccumulator / 1000.0;
            }

            return true;
        }

        private void ApplyPhysics(float a_impulse,double a_deltaS)
        {
            float gravity = m_gravity;

            // initial gravity delay
            if (m_startCounter > 0)
            {
                m_startCounter -= a_deltaS;
                gravity = 0;
            }


            // Speed changes by impulse divided by mass plus gravity; the position uses the old
            // speed (explicit Euler).
            float speedIncrement = a_impulse / m_mass + gravity;

            // Store previous y
            m_y_prev = m_y;
            // Store previous s
            m_s_prev = m_s;

            // Update y
            m_y = m_y + m_s * a_deltaS;

            // Update s
            m_s = m_s + speedIncrement * a_deltaS;
            // A limit of zero means no limit. Hitting the maximum returns early, which skips the
            // minimum check.
            if (m_maxSpeed != 0)
            {
                if (m_s > m_maxSpeed)
                {
                    m_s = m_maxSpeed;
                    return;
                }
            }

            if (m_minSpeed != 0)
            {
                if (m_s < m_minSpeed)
                {
                    m_s = m_minSpeed;
                }
            }
        }

        /// <summary>
        /// Not called by Update in this class; it moves Position directly using the variable frame
        /// time instead of the fixed steps.
        /// </summary>
        public bool AssistedUpdate(GameTime gameTime)
        {
            double deltaS;
            double deltaY;
            // We know the m_constantDeltaS for current framerate
            double deltaT = gameTime.ElapsedGameTime.TotalMilliseconds / 1000.0;

            if (m_impulseFactor != LinearPositionUpdaterVPhysics.mc_nullImpulse)
            {
                // Impulse has been requested...
                // Applying it only if speed is Descendant (acceleration ascendant)

                // But prior to this a verification must be done.
                if (m_s_prev > 0)
                {
                    deltaS = 0;
                }
                else
                {
                    float impulse = m_impulse;
                    deltaS = m_s_prev + impulse * deltaT;
                }

                // impulse not cumulative be reset when applied and when start
                m_impulseFactor = LinearPositionUpdaterVPhysics.mc_nullImpulse;

            }
            else if (m_s_prev < 0)
            {
                // No position update if the speed is descendant.
                deltaS = 0;
            }
            else
            {
                float gravity = m_gravity;
                deltaS = m_s_prev + gravity * deltaT;
            }

            deltaY = deltaS * deltaT;

            // Update position
            Position = new Vector2(Position.X, Position.Y + (float)deltaY);

            // Set previous s
            m_s_prev = deltaS;

            return true;

        }


        // Physics update frame rate
        static double m_sNbFpsForPhysic = 120.0;
        /// <summary>
        /// Example: 1000 / 120 is about 8.333 ms, so each step is about 0.00833 s.
        /// </summary>
        static double m_sNbMsPerFrameForPhysic = 1000.0 / m_sNbFpsForPhysic;
        static double m_sConstantDeltaS = m_sNbMsPerFrameForPhysic / 1000.0;

        // Body intrinsic caracteristics
        private float m_mass;
        private float m_gravity;
        private float m_impulse;

        // Control over impulse
        private float m_impulseFactor;

        // For initial physics update
        private float m_startImpulseRatio;

        // Speed limitation
        private int m_minSpeed;
        private int m_maxSpeed;

        // Intrinsic things
        protected bool m_start;
        private double m_startCounter;


        /// <summary>
        /// Stored but not read by the update path here.
        /// </summary>
        private bool m_assistance; // flag to start with time adjustment for better impulse system


        // Physics Frame Rate constants and calculus mechanism
        private double m_nbMsAccumulator;

        // Position limitation (roof only)
        private float m_roofY;

        // Variables with intance of doutble type are used to force 8 decimals at least for the physic
        // accuracy (noticed before, tested after).
        protected double m_y_prev;
        protected double m_s_prev;
        protected double m_y;
        protected double m_s;
        protected double m_yPending;
    }
}
