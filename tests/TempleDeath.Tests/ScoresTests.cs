/*
 * Checks the local highscore tables that Storage.Instance keeps while a TestGame runs. A score
 * added and saved by one game must be found again by the next game. Local rows are ranked by
 * completion, then score, then duration, and each difficulty keeps its own capped table. A damaged
 * score file must give empty local tables without a crash. The helpers find the score file's name
 * by reflection and read or write its raw bytes in the application's isolated store. The online
 * tables must still show their seeded 12, 11 and 11 rows after every one of these cases.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using Highscores2;
using Microsoft.Xna.Framework;
using TempleDeath;
using Xunit;

namespace TempleDeath.Tests
{
    public class ScoresTests
    {
        /// <summary>
        /// These are the difficulty names, passed to the storage as gametype strings.
        /// AssertSeededOnlineTable expects its row counts in this same order.
        /// </summary>
        private static readonly string[] ms_levels = { "Easy", "Medium", "HardCore" };

        /// <summary>
        /// Reads the private constant mc_fileName from Storage. GetRawConstantValue works only on a
        /// const field, and a renamed field makes GetField return null, so this getter then throws.
        /// </summary>
        private static string FileName
        {
            get { return (string)typeof(Storage).GetField("mc_fileName", BindingFlags.Static | BindingFlags.NonPublic).GetRawConstantValue(); }
        }

        /// <summary>
        /// Passes null for every other filter and int.MaxValue as the count, so no row is cut off
        /// by the limit.
        /// </summary>
        private static Highscore[] Local(string a_level)
        {
            return Storage.Instance.QueryLocalHighscores(null, a_level, null, null, null, int.MaxValue);
        }

        private static Highscore[] Online(string a_level)
        {
            return Storage.Instance.QueryOnlineHighscores(null, a_level, null, null, null, int.MaxValue);
        }

        /// <summary>
        /// The parameters come in the order completion, score, duration, but the Highscore
        /// constructor takes score, duration, completion. Take care when calling either one. Each
        /// score is dated from Timing.NowTicks and has an empty note.
        /// </summary>
        private static Highscore Score(string a_level, int a_completion, int a_score, int a_duration)
        {
            return new Highscore(new DateTime(Timing.NowTicks), "Guest", a_level, a_score, a_duration, a_completion, "");
        }

        /// <summary>
        /// Each row must rank at or below the row before it. That means lower completion, or equal
        /// completion and lower score, or both equal and a duration no greater. Rows that are fully
        /// equal pass. Durations here are negative, so -100 ranks above -300.
        /// </summary>
        private static void AssertBestFirst(Highscore[] a_table)
        {
            for (int i = 1; i < a_table.Length; i++)
            {
                Highscore a = a_table[i - 1], b = a_table[i];
                Assert.True(a.Completion > b.Completion || (a.Completion == b.Completion &&
                    (a.Score > b.Score || (a.Score == b.Score && a.Duration >= b.Duration))), "row " + i + " ranks above the row before it");
            }
        }

        private static void AssertSeededOnlineTable()
        {
            // The seeded rows per table are Easy 12, Medium 11 and HardCore 11.
            Assert.Equal(new[] { 12, 11, 11 }, ms_levels.Select(level => Online(level).Length));
            foreach (string level in ms_levels)
                AssertBestFirst(Online(level));
        }

        /// <summary>
        /// IsolatedStorageFile.CreateFile replaces any file already there, so each damaged case
        /// starts from exactly the given bytes.
        /// </summary>
        private static void WriteFile(byte[] a_bytes)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.CreateFile(FileName))
                stream.Write(a_bytes, 0, a_bytes.Length);
        }

        /// <summary>
        /// Copies the whole file into memory. It throws if no score file has been saved yet.
        /// </summary>
        private static byte[] ReadFile()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.OpenFile(FileName, FileMode.Open, FileAccess.Read))
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        [Fact]
        public void AGuestsScoreDatedNowEntersTheLocalTableAndComesBackAfterARestart()
        {
            Fresh.Machine();
            // A clock left a year behind: the game's own start must set it again.
            Timing.JumpTime(-TimeSpan.TicksPerDay * 365);
            // This is declared outside the first game so the restarted game can compare against
            // it.
            Highscore kept;
            using (TestGame game = new TestGame().Start())
            {
                Assert.IsType<TempleDeathStorage>(Storage.Instance);
                string name = "";
                ENetworkStatus status = ENetworkStatus.FromNetwork;
                // The ref arguments start from values unlike the expected ones, so the asserts
                // show that the call set them.
                Storage.GetGamerAndNetworkInfo(PlayerIndex.One, ref name, ref status);
                Assert.Equal("Guest", name);
                Assert.Equal(ENetworkStatus.Local, status);

                // As GameplayScreen.AddHighscore does at the end of a run, then saves.
                kept = new Highscore(new DateTime(Timing.NowTicks), name, "Medium", -4, -95, 2, "");
                Storage.Instance.AddHighscore(kept, status);
                Storage.Instance.StartSaving();
                // The clock was set a year back, so a date within five seconds of the wall clock
                // proves the game's start put it right before the score was made.
                Assert.InRange(kept.Date, DateTime.Now.AddSeconds(-5), DateTime.Now.AddSeconds(5));
            }

            Fresh.Program();
            using (TestGame game = new TestGame().Start())
            {
                // Exactly one Medium row must come back, with every field equal, and Easy must
                // stay empty.
                Highscore back = Assert.Single(Local("Medium"));
                Assert.Equal(new object[] { kept.Date, "Guest", "Medium", -4, -95, 2, "" },
                    new object[] { back.Date, back.Gamertag, back.Gametype, back.Score, back.Duration, back.Completion, back.Note });
                Assert.Empty(Local("Easy"));
                AssertSeededOnlineTable();
            }
        }

        [Fact]
        public void TablesRankCompletionThenScoreThenDurationAndKeepTheBestOfEachDifficulty()
        {
            Fresh.Machine();
            using (TestGame game = new TestGame().Start())
            {
                Assert.Empty(Local("Easy"));
                AssertSeededOnlineTable();

                // slow and fast tie on completion 3 and score -2, so duration decides and fast
                // ranks first. fewDeaths beats manyDeaths on score (-1 against -9) at completion
                // 2. furthest ranks first with completion 5, even though its score and duration
                // are the worst.
                Highscore slow = Score("Easy", 3, -2, -300);
                Highscore fast = Score("Easy", 3, -2, -100);
                Highscore fewDeaths = Score("Easy", 2, -1, -900);
                Highscore manyDeaths = Score("Easy", 2, -9, -50);
                Highscore furthest = Score("Easy", 5, -60, -999);
                Highscore medium = Score("Medium", 1, -99, -999);
                // The scores are added out of order, so the asserted order can only come from the
                // ranking.
                foreach (Highscore hs in new[] { slow, medium, manyDeaths, fast, furthest, fewDeaths })
                    Storage.Instance.AddHighscore(hs, ENetworkStatus.Local);
                Assert.Equal(new[] { furthest, fast, slow, fewDeaths, manyDeaths }, Local("Easy"));
                Assert.Equal(new[] { medium }, Local("Medium"));
                // A count of 2 returns only the top two rows.
                Assert.Equal(new[] { furthest, fast }, Storage.Instance.QueryLocalHighscores(null, "Easy", null, null, null, 2));

                // Seven more runs fill Easy to ten; the worst ones go, Medium keeps its own.
                for (int i = 0; i < 7; i++)
                    Storage.Instance.AddHighscore(Score("Easy", 4, -10 - i, -200), ENetworkStatus.Local);
                Highscore[] easy = Local("Easy");
                Assert.Equal(Storage.MaxHighscoresPerGametypeLocal, easy.Length);
                AssertBestFirst(easy);
                Assert.DoesNotContain(manyDeaths, easy);
                Assert.DoesNotContain(fewDeaths, easy);
                Assert.Equal(slow, easy.Last());
                Assert.Equal(new[] { medium }, Local("Medium"));

                // A score worse than the tenth is not kept and changes nothing.
                bool changed = false;
                // The handler is added only after the earlier adds, so it sees this one add alone.
                Storage.Instance.HighscoresChanged += (sender, e) => changed = true;
                // Completion 1 ranks below slow's completion 3, the worst row kept, so this row is
                // refused.
                Storage.Instance.AddHighscore(Score("Easy", 1, 0, 0), ENetworkStatus.Local);
                Assert.Equal(easy, Local("Easy"));
                Assert.False(changed);
            }
        }

        [Fact]
        public void AMissingOrDamagedScoreFileGivesEmptyLocalTablesAndNoCrash()
        {
            Fresh.Machine();
            byte[] saved;
            using (TestGame game = new TestGame().Start())
            {
                Assert.Empty(Local("Easy"));
                AssertSeededOnlineTable();
                // One saved Easy row gives a valid file whose bytes can be cut short below.
                Storage.Instance.AddHighscore(Score("Easy", 2, -1, -60), ENetworkStatus.Local);
                Storage.Instance.StartSaving();
                saved = ReadFile();
            }

            // The cases are an empty file, two short arbitrary byte runs, and the valid saved file
            // with its last three bytes removed.
            byte[][] damaged =
            {
                new byte[0],
                new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 1, 2, 3 },
                new byte[] { 0x40, 0x42, 0x0F, 0x00, 0xDE, 0xAD },
                saved.Take(saved.Length - 3).ToArray(),
            };
            foreach (byte[] bytes in damaged)
            {
                Fresh.Program();
                // Each case writes over the score file before a new game starts and loads it.
                WriteFile(bytes);
                using (TestGame game = new TestGame().Start())
                {
                    // No damaged case may leave a local row in any difficulty.
                    Assert.All(ms_levels, level => Assert.Empty(Local(level)));
                    AssertSeededOnlineTable();
                }
            }
        }
    }
}
