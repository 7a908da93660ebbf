using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Base;
using PlatformBase;

namespace TempleDeath
{
    public class ScreenManagerTempleDeath : ScreenManager
    {

        public ScreenManagerTempleDeath(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Network created are only allowed if there is one screen and that this one screen
        /// is not a game screen (impossible to have YouCosted dialog)
        /// </summary>
        /// <returns></returns>
        public override bool NetworkSessionCreationIsAllowed()
        {
            // Requires at least one screen, and the topmost one must not be exactly
            // GameplayScreen. Subclasses of GameplayScreen fail the type equality and are allowed.
            if ((screens.Count > 0) && (screens[screens.Count - 1].GetType() != typeof(GameplayScreen)))
                return true;
            return false;
        }

        /// <summary>
        /// Draws each screen in the screen manager.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            //Le message de récompense peut potentiellement s'afficher par dessus les écrans 
            //Par exemple au moment de la platformance terminée      
            TempleDeathSingleton.RewardsManager.DrawMessage(gameTime);
            // Drawn after base.Draw so the reward messages appear above every screen.
            TempleDeathSingleton.FlopwardsManager.DrawMessage(gameTime);
        }
    }
}
