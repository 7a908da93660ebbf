using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Base;

namespace Highscores2
{
    /// <summary>
    /// Builds the game's own Storage for AttachInternal.
    /// </summary>
    public delegate Storage StorageCreator();

    /// <summary>
    /// The score tables: one local and one online table, each kept per gametype, best first and
    /// trimmed. Both are written to one file of the isolated store.
    /// </summary>
    public class Storage : GameComponent
    {
        public const int MaxHighscoresPerGametypeLocal = 10;
        public const int MaxHighscoresPerGametypeOnline = 20;

        private const string mc_fileName = "Highscores.dat";

        public static Storage Instance;

        protected List<string> gametypes = new List<string>();
        protected List<Highscore> localHighscores = new List<Highscore>();
        protected List<Highscore> onlineHighscores = new List<Highscore>();

        protected bool autosave;

        public event EventHandler HighscoresChanged;
        public event EventHandler UserRefusedStorage;
        public event HighscoreEventHandler NewOnlineHighscoreFound;

        protected Storage()
            : base(null)
        {
        }

        public static Storage Attach(Game game, bool autosave)
        {
            return AttachInternal(game, autosave, delegate() { return new Storage(); });
        }

        /// <summary>
        /// Creates the storage, adds it to the game and makes it the Instance. The score dates
        /// come from Timing, which starts here.
        /// </summary>
        protected static Storage AttachInternal(Game game, bool autosave, StorageCreator creator)
        {
            Timing.Init();

            Storage storage = creator();
            storage.autosave = autosave;
            game.Components.Add(storage);
            Instance = storage;

            storage.LoadDefaultOnlineScores();
            return storage;
        }

        /// <summary>
        /// Fills the online table before anything was received; empty here.
        /// </summary>
        protected virtual void LoadDefaultOnlineScores()
        {
        }

        public void AddGameType(string a_gametype)
        {
            lock (gametypes)
            {
                if (!gametypes.Contains(a_gametype))
                    gametypes.Add(a_gametype);
            }
        }

        /// <summary>
        /// A score from the network goes into the online table and is announced; a local one into
        /// the local table, and also into the online table when online sessions are allowed.
        /// </summary>
        public void AddHighscore(Highscore a_hs, ENetworkStatus a_status)
        {
            bool kept;
            if (a_status == ENetworkStatus.FromNetwork)
            {
                kept = Insert(onlineHighscores, a_hs, MaxHighscoresPerGametypeOnline);
                if (kept && NewOnlineHighscoreFound != null)
                {
                    HighscoreEventArgs args = new HighscoreEventArgs();
                    args.Score = a_hs;
                    args.FromNetwork = true;
                    NewOnlineHighscoreFound(this, args);
                }
            }
            else
            {
                kept = Insert(localHighscores, a_hs, MaxHighscoresPerGametypeLocal);
                if (a_status == ENetworkStatus.LocalAllowedToOnlineSessions)
                {
                    Insert(onlineHighscores, a_hs, MaxHighscoresPerGametypeOnline);
                    Network.Instance.ShareSomeHighscores();
                }
            }

            if (kept && HighscoresChanged != null)
                HighscoresChanged(this, EventArgs.Empty);

            if (autosave)
                StartSaving();
        }

        /// <summary>
        /// Adds a score unless the table holds the same one already, then trims its gametype.
        /// False when the score was not kept.
        /// </summary>
        private static bool Insert(List<Highscore> a_table, Highscore a_hs, int a_max)
        {
            lock (a_table)
            {
                foreach (Highscore hs in a_table)
                {
                    if (hs.Date == a_hs.Date && hs.Gamertag == a_hs.Gamertag && hs.Gametype == a_hs.Gametype &&
                        hs.Score == a_hs.Score && hs.Duration == a_hs.Duration && hs.Completion == a_hs.Completion)
                        return false;
                }
                a_table.Add(a_hs);
                a_table.Sort(Compare);

                int kept = 0;
                a_table.RemoveAll(delegate(Highscore hs) { return hs.Gametype == a_hs.Gametype && ++kept > a_max; });
                return a_table.Contains(a_hs);
            }
        }

        /// <summary>
        /// Best first: higher completion, then higher score, then higher duration.
        /// </summary>
        private static int Compare(Highscore a_first, Highscore a_second)
        {
            if (a_first.Completion != a_second.Completion)
                return a_second.Completion.CompareTo(a_first.Completion);
            if (a_first.Score != a_second.Score)
                return a_second.Score.CompareTo(a_first.Score);
            return a_second.Duration.CompareTo(a_first.Duration);
        }

        public Highscore[] QueryLocalHighscores(string a_gamertag, string a_gametype, DateTime? a_since, DateTime? a_until, string a_note, int a_max)
        {
            return Query(localHighscores, a_gamertag, a_gametype, a_since, a_until, a_note, a_max);
        }

        public Highscore[] QueryOnlineHighscores(string a_gamertag, string a_gametype, DateTime? a_since, DateTime? a_until, string a_note, int a_max)
        {
            return Query(onlineHighscores, a_gamertag, a_gametype, a_since, a_until, a_note, a_max);
        }

        /// <summary>
        /// The scores that match every filter given (null filters match all), best first, at most
        /// a_max of them.
        /// </summary>
        private static Highscore[] Query(List<Highscore> a_table, string a_gamertag, string a_gametype, DateTime? a_since, DateTime? a_until, string a_note, int a_max)
        {
            List<Highscore> result = new List<Highscore>();
            lock (a_table)
            {
                List<Highscore> sorted = new List<Highscore>(a_table);
                sorted.Sort(Compare);
                foreach (Highscore hs in sorted)
                {
                    if (result.Count >= a_max)
                        break;
                    if ((a_gamertag == null || hs.Gamertag == a_gamertag) &&
                        (a_gametype == null || hs.Gametype == a_gametype) &&
                        (a_since == null || hs.Date >= a_since.Value) &&
                        (a_until == null || hs.Date <= a_until.Value) &&
                        (a_note == null || hs.Note == a_note))
                    {
                        result.Add(hs);
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Name of the gamer on that controller ("Guest" when nobody is signed in), and whether
        /// the score may go online: only for a signed-in gamer while the network is attached.
        /// </summary>
        public static void GetGamerAndNetworkInfo(PlayerIndex a_player, ref string a_name, ref ENetworkStatus a_status)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers[a_player];
            if (gamer == null)
            {
                a_name = "Guest";
                a_status = ENetworkStatus.Local;
            }
            else
            {
                a_name = gamer.Gamertag;
                a_status = (Network.Instance != null) ? ENetworkStatus.LocalAllowedToOnlineSessions : ENetworkStatus.Local;
            }
        }

        /// <summary>
        /// Reads both tables back from the file. A missing or damaged file leaves the local tables
        /// empty and the online table as it was.
        /// </summary>
        public void StartLoading()
        {
            ExceptionHandler.TRY_CATCH(() =>
            {
                using (IsolatedStorageFile store = OpenStore())
                {
                    if (store == null || !store.FileExists(mc_fileName))
                        return;

                    List<Highscore> local;
                    List<Highscore> online;
                    using (BinaryReader reader = new BinaryReader(store.OpenFile(mc_fileName, FileMode.Open, FileAccess.Read)))
                    {
                        ReadMarshal marshal = new ReadMarshal(reader);
                        local = ReadTable(reader, marshal);
                        online = ReadTable(reader, marshal);
                    }

                    lock (localHighscores)
                    {
                        localHighscores.Clear();
                        localHighscores.AddRange(local);
                    }
                    lock (onlineHighscores)
                    {
                        onlineHighscores.Clear();
                        onlineHighscores.AddRange(online);
                    }
                    foreach (Highscore hs in local)
                        AddGameType(hs.Gametype);
                    foreach (Highscore hs in online)
                        AddGameType(hs.Gametype);
                }
                if (HighscoresChanged != null)
                    HighscoresChanged(this, EventArgs.Empty);
            }, (Exception a_x) => { }, "Storage.StartLoading");
        }

        private List<Highscore> ReadTable(BinaryReader a_reader, ReadMarshal a_marshal)
        {
            int count = a_reader.ReadInt32();
            if (count < 0)
                throw new InvalidDataException(mc_fileName);

            List<Highscore> table = new List<Highscore>();
            for (int i = 0; i < count; i++)
            {
                Highscore hs = new Highscore();
                hs.MarshalThrough(a_marshal);
                table.Add(hs);
            }
            return table;
        }

        /// <summary>
        /// Writes both tables into the file, replacing it.
        /// </summary>
        public void StartSaving()
        {
            ExceptionHandler.TRY_CATCH(() =>
            {
                using (IsolatedStorageFile store = OpenStore())
                {
                    if (store == null)
                        return;

                    using (BinaryWriter writer = new BinaryWriter(store.CreateFile(mc_fileName)))
                    {
                        WriteMarshal marshal = new WriteMarshal(writer);
                        WriteTable(writer, marshal, localHighscores);
                        WriteTable(writer, marshal, onlineHighscores);
                    }
                }
            }, (Exception a_x) => { }, "Storage.StartSaving");
        }

        private void WriteTable(BinaryWriter a_writer, WriteMarshal a_marshal, List<Highscore> a_table)
        {
            lock (a_table)
            {
                a_writer.Write(a_table.Count);
                foreach (Highscore hs in a_table)
                {
                    // The writer refuses null strings.
                    hs.Gamertag = hs.Gamertag ?? "";
                    hs.Gametype = hs.Gametype ?? "";
                    hs.Note = hs.Note ?? "";
                    hs.MarshalThrough(a_marshal);
                }
            }
        }

        /// <summary>
        /// The user's isolated store, or null (and UserRefusedStorage) when it cannot be opened.
        /// </summary>
        private IsolatedStorageFile OpenStore()
        {
            try
            {
                return IsolatedStorageFile.GetUserStoreForApplication();
            }
            catch (IsolatedStorageException)
            {
                if (UserRefusedStorage != null)
                    UserRefusedStorage(this, EventArgs.Empty);
                return null;
            }
        }
    }
}
