/*
 * A hero that counts a flopwards hit each time it is successfully snapped back to the active
 * checkpoint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace TempleDeath
{
    public class TempleDeathHero : Hero
    {

        public TempleDeathHero(ContentManager content, string pictureName, string collisionName)
            : base(content, pictureName, collisionName)
        {

        }

        public override bool SnapToActiveCheckpoint()
        {
            if (base.SnapToActiveCheckpoint())
            {

                // A hit is counted only when the base snap succeeds, and the base result is passed
                // straight through.
                TempleDeathSingleton.FlopwardsManager.HeroHit();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
