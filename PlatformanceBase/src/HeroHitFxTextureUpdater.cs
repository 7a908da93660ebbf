/*
 * Drives the hit effect's animation and ends the hit pause. Hero.SnapToActiveCheckpoint places the
 * effect, resets its clock, shows it, and hides and freezes the hero. On each loop, this updater
 * hides the effect and calls the hero's OnHitFxLoop. Unlike the death effect updater, OnLoop has
 * no visibility check, so every call does both steps.
 */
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
    //---------------------------------------------------------
    /// <summary>
    /// Ends the hit effect by hiding it and handing control back to the hero on every animation
    /// loop.
    /// </summary>
    public class HeroHitFxTextureUpdater : LinearTextureUpdater
    {
        /// <summary>
        /// The effect drawable hidden at the end of each loop.
        /// </summary>
        private Drawable m_fx;
        /// <summary>
        /// The hero notified through OnHitFxLoop when the effect loops.
        /// </summary>
        private Hero m_hero;
        
        //------------------------------------------------------
        public HeroHitFxTextureUpdater(ContentManager content, 
                                string[] a_texNameList, 
                                int a_rate, 
                                uint a_nbFrames,
                                Drawable a_fx,
                                Hero a_hero)
                                : base(content, a_texNameList, a_rate,a_nbFrames)
        {
            m_fx = a_fx;
            m_hero = a_hero;
        }

        //------------------------------------------------------
        public override void OnLoop()
        {
            // The effect is hidden before control goes back to the hero.
            CurrentFx.Visible = false;
            CurrentHero.OnHitFxLoop();
        }
        
        //------------------------------------------------------
        // Fields
        //------------------------------------------------------
        public Drawable CurrentFx
        {
            get
            {
                return m_fx;
            }
        }

        public Hero CurrentHero
        {
            get
            {
                return m_hero;
            }
        }
        //------------------------------------------------------
        // End fields
        //------------------------------------------------------
    }
}
