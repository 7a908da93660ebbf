/*
 * Shows an arrow sprite until the given collider's X position differs from the recorded start X,
 * then hides it. Once hidden it stays hidden, since nothing here sets Visible back and Update then
 * returns false.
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
    public class HeroStartArrow : Movable
    {
        // ----------------------------------------------------
        private Collider m_collider;
        private Vector2 m_colliderStartPosition;
        
        //-------------------------------------------------------
        public HeroStartArrow(ContentManager content, 
                        string pictureName,
                        Collider a_collider,
                        Vector2 a_colliderStartPosition)
        : base(content, pictureName)
        {
            m_collider = a_collider;
            m_colliderStartPosition = a_colliderStartPosition;
        }

        //---------------------------------------------------------
        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The base update still runs every frame, even after the arrow is hidden.
            if(!Visible)
            {
                return false;
            }
            
            // An exact float comparison on X only, so any horizontal movement, however small,
            // hides the arrow, while vertical movement does not.
            if(m_collider.WorldPosition.X != m_colliderStartPosition.X)
            {
                Visible = false;
            }
            
            return true;
        }
    }//End HeroStartArrow
}
