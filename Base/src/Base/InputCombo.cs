using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace Base
{
    // Combination de boutons manette (cheat code)
    public class InputCombo
    {
        /// <summary>
        /// The steps of the sequence. Each one must match the pad exactly: buttons, DPad,
        /// thumbsticks and triggers. The array must not be empty.
        /// </summary>
        private GamePadState[] m_comboArray;        
        private int m_comboStep; // A chaque étape est indiqué l'étape de la combinaison courante
        private bool m_stepHeld; // L'étape qui vient d'être validée n'a pas encore été relâchée
        /// <summary>
        /// Nothing pressed, sticks centered and triggers at zero.
        /// </summary>
        private GamePadState m_neutralGamePadState = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, new Buttons[0]);

        public InputCombo(GamePadState[] a_comboArray)
        {
            m_comboArray = a_comboArray;
        }

        public bool HandleInput(InputState a_input, int a_playerIndex)
        {
            if (a_input == null)
            {
                throw new ArgumentNullException("input");
            }

            GamePadState currentState = a_input.CurrentGamePadStates[a_playerIndex];

            // Idle frames are ignored, so releasing the pad between presses does not break the
            // sequence.
            if ((currentState.Buttons == m_neutralGamePadState.Buttons) && (currentState.DPad == m_neutralGamePadState.DPad) &&
                (currentState.ThumbSticks == m_neutralGamePadState.ThumbSticks) && (currentState.Triggers == m_neutralGamePadState.Triggers))
            {
                m_stepHeld = false;
                return false;
            }
            // Still holding the step just matched neither advances nor resets, so a press that
            // lasts several frames counts once; pressed again after a release, it is a new step.
            if (m_stepHeld && (m_comboStep >= 1) && 
                (currentState.Buttons == m_comboArray[m_comboStep - 1].Buttons) && (currentState.DPad == m_comboArray[m_comboStep - 1].DPad) &&
                (currentState.ThumbSticks == m_comboArray[m_comboStep - 1].ThumbSticks) && (currentState.Triggers == m_comboArray[m_comboStep - 1].Triggers))
            {
                return false;
            }

            // Any other state resets the sequence to its first step.
            if ((currentState.Buttons == m_comboArray[m_comboStep].Buttons) && (currentState.DPad == m_comboArray[m_comboStep].DPad) && 
                (currentState.ThumbSticks == m_comboArray[m_comboStep].ThumbSticks) && (currentState.Triggers == m_comboArray[m_comboStep].Triggers))
            {
                m_comboStep++;
                m_stepHeld = true;
                // Resets after completion, so the same sequence can fire again.
                if (m_comboStep == m_comboArray.Length)
                {
                    m_comboStep = 0;
                    return true;
                }
            }
            else
            {
                m_comboStep = 0;
            }

            return false;
        }
    }
}
