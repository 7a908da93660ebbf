using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using PlatformBaseDataTypes;

namespace TempleDeath
{
    /// <summary>
    /// Rotating mirror that shows one of two ray obstacles depending on whether it is spinning and
    /// on its current angle.
    /// </summary>
    public class Mirror : RotationActor
    {
        protected Obstacle m_littleRay;
        protected Obstacle m_bigRay;

        public Mirror(
            ContentManager content,
            string pictureName,
            string collisionName,
            ClusterSet clusterSet,
            Collider a_collider,
            float a_speed,
            int a_rotationCenterX,
            int a_rotationCenterY,
            Obstacle a_littleRay,
            Obstacle a_bigRay)
            : base(content,
            pictureName,
        collisionName,
        clusterSet,
        a_collider,
            a_speed,
            a_rotationCenterX,
            a_rotationCenterY)
        {
            m_littleRay = a_littleRay;
            m_bigRay = a_bigRay;

            //On les rend invisible par défaut
            m_littleRay.Visible = false;
            // Both rays start hidden, so nothing is shown until Update finds the angle in range.
            m_bigRay.Visible = false;
        }

        /// <summary>
        /// When still, only the big ray can appear, and it is never hidden again on this branch
        /// once shown. When moving, only the little ray can appear and it follows the angle every
        /// frame.
        /// </summary>
        public override bool Update(GameTime gameTime)
        {
            //Si la mirroir ne bouge pas, on depile dans le rotation update que la rotation
            //il faut le forcer a jouer 
            if (Speed == 0)
            {
                //Il faut savoir si la lumière ne se coupe pas au moment ou on change le visible
                //De toute façon au moment de la première rotation on l'aura mise a false 
                if (m_littleRay.Visible)
                    m_littleRay.Visible = false;

                if (AngleForRay())
                    m_bigRay.Visible = true;

            }
            else
            {
                //Il faut savoir si la lumière ne se coupe pas au moment ou on change le visible
                //De toute façon au moment de la première rotation on l'aura mise a false 
                if (m_bigRay.Visible)
                    m_bigRay.Visible = false;

                if (AngleForRay())
                    m_littleRay.Visible = true;
                else
                    m_littleRay.Visible = false;


            }

            // Visibility is decided before the base rotation update, so it reflects last frame's
            // angle.
            base.Update(gameTime);

            //we always want to redraw mirrors
            return true;

        }

        public bool AngleForRay()
        {
            // C# % keeps the sign of the dividend, so a positive remainder is taken one turn back.
            // For example, -0.8 rad stays -0.8, which is in range, and +5.5 rad is taken as -0.78.
            float alpha = Rotation % ((float)(Math.PI *2));
            if (alpha > 0)
                alpha -= (float)(Math.PI * 2);
             // The window is strictly between -60 and -30 degrees, about -1.047 to -0.524 rad,
             // with both ends excluded.
             if (alpha < -Math.PI /6 && alpha > -Math.PI / 3)
                 return true;

             return false;
        }
    }
}
