/*
 * Represents a checkpoint actor that registers itself with a CheckPointManager when it is built
 * and, on any contact, reports itself to that manager as the current checkpoint. The manager
 * reference, the texture updater used once the checkpoint is active, a completion value and a list
 * index are held here for the manager and other code to read. Visibility changes are ignored, so
 * the checkpoint keeps its state whether or not it is on screen.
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
    // ------------------------------------------------------------
    public class CheckPoint : RefinedCollisionActor
    {//Should be used in a list-base structure
     // ---------------------------------------------------------
        private CheckPointManager m_checkPointManager;
        /// <summary>
        /// Only stored by the constructor; it takes effect when SetActiveCheckPointTextureUpdater
        /// copies it into TextureUpdater.
        /// </summary>
        private LinearTextureUpdater m_activeTextureUpdater;
        /// <summary>
        /// Created through PlatformanceCompletionEnum.Create, so its concrete type depends on the
        /// registered creator.
        /// </summary>
        private PlatformanceCompletionEnum m_completion;
        /// <summary>
        /// Not set by the constructor, so it stays 0 until something assigns Index.
        /// </summary>
        private int m_index;
        
        //---------------------------------------------------------
        public CheckPoint(ContentManager content,
                          string pictureName,
                          string collisionName,
                          LinearTextureUpdater a_activeTextureUpdater,
                          ClusterSet clusterSet,
                          Hero a_hero,
                          CheckPointManager a_checkPointManager)
                          : base(content, pictureName, collisionName, clusterSet, a_hero, false)
        {
            m_checkPointManager = a_checkPointManager;
            m_activeTextureUpdater = a_activeTextureUpdater;
            // Create calls the static m_Creator, so a creator must be registered before any
            // checkpoint is constructed or this line throws.
            m_completion = PlatformanceCompletionEnum.Create();
            // All fields are set before the manager registration that follows, so the manager
            // never sees a half-built checkpoint.
            m_completion.SetDefault();
            
            //Register to register manager
            a_checkPointManager.RegisterCheckPoint(this);
        }

        //---------------------------------------------------------
        public void SetActiveCheckPointTextureUpdater()
        {
            // Replaces the current texture updater with the one passed at construction; nothing in
            // this class switches it back.
            TextureUpdater = ActiveTextureUpdater;
        }

        //------------------------------------------------------
        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            base.HandleContact(a_collider, ref collisionStruct);
            // After the base handling, the collider is not parented to the checkpoint and gravity
            // stays on at the default value, so the hero passes through it instead of standing on
            // it.
            collisionStruct.ToParent = false;
            collisionStruct.HandleGravity = true;
            collisionStruct.Gravity = CollisionStruct.DefaultGravity;

            // The 'as' cast gives null when the collider is not a Hero, and that null is passed to
            // the manager unchanged.
            Hero tempHero = a_collider as Hero;
            CurrentCheckPointManager.SetCurrentCheckpoint(this,tempHero);

            // Every contact is reported as handled, whatever the collider is.
            return true;
        }
        //------------------------------------
        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct)
        {
        }

        // ------------------------------------------------------------
        public override void OnVisibilityChanged()
        {
            //Ignore visibility, be cause the checkpoint will be update independently.
        }        

        // ------------------------------------------------------------
        // Fields
        //---------------------------------------------------------
        public CheckPointManager CurrentCheckPointManager
        {
            get
            {
                return m_checkPointManager;
            }
        }

        // ------------------------------------------------------------
        public LinearTextureUpdater ActiveTextureUpdater
        {
            get
            {
                return m_activeTextureUpdater;
            }
        }
        

        // ------------------------------------------------------------
        public PlatformanceCompletionEnum Completion
        {
            get
            {
                return m_completion;
            }
            // Replaces the instance created in the constructor.
            set
            {
                m_completion = value;
            }
        }
        
        // ------------------------------------------------------------
        public int Index
        {
            get
            {
                return m_index;
            }

            set
            {
                m_index = value;
            }
        }
        // ------------------------------------------------------------
        // End Fields
        // ------------------------------------------------------------
    }//End CheckPoint
}
