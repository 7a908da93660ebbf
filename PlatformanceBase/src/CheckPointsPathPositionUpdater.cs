/*
 * Moves a point along the chain of checkpoints held by a CheckPointManager, starting at a given
 * checkpoint plus a fixed offset and heading for the next one. Update advances the point by
 * elapsed milliseconds; when a target is reached or passed, OnCheckPointReached either aims at the
 * following checkpoint or, once the manager's current checkpoint is reached, switches to chasing
 * the collider directly. The first segments run at a third of the given speed and later ones at
 * full speed. SetPosition ignores outside positions, so only Update and the Position setter move
 * the point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using PlatformBase;
using Base;

namespace PlatformanceBase
{
    public class CheckPointsPathPositionUpdater : NoRepulsePositionUpdater
    {
        /// <summary>
        /// Arrival tolerance in world units per axis. A step that goes past the limit counts as an
        /// arrival too, so a step longer than this still advances the path.
        /// </summary>
        private const int m_cEpsilon = 1;
        /// <summary>
        /// Index of the checkpoint last reached; the target is always the checkpoint at this index
        /// plus one.
        /// </summary>
        private int m_currentCheckPointIndex;
        /// <summary>
        /// Unit direction already scaled by speed / 1000, so it is distance per millisecond; speed
        /// 300 gives slow speed 100 and 0.1 units per ms, or 1.6 units in a 16 ms frame.
        /// </summary>
        private Vector2 m_currentDir;
        /// <summary>
        /// Offset-adjusted position of the target checkpoint, used for the arrival test.
        /// </summary>
        private Vector2 m_currentLimit;
        private Vector2 m_position;
        /// <summary>
        /// Distance per second; it only affects checkpoint movement when the direction is next
        /// recomputed, but the collider branch reads it every frame.
        /// </summary>
        private int m_speed;
        private int m_slowSpeed;
        private int m_normalSpeed;
        private int m_initialCheckPointIndex;
        private int m_nbSlowCheckpoints;
        private Collider m_collider;
        private CheckPointManager m_checkPointManager;
        /// <summary>
        /// Defaults to CheckPoint, the enum's first value, so a new updater starts on the path.
        /// </summary>
        private EFollow m_follow;
        private Vector2 m_offsetToCheckpoint = Vector2.Zero;


        public CheckPointsPathPositionUpdater(
            CheckPointManager a_checkPointManager,
            int a_initialCheckPointIndex,
            int a_speed,
            int a_nbSlowCheckpoints,
            Vector2 a_offsetToCheckpoints,
            Collider a_collider
            )
        {
            m_checkPointManager = a_checkPointManager;
            m_currentCheckPointIndex = a_initialCheckPointIndex;
            m_nbSlowCheckpoints = a_nbSlowCheckpoints;
            m_offsetToCheckpoint = a_offsetToCheckpoints;
            m_normalSpeed = a_speed;
            // Integer division, so a speed of 100 gives a slow speed of 33.
            m_slowSpeed = m_normalSpeed/3;
            m_speed = m_slowSpeed;
            m_initialCheckPointIndex = a_initialCheckPointIndex;
            m_collider = a_collider;

            // Precondition: both the initial index and the index after it must exist in
            // CheckPointList, since UpdateCurrentDirAndLimit reads the next entry.
            Point startPosition = m_checkPointManager.CheckPointList[m_currentCheckPointIndex].WorldPosition;
            m_position = new Vector2(startPosition.X + m_offsetToCheckpoint.X,startPosition.Y + m_offsetToCheckpoint.Y);
            // Must run after m_position is set, because the direction is measured from Position.
            UpdateCurrentDirAndLimit();
        }

        // -------------------------------------------------
        private void UpdateCurrentDirAndLimit()
        {
            // The same offset is added to every checkpoint, so the whole path is shifted
            // uniformly.
            Point tempCheckpointPosition = m_checkPointManager.CheckPointList[m_currentCheckPointIndex + 1].WorldPosition;
            Vector2 offsetAdjustedPosition = new Vector2(tempCheckpointPosition.X + m_offsetToCheckpoint.X,tempCheckpointPosition.Y + m_offsetToCheckpoint.Y);
            m_currentDir = offsetAdjustedPosition - Position;
            m_currentDir.Normalize();
            // Uses the speed at the time of the call, so a speed change only reaches checkpoint
            // movement at the next recompute.
            m_currentDir.X *= (m_speed / 1000f);
            m_currentDir.Y *= (m_speed / 1000f);
            m_currentLimit = offsetAdjustedPosition;
        }

        // -------------------------------------------------
        public override Vector2 GetPosition()
        {
            return Position;
        }

        // -------------------------------------------------
        public override void SetPosition(Vector2 a_position)
        {
        }

        // --------------------------------------------------
        public override bool Update(GameTime gameTime)
        {
            // Milliseconds since the last frame, matching the per-millisecond direction.
            float tempDelta = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if(m_follow == EFollow.CheckPoint)
            {
                // Tentative next position; it is applied whether or not an arrival is detected.
                Vector2 tempPosition = new Vector2(Position.X + tempDelta * CurrentDir.X,Position.Y + tempDelta * CurrentDir.Y);
                Vector2 tempDistanceDif = CurrentLimit - tempPosition;

                // A negative dot product means the step has gone past the target: limit x 100,
                // position 99.5, direction (0.1, 0) and 16 ms give x 101.1, a difference of -1.1
                // and a negative dot, so it counts as reached.
                if((Math.Abs(tempDistanceDif.X) < CheckPointsPathPositionUpdater.m_cEpsilon 
                    && Math.Abs(tempDistanceDif.Y) < CheckPointsPathPositionUpdater.m_cEpsilon)
                    || Vector2.Dot(tempDistanceDif, CurrentDir) < 0)
                {
                    // Tested before the increment, so with initial index 2 and three slow
                    // checkpoints the segments from 2 up to 6 run slow and the segment leaving 6
                    // runs at full speed; with zero slow checkpoints only the first segment is
                    // slow.
                    if(CurrentCheckPointIndex == m_initialCheckPointIndex + m_nbSlowCheckpoints)
                    {
                        m_speed = m_normalSpeed;
                    }

                    // The last checkpoint is only aimed at when it is the hero's current one, so
                    // on reaching it OnCheckPointReached follows the collider and never looks past
                    // the end of the list.
                    CurrentCheckPointIndex++;
                    
                    OnCheckPointReached();
                }

                // The overshoot is kept rather than clamped to the limit, so the next segment
                // starts from the point just past the checkpoint.
                Position = tempPosition;
            }
            else
            {
                //After reaching the hero's current checkpoint, we follow the collider
                Vector2 tempDir = new Vector2(CurrentCollider.WorldPosition.X - Position.X,CurrentCollider.WorldPosition.Y - Position.Y);
                tempDir.Normalize();
                tempDir.X *= (m_speed / 1000f);
                tempDir.Y *= (m_speed / 1000f);
                Position = new Vector2(Position.X + tempDelta * tempDir.X,Position.Y + tempDelta * tempDir.Y);

            }

            // Always reports an update.
            return true;
        }
        // --------------------------------------------------
        public void OnCheckPointReached()
        {
            // Compared with the manager's current checkpoint at the moment of arrival, so reaching
            // it or any later one ends path following.
            if(CurrentCheckPointIndex >= CurrentCheckPointManager.CurrentCheckPointIndex)
            {
                m_follow = EFollow.Collider;
                return;
            }

            // Within this class OnCheckPointReached is only called from the checkpoint branch of
            // Update, so once the collider is followed the mode stays Collider unless outside code
            // calls this method.
            m_follow = EFollow.CheckPoint;
            UpdateCurrentDirAndLimit();
        }
        //---------------------------------------------------------
        public int CurrentCheckPointIndex
        {
            get
            {
                return m_currentCheckPointIndex;
            }

            set
            {
                m_currentCheckPointIndex = value;
            }
        }


        //---------------------------------------------------------
        public Vector2 CurrentDir
        {
            get
            {
                return m_currentDir;
            }

            // A direction assigned here is used as-is as distance per millisecond until the next
            // recompute overwrites it.
            set
            {
                m_currentDir = value;
            }
        }


        //---------------------------------------------------------
        public Vector2 CurrentLimit
        {
            get
            {
                return m_currentLimit;
            }

            set
            {
                m_currentLimit = value;
            }
        }

        //---------------------------------------------------------
        public Vector2 Position
        {
            get
            {
                return m_position;
            }

            set
            {
                m_position = value;
            }
        }


        //---------------------------------------------------------
        public int Speed
        {
            get
            {
                return m_speed;
            }

            set
            {
                m_speed = value;
            }
        }


        //---------------------------------------------------------
        public Collider CurrentCollider
        {
            get
            {
                return m_collider;
            }

            set
            {
                m_collider = value;
            }
        }
        //---------------------------------------------------------
        public CheckPointManager CurrentCheckPointManager
        {
            get
            {
                return m_checkPointManager;
            }                        
        }
        
        
        // ---------------------------------------------------------
        // End CheckPointsPathPositionUpdater
        // ---------------------------------------------------------
    }//End CheckPointsPathPositionUpdater
    
    // ------------------------------------------------------------
    public enum EFollow
    {
        /// <summary>
        /// The default value of an EFollow field, which starts a new updater in path mode.
        /// </summary>
        CheckPoint,
        Collider
    }
}
