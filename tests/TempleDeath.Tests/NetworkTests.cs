/*
 * Checks the bought game's network play. Once a gamer signs in, Network.Instance opens a session,
 * sends the local scores to each remote gamer as packets, and files the packets it receives as
 * online highscores. Packet and Decode mirror the packet layout: a type byte followed by the
 * fields that Highscore.MarshalThrough writes. Overlay reads ScreenManager's private static fields
 * that hold what the overlay shows. StartBought records each session through SessionEstablished,
 * and the tests act only after SignIn and a couple of frames have let a session open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Base;
using Highscores2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using TempleDeath;
using Xunit;

namespace TempleDeath.Tests
{
    public class NetworkTests
    {
        private static T Overlay<T>(string a_field)
        {
            // GetField returns null when no static non-public field has that name, so a renamed
            // field fails here with a NullReferenceException; a field of another type fails the
            // cast.
            return (T)typeof(ScreenManager).GetField(a_field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        private static byte[] Packet(byte a_type, Highscore a_hs)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // One type byte, then the score's fields as MarshalThrough writes them; the drop
                // test also builds a wrong type byte here.
                writer.Write(a_type);
                a_hs.MarshalThrough(new WriteMarshal(writer));
                // Flush pushes anything the writer still buffers into the stream before ToArray
                // copies it.
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The scores a remote gamer was sent.
        /// </summary>
        private static List<Highscore> Decode(NetworkGamer a_remote)
        {
            List<Highscore> scores = new List<Highscore>();
            // Received holds one byte array for each packet the remote gamer was sent.
            foreach (byte[] packet in a_remote.Received)
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(packet));
                // Every packet sent to a remote gamer must be a score packet.
                Assert.Equal(Network.HighscorePacket, reader.ReadByte());
                Highscore hs = new Highscore();
                hs.MarshalThrough(new ReadMarshal(reader));
                // The score must use up the packet exactly, leaving no trailing bytes.
                Assert.Equal(packet.Length, reader.BaseStream.Position);
                scores.Add(hs);
            }
            return scores;
        }

        /// <summary>
        /// The bought game, started with nobody signed in; the sessions it opens from then on.
        /// </summary>
        private static TestGame StartBought(List<NetworkSession> a_sessions)
        {
            // Trial mode is turned off before Start, so the game starts as bought.
            Fresh.Machine();
            Guide.IsTrialMode = false;
            TestGame game = new TestGame().Start();
            // Subscribed after Start; the first test checks that no session has opened at this
            // point, since nobody is signed in yet.
            Network.Instance.SessionEstablished += (sender, e) => a_sessions.Add(e.Session);
            return game;
        }

        private static Highscore RunScore(string a_level, int a_deaths)
        {
            string name = "";
            ENetworkStatus status = ENetworkStatus.Local;
            // The gamer's name and network status come back through the ref arguments.
            Storage.GetGamerAndNetworkInfo(PlayerIndex.One, ref name, ref status);
            // This status is required for the signed-in gamer, and AddHighscore is given the same
            // status.
            Assert.Equal(ENetworkStatus.LocalAllowedToOnlineSessions, status);
            // Dated from Timing.NowTicks and named after the signed-in gamer, with the death count
            // passed negated.
            Highscore hs = new Highscore(new DateTime(Timing.NowTicks), name, a_level, -a_deaths, -120, 3, "");
            Storage.Instance.AddHighscore(hs, status);
            return hs;
        }

        private static bool SameScore(Highscore a, Highscore b)
        {
            // Decoded scores are new objects, so sameness is judged field by field, including the
            // exact Date.
            return a.Date == b.Date && a.Gamertag == b.Gamertag && a.Gametype == b.Gametype &&
                a.Score == b.Score && a.Duration == b.Duration && a.Completion == b.Completion;
        }

        [Fact]
        public void ABoughtGameSharesItsScoresWithARemoteGamerAndFilesTheScoreItSendsOnline()
        {
            List<NetworkSession> sessions = new List<NetworkSession>();
            using (TestGame game = StartBought(sessions))
            {
                // A bought game gets a NetworkEx as its Network.Instance.
                Assert.IsType<NetworkEx>(Network.Instance);
                Assert.Empty(sessions);

                SignedInGamer.SignedInGamers.SignIn(PlayerIndex.One, "Explorer");
                // Two frames after sign-in are enough for exactly one session, which the overlay
                // shows as hosted by the signed-in gamer.
                game.Frames(2);
                NetworkSession session = Assert.Single(sessions);
                Assert.Equal("Explorer", Overlay<string>("m_currentSessionHost"));
                Highscore mine = RunScore("Easy", 4);

                HighscoreEventArgs found = null;
                // Subscribed before the remote gamer sends, so the handler captures the filing of
                // their score.
                Storage.Instance.NewOnlineHighscoreFound += (sender, e) => found = e;
                NetworkGamer remote = session.AddRemoteGamer("Stranger");
                game.Frames(2);
                // The overlay lists the local gamer first, then the remote one.
                Assert.Equal(new[] { "Explorer", "Stranger" }, Overlay<List<string>>("m_gamerList"));
                // Joining is enough for the remote gamer to be sent the score just run.
                Assert.Contains(Decode(remote), hs => SameScore(hs, mine));

                Highscore theirs = new Highscore(new DateTime(2012, 5, 6), "Stranger", "Medium", -1, -80, 5, "");
                remote.Send(Packet(Network.HighscorePacket, theirs));
                game.Frames(2);
                // The only online score for Stranger is the one received, matched field by field.
                Highscore filed = Storage.Instance.QueryOnlineHighscores("Stranger", null, null, null, null, int.MaxValue).Single();
                Assert.True(SameScore(theirs, filed));
                // Querying Medium with a limit of 1 returns that same object; the next line shows
                // nothing was filed locally for Stranger.
                Assert.Equal(filed, Storage.Instance.QueryOnlineHighscores(null, "Medium", null, null, null, 1).Single());
                Assert.Empty(Storage.Instance.QueryLocalHighscores("Stranger", null, null, null, null, int.MaxValue));
                // The event carries the filed object itself and marks it as coming from the
                // network.
                Assert.Same(filed, found.Score);
                Assert.True(found.FromNetwork);
                // Receiving a score also sets the overlay's date of the last score found.
                Assert.NotEqual(DateTime.MinValue, Overlay<DateTime>("m_lastOnlineHighscoreFoundDate"));
            }
        }

        [Fact]
        public void NoSessionOpensWhileTheGameplayScreenIsOnTop()
        {
            List<NetworkSession> sessions = new List<NetworkSession>();
            using (TestGame game = StartBought(sessions))
            {
                // The gameplay screen is pushed before sign-in; ten frames later it is still on
                // top and no session has opened.
                GameplayScreen gameplay = new GameplayScreen(PlayerIndex.One, EGamerLevel.Easy);
                game.Screens.AddScreen(gameplay, PlayerIndex.One);
                SignedInGamer.SignedInGamers.SignIn(PlayerIndex.One, "Explorer");
                game.Frames(10);
                Assert.Same(gameplay, game.Top);
                Assert.Empty(sessions);

                // Within two frames of the screen's removal, a session opens.
                game.Screens.RemoveScreen(gameplay);
                game.Frames(2);
                Assert.Single(sessions);
            }
        }

        [Fact]
        public void EachGamerWhoJoinsGetsTheScoresLeaversLeaveTheOverlayAndAnEndedSessionIsOpenedAgain()
        {
            List<NetworkSession> sessions = new List<NetworkSession>();
            using (TestGame game = StartBought(sessions))
            {
                SignedInGamer.SignedInGamers.SignIn(PlayerIndex.One, "Explorer");
                game.Frames(2);
                Highscore mine = RunScore("HardCore", 7);
                NetworkGamer first = sessions[0].AddRemoteGamer("First");
                game.Frames(2);
                Assert.Contains(Decode(first), hs => SameScore(hs, mine));
                // A gamer who joins after the scores went out is sent them too.
                NetworkGamer second = sessions[0].AddRemoteGamer("Second");
                game.Frames(2);
                Assert.Contains(Decode(second), hs => SameScore(hs, mine));
                // A leaver drops out of the overlay's gamer list, and the others keep their order.
                sessions[0].RemoveRemoteGamer(first);
                game.Frames(2);
                Assert.Equal(new[] { "Explorer", "Second" }, Overlay<List<string>>("m_gamerList"));

                // What the overlay shows once the game has handled the end (a frame may run
                // several updates, and the next session opens on the next one).
                string host = null;
                int listed = -1;
                Network.Instance.SessionDisconnected += (sender, e) =>
                {
                    host = Overlay<string>("m_currentSessionHost");
                    listed = Overlay<List<string>>("m_gamerList").Count;
                };
                // Ending the session fires SessionDisconnected, whose handler captures what the
                // overlay shows.
                sessions[0].End();
                game.Frames(2);
                // At that moment the overlay shows no host and an empty list.
                Assert.Equal("", host);
                Assert.Equal(0, listed);
                Assert.True(sessions[0].IsDisposed);
                // After the first session is ended and disposed, a second one opens, hosted again
                // by the signed-in gamer.
                Assert.Equal(2, sessions.Count);
                Assert.Equal("Explorer", Overlay<string>("m_currentSessionHost"));
                NetworkGamer later = sessions[1].AddRemoteGamer("Later");
                game.Frames(2);
                // A gamer who joins the new session is sent the same score.
                Assert.Contains(Decode(later), hs => SameScore(hs, mine));
            }
        }

        [Fact]
        public void OtherAndDamagedPacketsAreDroppedAndAScoreReceivedTwiceIsFiledOnce()
        {
            List<NetworkSession> sessions = new List<NetworkSession>();
            using (TestGame game = StartBought(sessions))
            {
                SignedInGamer.SignedInGamers.SignIn(PlayerIndex.One, "Explorer");
                game.Frames(2);
                NetworkGamer remote = sessions[0].AddRemoteGamer("Stranger");
                game.Frames(2);
                int announced = 0;
                // Counts every announcement of a newly found online score.
                Storage.Instance.NewOnlineHighscoreFound += (sender, e) => announced++;

                Highscore other = new Highscore(new DateTime(2012, 1, 1), "Other", "Easy", 0, 0, 5, "");
                Highscore theirs = new Highscore(new DateTime(2012, 5, 6), "Stranger", "Easy", -2, -70, 4, "");
                byte[] good = Packet(Network.HighscorePacket, theirs);
                // A packet with the unknown type byte 99.
                remote.Send(Packet(99, other));
                // The good packet with its last two bytes cut off.
                remote.Send(good.Take(good.Length - 2).ToArray());
                // Three frames for the bad packets, before the good one is sent twice.
                game.Frames(3);
                remote.Send(good);
                remote.Send(good);
                game.Frames(3);

                Assert.Empty(Storage.Instance.QueryOnlineHighscores("Other", null, null, null, null, int.MaxValue));
                Highscore[] easy = Storage.Instance.QueryOnlineHighscores(null, "Easy", null, null, null, int.MaxValue);
                // Thirteen online Easy scores: Stranger's counted once, plus twelve that the test
                // expects on a fresh machine.
                Assert.Equal(13, easy.Length);
                Assert.True(SameScore(theirs, easy.Single(hs => hs.Gamertag == "Stranger")));
                // The duplicate is neither filed again nor announced again.
                Assert.Equal(1, announced);
                // None of the dropped packets pushes a screen over the main menu.
                Assert.Same(game.Find<MainMenuScreen>(), game.Top);
            }
        }
    }
}
