/*
 * Drives the death effect's animation and turns its first loop into a game-over. Ghost positions
 * the effect, resets its clock and makes it visible. On loop, this updater sets the hero's status
 * to Over and hides the effect. The effect's visibility works as a one-shot flag, so a looping
 * animation does not keep resetting the status.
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
    /// Plays the death animation once and then signals the game status.
    /// </summary>
    public class HeroDieFxTextureUpdater : LinearTextureUpdater
    {
        /// <summary>
        /// The drawable this updater animates. Its Visible flag is the only guard in OnLoop.
        /// </summary>
        private Drawable m_fx;
        /// <summary>
        /// Receives the game status change when the effect finishes.
        /// </summary>
        private Hero m_hero;
        
        //------------------------------------------------------
        public HeroDieFxTextureUpdater(ContentManager content, 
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
            // The visibility guard makes the status change fire once per death, even though the
            // animation keeps looping.
            if(CurrentFx.Visible)
            {
                // Over is set before the effect is hidden. Later loops then see a hidden effect
                // and do nothing until Ghost shows it again.
                m_hero.GameStatus = EGameStatus.Over;
                CurrentFx.Visible = false;
            }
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
        //------------------------------------------------------
        // End fields
        //------------------------------------------------------
    }//End HeroDieFxTextureUpdater
}
