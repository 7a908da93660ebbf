using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;

namespace Highscores2
{
    // Marshal interface (used to either read or write values from the
    // same data)
    public interface Marshal
    {
        /// <summary>
        /// Each overload takes a ref so one routine can both fill and read a field. The
        /// implementations shown ignore name.
        /// </summary>
        void Marshal(string name, ref DateTime date);
        void Marshal(string name, ref string txt);
        void Marshal(string name, ref int val);
    }

    public delegate void HighscoreEventHandler(object sender, HighscoreEventArgs e);

    // Serializable highscore data
    public class Highscore
    {
        // Fields which we store in the REST packet
        public DateTime Date;
        public string Gamertag;
        public string Gametype;
        public int Score;
        public int Duration;
        public int Completion;
        public string Note;

        // Default constructor
        public Highscore()
        {
        }

        // A constructor for given gamer and score
        public Highscore(PlayerIndex ix, int score) :
            this(SignedInGamer.SignedInGamers[ix] == null ? "Guest" :
                SignedInGamer.SignedInGamers[ix].Gamertag,
                score)
        {
        }

        // A constructor for given gamertag and score
        public Highscore(string gamertag, int score) :
            this(DateTime.Now, gamertag, "", score, 0, 0, "")
        {
        }

        // Constructor
        public Highscore(DateTime date, string gamertag, string gametype,
            int score, int duration, int completion, string note)
        {
            Date = date;
            Gamertag = gamertag;
            Gametype = gametype;
            Score = score;
            Duration = duration;
            Completion = completion;
            Note = note;
        }

        // Marshal one REST packet to given reader or writer
        public virtual void MarshalThrough(Marshal m)
        {
            // This order is the binary layout. Reading and writing share it, so reordering or
            // inserting fields breaks previously written data.
            m.Marshal("Date", ref Date);
            m.Marshal("Gamertag", ref Gamertag);
            m.Marshal("Gametype", ref Gametype);
            m.Marshal("Score", ref Score);
            m.Marshal("Duration", ref Duration);
            m.Marshal("Completion", ref Completion);
            m.Marshal("Note", ref Note);
        }
    }

    // Marshal implementation for writing
    public class WriteMarshal : Marshal
    {
        BinaryWriter writer;

        public WriteMarshal(BinaryWriter bw)
        {
            writer = bw;
        }

        public void Marshal(string name, ref DateTime date)
        {
            // Only the 8-byte tick count is stored; a DateTime read back has Kind Unspecified.
            writer.Write(date.Ticks);
        }

        public void Marshal(string name, ref string txt)
        {
            // The string is written length-prefixed in UTF-8; a null string throws
            // ArgumentNullException.
            writer.Write(txt);
        }

        public void Marshal(string name, ref int val)
        {
            // Written as 4 bytes, little-endian.
            writer.Write(val);
        }
    }

    // Marshal implementation for reading
    public class ReadMarshal : Marshal
    {
        BinaryReader reader;

        public ReadMarshal(BinaryReader br)
        {
            reader = br;
        }

        public void Marshal(string name, ref DateTime date)
        {
            // Reading past the end of the stream throws EndOfStreamException.
            date = new DateTime(reader.ReadInt64());
        }

        public void Marshal(string name, ref string txt)
        {
            txt = reader.ReadString();
        }

        public void Marshal(string name, ref int val)
        {
            val = reader.ReadInt32();
        }
    }

    // A highscore event args
    public class HighscoreEventArgs : EventArgs
    {
        public Highscore Score;         // The score which was applied
        public bool FromNetwork;        // True if score has been applied from network
        public int RankInGamertag;      // Rank of inserted score in list with the same gamertag 
        public int RankInGametype;      // Rank of inserted score in list with the same gametype 
        public int RankInGamertagAndGametype;   // Rank of inserted score in list with the same gamertag and gametype 
    }
}
