// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in and marketplace), which MonoGame
// does not have. Xbox LIVE is not rebuilt: the game is always in trial (unpaid), nobody is signed in,
// and the marketplace cannot be shown. Only a test may mark the game bought or sign a gamer in.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        public string Gamertag { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        private readonly Dictionary<PlayerIndex, SignedInGamer> m_gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        /// <summary>
        /// Null where nobody is signed in on that controller.
        /// </summary>
        public SignedInGamer this[PlayerIndex a_index]
        {
            get
            {
                SignedInGamer gamer;
                m_gamers.TryGetValue(a_index, out gamer);
                return gamer;
            }
        }

        public int Count
        {
            get { return m_gamers.Count; }
        }

        /// <summary>
        /// For tests only: signs a gamer in (a_gamertag) or out (null) on a controller.
        /// </summary>
        internal void SignIn(PlayerIndex a_index, string a_gamertag)
        {
            if (a_gamertag == null)
                m_gamers.Remove(a_index);
            else
                m_gamers[a_index] = new SignedInGamer() { Gamertag = a_gamertag };
        }

        public IEnumerator<SignedInGamer> GetEnumerator()
        {
            return m_gamers.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class Guide
    {
        /// <summary>
        /// Always trial: nothing here can buy the game. Only a test may set it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool SimulateTrialMode { get; set; }

        /// <summary>
        /// Nobody is signed in to Xbox LIVE, so the marketplace is refused.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex a_player)
        {
            throw new GamerPrivilegeException();
        }
    }

    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException()
            : base("The gamer is not signed in to Xbox LIVE.")
        {
        }
    }

    /// <summary>
    /// Does nothing: there is no Xbox LIVE to pump.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game a_game)
            : base(a_game)
        {
        }
    }
}
