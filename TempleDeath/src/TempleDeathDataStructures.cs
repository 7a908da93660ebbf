using BaseDataTypes;

namespace TempleDeath
{
    /// <summary>
    /// Series of all possible rewards we can win
    /// They are stored in a safe storage so one cannot alter the contents
    /// </summary>
    public class BBRewards
    {
        /// <summary>
        /// Each reward is one flag per difficulty and finish condition, matching the grid on the
        /// rewards page.
        /// </summary>
        public BoolClass PostCard = new BoolClass();
        public BoolClass Photo = new BoolClass();
        public BoolClass Poster = new BoolClass();

        public BoolClass WhiteBra = new BoolClass();
        public BoolClass BlackBra = new BoolClass();
        public BoolClass PinkBra = new BoolClass();

        public BoolClass MovieStar = new BoolClass();
        public BoolClass SuperStar = new BoolClass();
        public BoolClass EternalStar = new BoolClass();
    }

    /// <summary>
    /// Series of all possible victories que can win
    /// They are stored in a safe storage so one cannot alter the contents
    /// </summary>
    public class BBFlopwards
    {
        /// <summary>
        /// The hit counters are stored as integers so they can count progress toward each
        /// threshold.
        /// </summary>
        public IntClass Hit100 = new IntClass();
        public IntClass Hit500 = new IntClass();
        public IntClass Hit1000 = new IntClass();
        public IntClass Hit2000 = new IntClass();

        public IntClass Ghost10 = new IntClass();
        public BoolClass GhostPool = new BoolClass();
        public BoolClass SoClose = new BoolClass();
        public IntClass RageQuit10 = new IntClass();

    }

    public class BBOptions
    {
        public VolumeStates Volume;
    }

    /// <summary>
    /// Data structure
    /// </summary>
    public class TempleDeathData
    {
        /// <summary>
        /// Initialize only once at the start of the application
        /// </summary>
        public void InitOptionsParams()
        {
            // Volume is the only option, so this also acts as the full options reset.
            Options.Volume = VolumeStates.On;
        }

        /// <summary>
        /// Reset all global data of this application
        /// </summary>
        public void ResetGameAndGamerParams()
        {
            // Options are reset together with progress, not only at start-up.
            InitOptionsParams();

            Rewards.PostCard.MyBool = false;
            Rewards.Photo.MyBool = false;
            Rewards.Poster.MyBool = false;

            Rewards.WhiteBra.MyBool = false;
            Rewards.BlackBra.MyBool = false;
            Rewards.PinkBra.MyBool = false;

            Rewards.MovieStar.MyBool = false;
            Rewards.SuperStar.MyBool = false;
            Rewards.EternalStar.MyBool = false;

            // Every field of both structures must be listed here; a new field not added stays
            // unreset.
            Flopwards.Hit100.MyInt = 0;
            Flopwards.Hit500.MyInt = 0;
            Flopwards.Hit1000.MyInt = 0;
            Flopwards.Hit2000.MyInt = 0;

            Flopwards.Ghost10.MyInt = 0;
            Flopwards.GhostPool.MyBool = false;
            Flopwards.SoClose.MyBool = false;
            Flopwards.RageQuit10.MyInt=0;

        }

        public BBRewards Rewards = new BBRewards();
        public BBFlopwards Flopwards = new BBFlopwards();
        public BBOptions Options = new BBOptions();

    }
}
