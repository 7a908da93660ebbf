using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace Highscores2
{
    public delegate void SessionEstablishedHandler(object sender, SessionEstablishedEventArgs e);
    public delegate void GamerEventHandler(object sender, GamerEventArgs e);

    // A packet dispatcher function prototype
    public delegate void PacketFunc(LocalNetworkGamer player, PacketReader reader,
                                    NetworkGamer sender, byte type);
    // Session type
    public enum SessionType
    {
        /// <summary>
        /// Zero, so an unset SessionType means no session.
        /// </summary>
        None = 0,
        HighscoresOnly,
        GameOnly,
        HighscoresAndGame,
    };

    // Local/network status
    public enum ENetworkStatus
    {
        Local = 0, // no network functions
        LocalAllowedToOnlineSessions, // online session, but no highscore functions (because not signed in)
        FromNetwork, // came from network
    }
    // A session established event arguments
    public class SessionEstablishedEventArgs : EventArgs
    {
        /// <summary>
        /// The session that was just established.
        /// </summary>
        public NetworkSession Session;
    }

    // A gamer event arguments
    public class GamerEventArgs : EventArgs
    {
        public Gamer Gamer;
        /// <summary>
        /// True when the event reports a gamer joining.
        /// </summary>
        public bool Joined;
    }
}
