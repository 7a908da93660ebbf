/*
 * Declares menu and flopward enums; EFlopwardsStatus.Count sizes the flopward rewards array.
 */
namespace TempleDeath
{
    public enum EDifficultyMenuScreen
    {
        Game,
        LocalScores,
        OnlineScores
    }

    public enum EFlopwardsStatus
    {
        Hit100,
        Hit500,
        Hit1000,
        Hit2000,
        Ghost10,
        GhostPool,
        SoClose,
        RageQuit10,
        Count,
    };
}
