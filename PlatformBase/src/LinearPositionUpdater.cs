/*
 * Moves a point along the segment from Limit1 to Limit2 at a constant speed in units per second.
 * The constructor sorts the limits into a per-axis box (MinLimit, MaxLimit) and normalizes the
 * direction; Update steps along Dir and, once a step would leave the box, calls OnReachEnd and
 * snaps to one of the two targets. A bidirectional path reverses and runs back; a one-way path
 * jumps back to the other target. The considerY flag decides whether Y takes part in the box test.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class LinearPositionUpdater : NoRepulsePositionUpdater
    {
        protected Vector2 m_initialPosition;
        private Vector2 m_position;
        private float m_speed;
        private Vector2 m_limit1;
        private Vector2 m_limit2;
        private Vector2 m_minLimit;
        private Vector2 m_maxLimit;
        private int m_currentTargetIndex;
        private Vector2[] m_targets;
        private Vector2 m_dir;
        private bool m_biDirectional;
        private Base.Trigger m_loopTrigger;
        protected bool m_considerY = true;

        public LinearPositionUpdater(LinearPositionUpdaterParams a_params, bool a_considerY)
        {
            m_considerY = a_considerY;
            //Assert that m_m.Limit1 is the minLimit and m_m.Limit2 is the maxLimit
            m_minLimit = a_params.Limit1;
            m_maxLimit = a_params.Limit2;
            // Sorts each axis into the box: Limit1 (100, 50) and Limit2 (20, 80) give MinLimit
            // (20, 50) and MaxLimit (100, 80).
            if (a_params.Limit1.X > a_params.Limit2.X)
            {
                m_minLimit.X = a_params.Limit2.X;
                m_maxLimit.X = a_params.Limit1.X;
            }
            if (a_params.Limit1.Y > a_params.Limit2.Y)
            {
                m_minLimit.Y = a_params.Limit2.Y;
                m_maxLimit.Y = a_params.Limit1.Y;
            }

            m_limit1 = a_params.Limit1;
            m_limit2 = a_params.Limit2;
            m_initialPosition = a_params.InitialPosition;
            m_speed = a_params.Speed;
            m_position = m_initialPosition;
            m_biDirectional = a_params.BiDir;

            // Index 1 aims at Limit2, matching the initial direction from Limit1 to Limit2.
            m_targets = new Vector2[2];
            m_targets[0] = a_params.Limit1;
            m_targets[1] = a_params.Limit2;
            m_currentTargetIndex = 1;
            m_dir = (m_limit2 - m_limit1);
            // length holds the squared length; (3, 4) gives 25, root 5, direction (0.6, 0.8).
            // Equal limits give zero and a NaN direction.
            float length = m_dir.X * m_dir.X + m_dir.Y * m_dir.Y;
            m_dir = m_dir / (float)Math.Sqrt(length);
        }

        public LinearPositionUpdater(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir = false)
            : this(new LinearPositionUpdaterParams(a_initialPosition, a_speed, a_limit1, a_limit2, a_biDir), true)
        { }

        /// <summary>
        /// Fires the loop trigger, if any, each time a step leaves the box; overrides add to it.
        /// </summary>
        public virtual void OnReachEnd()
        {
            if (LoopTrigger != null)
            {
                LoopTrigger.TryDo();
            }
        }

        public override Microsoft.Xna.Framework.Vector2 GetPosition()
        {
            return Position;
        }

        /// <summary>
        /// Ignored, so only Update moves this updater.
        /// </summary>
        public override void SetPosition(Microsoft.Xna.Framework.Vector2 a_position)
        {
        }

        public override bool Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            if (LoopTrigger != null)
            {
                LoopTrigger = LoopTrigger;
            }
            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // Speed is in units per second: Speed 60, a 16 ms frame and Dir (1, 0) move 0.96 along
            // X.
            Vector2 newPosition = new Vector2(Position.X + elapsed * Speed*Dir.X/1000, Position.Y +elapsed*Speed * Dir.Y / 1000);
            // Strict comparisons, so landing exactly on a limit is still inside. Without considerY
            // only X is tested.
            if (newPosition.X > MaxLimit.X || newPosition.X < MinLimit.X || (m_considerY && (newPosition.Y > MaxLimit.Y || newPosition.Y < MinLimit.Y)))
            {
                OnReachEnd();
                // Bidirectional: reverse the speed, snap to the current target and aim at the
                // other one. Heading from Limit1 to Limit2 (index 1), leaving the box snaps to
                // Limit2, sets index 0 and moves back.
                if (BiDirectional)
                {
                    Speed = -Speed;
                    if (m_considerY)
                    {
                        newPosition = Targets[CurrentTargetIndex];
                    }
                    else
                    {
                        newPosition.X = Targets[CurrentTargetIndex].X;
                    }
                    CurrentTargetIndex = CurrentTargetIndex == 0 ? 1 : 0;
                }
                else
                {
                    // One-way: jump back to the other target and keep the index, so the next pass
                    // runs again toward the same end.
                    if (m_considerY)
                        newPosition = Targets[CurrentTargetIndex == 0 ? 1 : 0];
                    else
                        newPosition.X = Targets[CurrentTargetIndex == 0 ? 1 : 0].X;
                }
            }
            Position = newPosition;
            return true;
        }

        #region Accessors/Mutators
        public Vector2 InitialPosition
        {
            get { return m_initialPosition; }
            set { m_initialPosition = value; }
        }

        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public float Speed
        {
            get { return m_speed; }
            set { m_speed = value; }
        }

        public Vector2 Limit1
        {
            get { return m_limit1; }
            set { m_limit1 = value; }
        }

        public Vector2 Limit2
        {
            get { return m_limit2; }
            set { m_limit2 = value; }
        }

        public Vector2 MinLimit
        {
            get { return m_minLimit; }
            set { m_minLimit = value; }
        }

        public Vector2 MaxLimit
        {
            get { return m_maxLimit; }
            set { m_maxLimit = value; }
        }

        public int CurrentTargetIndex
        {
            get { return m_currentTargetIndex; }
            set { m_currentTargetIndex = value; }
        }


        public Vector2[] Targets
        {
            get { return m_targets; }
            set { m_targets = value; }
        }

        public Vector2 Dir
        {
            get { return m_dir; }
            set { m_dir = value; }
        }

        public bool BiDirectional
        {
            get { return m_biDirectional; }
            set { m_biDirectional = value; }
        }

        public Base.Trigger LoopTrigger
        {
            get { return m_loopTrigger; }
            set { m_loopTrigger = value; }
        }
        #endregion
    }
}
