/*
 * Update first moves each slot's readings into the Last arrays, then fills the Current arrays, so
 * it must run once per frame before any query. IsNewKeyPress and IsNewButtonPress compare Current
 * with Last for one key or button. IsNewPress tries a list of keys and then a list of buttons, and
 * each menu method only picks those lists. Every query takes an optional controlling player and
 * reports through an out parameter which player pressed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Base
{
    /// <summary>
    /// Reads the keyboard and the four gamepads once a frame and tells which menu actions were
    /// pressed this frame (down now, up the frame before). The keyboard counts for every player.
    /// </summary>
    public class InputState
    {
        #region Fields

        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];

        public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// True for a pad once it has been seen connected, so that unplugging it can pause the game.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        #endregion

        public void Update()
        {
            // The keyboard is read once and copied into all four slots, which is why a key press
            // shows up under every player index.
            KeyboardState keyboardState = Keyboard.GetState();

            for (int i = 0; i < MaxInputs; i++)
            {
                // The old state is saved before it is overwritten, and that is what makes a press
                // new; without it Current and Last would always match. Last starts as the default
                // state with everything up, so a key already held at the first Update counts as a
                // new press.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = keyboardState;
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Update only ever sets this to true, so a pad that is later unplugged stays
                // marked as having been connected.
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
        }

        /// <summary>
        /// A key pressed this frame by the given player, or by any player when none is given;
        /// playerIndex tells who pressed it.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Players are tried from One upward and the first match wins. With no controlling
            // player, a keyboard key is always reported as PlayerIndex.One, because every slot
            // holds the same keyboard state.
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                if ((controllingPlayer == null || controllingPlayer == playerIndex) &&
                    CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key))
                {
                    return true;
                }
            }
            // The out parameter must be set even when nothing was pressed, so it falls back to the
            // controlling player, or to One when there is none.
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        /// <summary>
        /// A pad button pressed this frame, as IsNewKeyPress.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                if ((controllingPlayer == null || controllingPlayer == playerIndex) &&
                    CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button))
                {
                    return true;
                }
            }
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        private bool IsNewPress(Keys[] keys, Buttons[] buttons, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Keys are tried before buttons, so when both are pressed in one frame the player
            // comes from the key.
            foreach (Keys key in keys)
            {
                if (IsNewKeyPress(key, controllingPlayer, out playerIndex))
                    return true;
            }
            foreach (Buttons button in buttons)
            {
                if (IsNewButtonPress(button, controllingPlayer, out playerIndex))
                    return true;
            }
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Start also answers IsPauseGame, and Escape answers both IsMenuCancel and
            // IsPauseGame, so one press can satisfy two queries in the same frame.
            return IsNewPress(new Keys[] { Keys.Enter, Keys.Space }, new Buttons[] { Buttons.A, Buttons.Start },
                              controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(new Keys[] { Keys.Escape }, new Buttons[] { Buttons.Back, Buttons.B },
                              controllingPlayer, out playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            // The thumbstick entries are buttons too, so a stick push counts once, as it crosses
            // into the direction, and not for as long as it is held.
            return IsNewPress(new Keys[] { Keys.Up }, new Buttons[] { Buttons.DPadUp, Buttons.LeftThumbstickUp },
                              controllingPlayer, out playerIndex);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(new Keys[] { Keys.Down }, new Buttons[] { Buttons.DPadDown, Buttons.LeftThumbstickDown },
                              controllingPlayer, out playerIndex);
        }

        public bool IsMenuLeft(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(new Keys[] { Keys.Left }, new Buttons[] { Buttons.DPadLeft, Buttons.LeftThumbstickLeft },
                              controllingPlayer, out playerIndex);
        }

        public bool IsMenuRight(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(new Keys[] { Keys.Right }, new Buttons[] { Buttons.DPadRight, Buttons.LeftThumbstickRight },
                              controllingPlayer, out playerIndex);
        }

        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(new Keys[] { Keys.Escape }, new Buttons[] { Buttons.Start, Buttons.Back },
                              controllingPlayer, out playerIndex);
        }
    }
}
