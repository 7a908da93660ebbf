/*
 * Holds the game-wide rewards and flopwards managers behind static properties. Both stay null
 * until Initialize runs, and each call creates and initializes new managers, replacing any earlier
 * ones.
 */
using Base;
using Microsoft.Xna.Framework.Content;

namespace TempleDeath
{
    public static class TempleDeathSingleton
    {
        static TempleDeathRewardsManager ms_templeDeathRewardsManager;

        static TempleDeathFlopwardsManager ms_templeDeathFlopwardsManager;

        /// <summary>
        /// Both managers get the same ScreenManager and ContentManager, and the rewards manager is
        /// set up first.
        /// </summary>
        static public void Initialize(ScreenManager a_screenManager , ContentManager a_content )
        {
            ms_templeDeathRewardsManager = new TempleDeathRewardsManager();
            ms_templeDeathRewardsManager.Initialize( a_screenManager, a_content );
            
            ms_templeDeathFlopwardsManager = new TempleDeathFlopwardsManager();
            ms_templeDeathFlopwardsManager.Initialize( a_screenManager, a_content );
        }

        
        static public TempleDeathRewardsManager RewardsManager
        {
            get
            {
                return ms_templeDeathRewardsManager;
            }
        }


        static public TempleDeathFlopwardsManager FlopwardsManager
        {
            get
            {
                return ms_templeDeathFlopwardsManager;
            }
        }
    }
}
