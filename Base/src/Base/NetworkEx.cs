/*
 * Network variant that asks the ScreenManager whether a session may be created. Attach replaces
 * the base factory: it requires a Storage component already in game.Components, stores it in
 * Network.storage, and installs a new NetworkEx as Network.Instance.
 */
using System;
using Highscores2;
using Microsoft.Xna.Framework;
using Base;

namespace Base
{
    public class NetworkEx : Network
    {
        protected ScreenManager m_screenManager;

        protected NetworkEx( Game game, ScreenManager a_screenManager)
            : base( game )
        {
            m_screenManager = a_screenManager;
        }

        public static new Network Attach(Game game, ScreenManager a_screenManager)
        {
            if (game == null)
                throw new ArgumentNullException("You must pass a valid game to Network.Attach()");
            
            // find the associated Storage component, if it exists.
            Storage storage = null;
            // Every component is checked, so if several derive from Storage the last one in the
            // collection is used.
            foreach (GameComponent component in game.Components)
            {
                if (typeof(Storage).IsAssignableFrom(component.GetType()))
                {
                    storage = (Storage)component;
                }
            }
            if (storage == null)
                throw new System.InvalidOperationException("You must attach Storage before you attach Network!");

            Network.storage = storage;   // supporting file storage stuff resides there
            Instance = new NetworkEx( game, a_screenManager );

            return Instance;
        }

        /// <summary>
        /// The decision is handed entirely to the screen manager passed to Attach.
        /// </summary>
        protected override bool NetworkSessionCreationIsAllowed()
        {
            return m_screenManager.NetworkSessionCreationIsAllowed();
        }
    }
}
