/*
 * Resets the vertical physics state to zero when the linear motion ends and sets the start flag.
 * The next PhysicUpdate then applies the start impulse or the gravity delay again, so the motion
 * repeats from scratch.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class LinearPositionUpdaterVPhysicsCyclic : LinearPositionUpdaterVPhysics
    {

        public LinearPositionUpdaterVPhysicsCyclic(LinearPositionUpdaterVPhysicsParams a_params)
            :base(a_params)
        {

        }

        public override void OnReachEnd()
        {
            m_start = true;

            m_y_prev = 0;
            m_s_prev = 0;
            m_y = 0;
            m_s = 0;
            m_yPending = 0;
        }
    }
}
