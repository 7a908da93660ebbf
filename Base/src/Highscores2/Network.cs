/*
 * A game component that, each frame, opens a player-match session once creation is allowed and a
 * gamer is signed in; after that it pumps the session, reads incoming packets and sends the local
 * scores when asked. Incoming packets are routed by their first byte through a table filled in the
 * constructor, and the score handler hands each score to the shared Storage as coming from the
 * network. The shareRequested flag joins the two sides: ShareSomeHighscores and the arrival of a
 * remote gamer set it, and a finished send clears it. When the session ends, its state is reset so
 * that a later Update can open a new one.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Base;

namespace Highscores2
{
    /// <summary>
    /// Shares the scores with the other consoles: opens a session when it is allowed and a gamer
    /// is signed in, sends the local scores to the gamers there and files the scores they send
    /// into the online table.
    /// </summary>
    public class Network : GameComponent
    {
        /// <summary>
        /// First byte of a packet: what follows it.
        /// </summary>
        public const byte HighscorePacket = 1;

        /// <summary>
        /// Storage checks this against null to decide whether a signed-in gamer's score may go
        /// online.
        /// </summary>
        public static Network Instance;

        protected static Storage storage;

        private NetworkSession session;
        private SessionType sessionType = SessionType.None;
        private bool shareRequested;
        private PacketReader packetReader = new PacketReader();
        private PacketWriter packetWriter = new PacketWriter();
        /// <summary>
        /// Maps a packet's type byte to its handler; a packet whose type is not in the map is
        /// skipped.
        /// </summary>
        private Dictionary<byte, PacketFunc> packetFuncs = new Dictionary<byte, PacketFunc>();

        public event SessionEstablishedHandler SessionEstablished;
        public event EventHandler SessionDisconnected;
        public event GamerEventHandler GamerJoined;
        public event GamerEventHandler GamerLeft;

        protected Network(Game game)
            : base(game)
        {
            packetFuncs[HighscorePacket] = ReceiveHighscore;
            // Registering as a component is what makes the game call Update every frame.
            game.Components.Add(this);
        }

        protected virtual bool NetworkSessionCreationIsAllowed()
        {
            return true;
        }

        /// <summary>
        /// The local scores are sent as soon as a session holds another gamer.
        /// </summary>
        public void ShareSomeHighscores()
        {
            shareRequested = true;
        }

        public override void Update(GameTime gameTime)
        {
            ExceptionHandler.TRY_CATCH(() =>
            {
                if (session == null)
                {
                    if (NetworkSessionCreationIsAllowed() && SignedInGamer.SignedInGamers.Count > 0)
                    {
                        OpenSession();
                    }
                    // A newly opened session is first pumped on the next frame.
                    return;
                }

                // Raises the joins, leaves and the end of the session.
                session.Update();

                if (sessionType == SessionType.HighscoresOnly)
                {
                    ReceivePackets();

                    // With no remote gamer the request stays set, and the send is tried again
                    // every frame until one joins.
                    if (shareRequested && session.RemoteGamers.Count > 0)
                    {
                        SendSome();
                    }
                }
            }, (Exception a_x) => { }, "Network.Update");

            base.Update(gameTime);
        }

        private void OpenSession()
        {
            // One local gamer, and at most eight gamers in all.
            session = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 8);
            session.GamerJoined += new EventHandler<GamerJoinedEventArgs>(session_GamerJoined);
            session.GamerLeft += new EventHandler<GamerLeftEventArgs>(session_GamerLeft);
            session.SessionEnded += new EventHandler<NetworkSessionEndedEventArgs>(session_SessionEnded);
            sessionType = SessionType.HighscoresOnly;

            ExceptionHandler.TRY_CATCH(() =>
            {
                if (SessionEstablished != null)
                {
                    SessionEstablishedEventArgs args = new SessionEstablishedEventArgs();
                    args.Session = session;
                    SessionEstablished(this, args);
                }
            }, (Exception a_x) => { }, "Network.OnSessionConnected");
        }

        void session_GamerJoined(object sender, GamerJoinedEventArgs e)
        {
            // A gamer of another console has not got our scores yet.
            if (!e.Gamer.IsLocal)
            {
                shareRequested = true;
            }
            if (GamerJoined != null)
            {
                GamerEventArgs args = new GamerEventArgs();
                args.Gamer = e.Gamer;
                args.Joined = true;
                GamerJoined(this, args);
            }
        }

        void session_GamerLeft(object sender, GamerLeftEventArgs e)
        {
            if (GamerLeft != null)
            {
                GamerEventArgs args = new GamerEventArgs();
                args.Gamer = e.Gamer;
                args.Joined = false;
                GamerLeft(this, args);
            }
        }

        void session_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            // Clearing the session makes the next Update try to open a fresh one, if creation is
            // still allowed.
            session.Dispose();
            session = null;
            sessionType = SessionType.None;

            if (SessionDisconnected != null)
                SessionDisconnected(this, EventArgs.Empty);
        }

        /// <summary>
        /// One packet a score: its type byte, then the score's fields.
        /// </summary>
        private void SendSome()
        {
            ExceptionHandler.TRY_CATCH(() =>
            {
                LocalNetworkGamer gamer = session.LocalGamers[0];
                WriteMarshal marshal = new WriteMarshal(packetWriter);
                // Every local score goes out unfiltered; int.MaxValue lifts the count limit.
                foreach (Highscore hs in storage.QueryLocalHighscores(null, null, null, null, null, int.MaxValue))
                {
                    packetWriter.Write(HighscorePacket);
                    hs.MarshalThrough(marshal);
                    gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                }
                // This is reached only when every score was sent; an exception earlier leaves the
                // request set, so the whole table is sent again on a later frame.
                shareRequested = false;
            }, (Exception a_x) => { }, "Network.SendSome");
        }

        private void ReceivePackets()
        {
            foreach (LocalNetworkGamer gamer in session.LocalGamers)
            {
                // Each local gamer's queue is drained fully within one frame.
                while (gamer.IsDataAvailable)
                {
                    NetworkGamer sender;
                    gamer.ReceiveData(packetReader, out sender);
                    // This is the byte that SendSome writes ahead of each score.
                    byte type = packetReader.ReadByte();

                    PacketFunc func;
                    if (packetFuncs.TryGetValue(type, out func))
                    {
                        func(gamer, packetReader, sender, type);
                    }
                }
            }
        }

        private void ReceiveHighscore(LocalNetworkGamer player, PacketReader reader, NetworkGamer sender, byte type)
        {
            Highscore hs = new Highscore();
            // Reads the fields in the same order that MarshalThrough wrote them at the sender.
            hs.MarshalThrough(new ReadMarshal(reader));
            // Storage's Insert ignores a score equal to one already held in every compared field,
            // so scores sent again after a rejoin are not duplicated in the online table.
            storage.AddHighscore(hs, ENetworkStatus.FromNetwork);
        }
    }
}
