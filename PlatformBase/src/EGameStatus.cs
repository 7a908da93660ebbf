/*
 * The states a game can end up in, starting from running.
 */
namespace PlatformBase
{
    public enum EGameStatus
    {
        Running = 0,
        Over,
        Success,
        DemoOver
    }
}
