/*
 * Moves an object along a line like the base updater. The first time an end of its path is
 * reached, it runs a callback once, after the base end-of-path handling.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using PlatformBaseDataTypes;
using PlatformBase;
using Microsoft.Xna.Framework.Content;

namespace TempleDeath
{
    public class SpeedTrunksLinearPositionUpdater : LinearPositionUpdater
    {
        public delegate void Action();

        private Action m_actionOnFirstLoop;
        private bool m_actionDone;

        public SpeedTrunksLinearPositionUpdater(LinearPositionUpdaterParams a_params, bool a_considerY, Action a_actionOnFirstLoop)
            : base (a_params, a_considerY)
        {
            m_actionOnFirstLoop = a_actionOnFirstLoop;
        }

        /// <summary>
        /// Builds the parameter object itself and always passes true for considerY.
        /// </summary>
        public SpeedTrunksLinearPositionUpdater(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir, Action a_actionOnFirstLoop)
            :this (new LinearPositionUpdaterParams(a_initialPosition, a_speed, a_limit1, a_limit2, a_biDir), true, a_actionOnFirstLoop)
        {
        }

        public override void OnReachEnd()
        {
            base.OnReachEnd();
            // m_actionDone starts false by default, so only the first end reached gets past this
            // check.
            if (m_actionDone)
                return;
            m_actionDone = true;
            m_actionOnFirstLoop();
        }

    }
}
