/*
 * Keeps the level's checkpoints in registration order and tracks two of them: the current
 * checkpoint, which is the last one touched, visible or not, and the active checkpoint, which is
 * the furthest visible one touched and serves as the respawn point. Contact goes through
 * SetCurrentCheckpoint. It may promote the checkpoint through SetAsActive, then records the
 * current index and notifies the ghost's path updater if one is registered. SetAsActive only moves
 * forward by index. It swaps textures, plays a sound, copies a non-default completion to the hero,
 * and ends the demo in trial mode. SnapToActiveCheckpoint moves a movable onto the active
 * checkpoint, so it needs an active checkpoint to exist first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    // ------------------------------------------------------------
    public class CheckPointManager
    {
        //---------------------------------------------------------
        private Texture2D m_nonActiveCheckPointTex;
        private Texture2D m_activeCheckPointTex;
        /// <summary>
        /// A checkpoint's position in this list equals its Index, because RegisterCheckPoint
        /// assigns Index = Count just before adding it. CheckPointsPathPositionUpdater looks
        /// checkpoints up here by those numbers.
        /// </summary>
        private List<CheckPoint> m_checkPointList;
        /// <summary>
        /// Respawn point. It is null until the first visible checkpoint is touched, and after that
        /// SetAsActive only replaces it with a higher index.
        /// </summary>
        private CheckPoint m_activeCheckPoint;
        /// <summary>
        /// Compared by reference in SetCurrentCheckpoint to skip repeated contact with the same
        /// checkpoint.
        /// </summary>
        private CheckPoint m_currentCheckPoint;
        /// <summary>
        /// Kept equal to CurrentCheckPoint.Index by SetCurrentCheckpoint. The ghost updater reads
        /// it to decide where to stop following the path.
        /// </summary>
        private int m_currentCheckPointIndex;
        /// <summary>
        /// Stays null until a GhostFire registers an updater, so SetCurrentCheckpoint has to check
        /// it.
        /// </summary>
        private CheckPointsPathPositionUpdater m_currentCheckPointsPathPositionUpdater;
        private CheckPoint m_marketPlaceCheckpoint;
        
        
        //---------------------------------------------------------
        public CheckPointManager(ContentManager a_content, string a_nonActiveTexName, string a_activeTexName)
        {
            // Loaded once here. The non-active texture is put back on the previous active
            // checkpoint whenever a newer one activates.
            m_nonActiveCheckPointTex = a_content.Load<Texture2D>(a_nonActiveTexName);
            m_activeCheckPointTex = a_content.Load<Texture2D>(a_activeTexName);
            // Starts empty and is filled only by RegisterCheckPoint. For example, the third
            // registered checkpoint gets Index 2.
            m_checkPointList = new List<CheckPoint>();            
        }


        // ---------------------------------------------------------
        public void RegisterCheckPoint(CheckPoint a_checkpoint)
        {
            // A checkpoint's index is its registration order, so the level must create its
            // checkpoints in path order.
            a_checkpoint.Index = m_checkPointList.Count;
            m_checkPointList.Add(a_checkpoint);
        }


        // ---------------------------------------------------------
        public void SetCurrentCheckpoint(CheckPoint a_checkpoint,Hero a_hero)
        {
            // Touching the same checkpoint again is a no-op. This stops the sound and the ghost
            // update from repeating every frame of contact.
            if(CurrentCheckPoint == a_checkpoint)
            {
                return;
            }

            // Invisible checkpoints still update the current index, which the ghost follows, but
            // they never become the respawn point.
            if(a_checkpoint.Visible)
            {
                // SetAsActive has its own forward-only guard, so a visible checkpoint behind the
                // active one still becomes current here without becoming the respawn point.
                SetAsActive(a_checkpoint, a_hero);
            }

            // This runs even when SetAsActive returned early, so current and active can differ.
            CurrentCheckPoint = a_checkpoint;
            // Set before the updater is notified, because OnCheckPointReached compares the ghost's
            // index against this value.
            CurrentCheckPointIndex = a_checkpoint.Index;

            if(CurrentCheckPointsPathPositionUpdater != null)
            {
                // The ghost path is only present once a GhostFire has been touched.
                CurrentCheckPointsPathPositionUpdater.OnCheckPointReached();
            }
        }

        // ---------------------------------------------------------
        public void SetAsActive(CheckPoint a_checkpoint, Hero a_hero)
        {
            //Don't go back
            if(ActiveCheckPoint != null
               && ActiveCheckPoint.Index >= a_checkpoint.Index)
            {
                // For example, with the active checkpoint at index 5, touching index 3 or 5 does
                // nothing here: no sound, no texture change and no completion update.
                return;
            }

            // Plays only on a forward activation, since the guard above returns first otherwise.
            PlatformanceBaseAudio.Instance.PlaySoundEffect((int)PlatformanceBaseSounds.ActivateCheckPoint);
        
            //Update Completion of hero, to update camera as described in CDC
            if(!a_checkpoint.Completion.EqualEquals(a_checkpoint.Completion.GetDefault()))
            {
                // A checkpoint whose completion equals the default leaves the hero's completion
                // untouched.
                a_hero.Completion = a_checkpoint.Completion;
            }

            if(ActiveCheckPoint != null)
            {
                // The previous active checkpoint drops its texture updater and goes back to the
                // static non-active texture.
                ActiveCheckPoint.TextureUpdater = null;
                ActiveCheckPoint.PictureTex = NonActiveCheckPointTex;
            }

            ActiveCheckPoint = a_checkpoint;
            // Only the newly active checkpoint gets the active texture updater, so at most one
            // checkpoint is marked active at a time.
            ActiveCheckPoint.SetActiveCheckPointTextureUpdater();
            // MarketPlaceCheckPoint must be assigned before any checkpoint is activated, because
            // this line dereferences it.
            if(a_checkpoint.Index >= MarketPlaceCheckPoint.Index
					&& GameStateManagementGame.IsTrialMode())
            {
                // The activation above has already happened. For example, with the marketplace
                // checkpoint at index 7, activating index 7 or any later one in trial mode sets
                // DemoOver.
                a_hero.GameStatus = EGameStatus.DemoOver;
            }
        }


        //---------------------------------------------------------
        public bool SnapToActiveCheckpoint(Movable a_movable)
        {
            // This is true only when the movable actually moves. Hero uses it to decide whether to
            // play the hit effects.
            bool tempIsASnap = a_movable.LocalPosition != ActiveCheckPoint.LocalPosition;
            // Adopts the checkpoint's parent before copying the local position, so the result
            // lands in the checkpoint's frame.
            a_movable.Parent = ActiveCheckPoint.Parent;
            // The return value was computed from the local positions before the parent changed. A
            // movable with equal local coordinates under another parent is still re-parented but
            // reports no snap.
            a_movable.LocalPosition = ActiveCheckPoint.LocalPosition;
            return tempIsASnap;
        }

        
        // ------------------------------------------------------------
        // Fields
        // ------------------------------------------------------------

        //-----------------------------------------------------------
        public Texture2D NonActiveCheckPointTex
        {
            get
            {
                return m_nonActiveCheckPointTex;
            }

            set
            {
                m_nonActiveCheckPointTex = value;
            }
        }

        //-----------------------------------------------------------
        public Texture2D ActiveCheckPointTex
        {
            get
            {
                return m_activeCheckPointTex;
            }

            set
            {
                m_activeCheckPointTex = value;
            }
        }

        // ------------------------------------------------------------
        public List<CheckPoint> CheckPointList
        {
            get
            {
                return m_checkPointList;
            }

            set
            {
                m_checkPointList = value;
            }
        }

        // ------------------------------------------------------------
        public CheckPoint ActiveCheckPoint
        {
            get
            {
                return m_activeCheckPoint;
            }

            // Assigning directly skips SetAsActive's forward-only check, its sound and its texture
            // swap.
            set
            {
                m_activeCheckPoint = value;
            }
        }

        // ------------------------------------------------------------
        public CheckPoint CurrentCheckPoint
        {
            get
            {
                return m_currentCheckPoint;
            }

            // Setting this alone does not update CurrentCheckPointIndex and does not notify the
            // ghost updater. SetCurrentCheckpoint does both.
            set
            {
                m_currentCheckPoint = value;
            }
        }
        // ------------------------------------------------------------
        public int CurrentCheckPointIndex
        {
            get
            {
                return m_currentCheckPointIndex;
            }

            // Changing this does not notify the ghost updater. It only takes effect the next time
            // that updater calls OnCheckPointReached.
            set
            {
                m_currentCheckPointIndex = value;
            }
        }

        // ------------------------------------------------------------
        public CheckPointsPathPositionUpdater CurrentCheckPointsPathPositionUpdater
        {
            get
            {
                return m_currentCheckPointsPathPositionUpdater;
            }

            set
            {
                m_currentCheckPointsPathPositionUpdater = value;
            }
        }

        public CheckPoint MarketPlaceCheckPoint
        {
            get
            {
                return m_marketPlaceCheckpoint;
            }

            set
            {
                m_marketPlaceCheckpoint = value;
            }
        }

        // ------------------------------------------------------------
        // End fields
        // ------------------------------------------------------------
    }//End CheckPointManager
}
