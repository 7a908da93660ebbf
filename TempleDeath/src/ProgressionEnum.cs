/*
 * Declares progression enums for completion stages, gamer levels and rewards; ERewardStatus ends
 * with Count.
 */
namespace TempleDeath
{
    public enum ECompletion
    { 
        Tomb,
        Demo,
        SnakeRoom,
        LowTemple,
        Tower,
        Mines,
        PoolWheel,
        PoolDoor,
        Platforms,
        Boulder,
        Circus,
        Actress,
        TheEnd
    }

    public enum EGamerLevel
    {
        Easy,
        Medium,
        HardCore,
        /// <summary>
        /// INVALID is -1, which lies outside the 0 to 2 range of the three valid levels.
        /// </summary>
        INVALID = -1
    }

    public enum ERewardStatus
    { 
        PostCard,
        Photo,
        Poster,
        WhiteBra,
        BlackBra,
        PinkBra,
        MovieStar,
        SuperStar,
        EternalStar,
        /// <summary>
        /// Count is 9, the number of reward entries declared before it.
        /// </summary>
        Count
    }
}
