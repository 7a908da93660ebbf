/*
 * A menu screen whose entry layout is delegated to the given layouter. BuyGame opens the
 * marketplace for the given player. If that throws GamerPrivilegeException, the exception is
 * recorded through ExceptionHandler and a message box is pushed for the same player. Any other
 * exception type is not caught here and propagates to the caller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Base
{
    public class BuyGameMenuScreen : MenuScreen
    {
        public BuyGameMenuScreen(IMenuEntriesLayouter a_layouter) : base(a_layouter)
        {
        }

        protected void BuyGame(Microsoft.Xna.Framework.PlayerIndex a_playerIndex) 
        {
            ExceptionHandler.TRY_CATCH_GAMER_PRIVILEGE_EXCEPTION(
                delegate() 
                {
                    GameStateManagementGame.ShowMarketplace(a_playerIndex);
                },
                delegate(GamerPrivilegeException a_x) 
                {
                    MessageBoxScreen messageBox = new MessageBoxScreen("You must be signed-in\n with a valid profile\n to buy the game\n\nA button = ok", "baseFONT", false);
                    ScreenManager.AddScreen(messageBox, a_playerIndex);
                },
                "Exception used in a normal way => No bug to track"
                );
        }
    }
}
