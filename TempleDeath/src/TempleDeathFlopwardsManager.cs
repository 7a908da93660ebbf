/*
 * Registers eight death-related flopwards in a base-class reward array indexed by
 * EFlopwardsStatus, then checks them as gameplay events happen. Initialize must run before any
 * event method, because it creates the array and fills every slot. Gameplay calls HeroHit,
 * HeroGhosted and PauseQuitGameplay. These pass the matching indices to
 * ProcessRewardAndSaveIfNeeded, which asks the base ProcessReward about each one. Progression is
 * saved to storage each time ProcessReward returns true.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

using Base;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TempleDeath
{
    public class TempleDeathFlopwardsManager : BaseRewardsManager
    {
        public override void Initialize(ScreenManager a_screenManager, ContentManager a_content)
        {
            // Count is 8, so each flopward value from 0 to 7 has a slot. Adding an enum value
            // before Count grows the array automatically, but it still needs its own
            // RegisterReward call.
            m_rewardsArray = new BaseRewardItem[(int)EFlopwardsStatus.Count];

            m_msgBackground = a_content.Load<Texture2D>("textures/frontend/flopwardMsgBackground");

            m_fontScale = 0.5f;
            // Every reward below gets the same Point as its fourth argument, so all unlock
            // messages share that offset.
            Point introOffsetPos = new Point(166,90);

            // RewardItemInt entries take a progression counter and a threshold as their last two
            // arguments, here 100. The RewardItemBool entries for GhostPool and SoClose take only
            // a progression value.
            RegisterReward((int)EFlopwardsStatus.Hit100, new RewardItemInt("Oops! You unlocked the - DEATH FRIEND - flopward!!", Color.White, introOffsetPos, "textures/backgrounds/rewards/F_100deaths", "TITLE:Hit100", "DETAILS", new Point(210, 142), GamerProgression.ms_gamerProgression.Flopwards.Hit100, 100));
            RegisterReward((int)EFlopwardsStatus.Hit500, new RewardItemInt("Oops! You unlocked the - DEATH LOVER - flopward!!", Color.White, introOffsetPos, "textures/backgrounds/rewards/F_500deaths", "TITLE:Hit500", "DETAILS", new Point(448, 162), GamerProgression.ms_gamerProgression.Flopwards.Hit500, 500));
            RegisterReward((int)EFlopwardsStatus.Hit1000, new RewardItemInt("Oops! You unlocked the - DEATH ADDICT - flopward!!", Color.White, introOffsetPos, "textures/backgrounds/rewards/F_1000deaths", "TITLE:Hit1000", "DETAILS", new Point(696, 138), GamerProgression.ms_gamerProgression.Flopwards.Hit1000, 1000));
            RegisterReward((int)EFlopwardsStatus.Hit2000, new RewardItemInt("Oops! You unlocked the - DEATH KING! - flopward!!", Color.White, introOffsetPos, "textures/backgrounds/rewards/F_2000deaths", "TITLE:Hit2000", "DETAILS", new Point(927, 106), GamerProgression.ms_gamerProgression.Flopwards.Hit2000, 2000));
            RegisterReward((int)EFlopwardsStatus.Ghost10, new RewardItemInt("Oops! You unlocked the - GHOST GUEST - flopward!!", Color.White, introOffsetPos, "textures/backgrounds/rewards/F_2000deaths", "TITLE:Ghost10", "DETAILS", new Point(939, 381), GamerProgression.ms_gamerProgression.Flopwards.Ghost10, 10));
            RegisterReward((int)EFlopwardsStatus.GhostPool, new RewardItemBool("Oops! You unlocked the - CAN'T SWIM - flopward !!!", Color.White, introOffsetPos, "textures/backgrounds/rewards/F_cantSwim", "TITLE:GhostPool", "DETAILS", new Point(418, 389), GamerProgression.ms_gamerProgression.Flopwards.GhostPool));
            RegisterReward((int)EFlopwardsStatus.SoClose, new RewardItemBool("Oops! You unlocked the - ALMOST THERE! - flopward !!!", Color.White, introOffsetPos, "textures/backgrounds/rewards/F_almost", "TITLE:So CLOSE", "DETAILS", new Point(720, 389), GamerProgression.ms_gamerProgression.Flopwards.SoClose));
            RegisterReward((int)EFlopwardsStatus.RageQuit10, new RewardItemInt("Oops! You unlocked the - RAGE QUIT - flopward!!", Color.White, introOffsetPos, "textures/backgrounds/rewards/F_rageQuit", "TITLE:RageQuit10", "DETAILS", new Point(210, 377), GamerProgression.ms_gamerProgression.Flopwards.RageQuit10, 10));
            // The base initialization runs last, once every slot of the array has been registered.
            base.Initialize(a_screenManager, a_content);
        }

        /// <summary>
        /// Saves only when ProcessReward returns true, so checks that return false cause no write
        /// to storage.
        /// </summary>
        protected void ProcessRewardAndSaveIfNeeded(int a_rewardIndex)
        {
            if (ProcessReward(a_rewardIndex))
            {
                GamerProgression.Save();
            }
        }
        /// <summary>
        /// Checks all four death thresholds on every hit. Each is processed on its own, so a single
        /// hit can trigger more than one save.
        /// </summary>
        public void HeroHit()
        {
            ProcessRewardAndSaveIfNeeded((int)EFlopwardsStatus.Hit100);
            ProcessRewardAndSaveIfNeeded((int)EFlopwardsStatus.Hit500);
            ProcessRewardAndSaveIfNeeded((int)EFlopwardsStatus.Hit1000);
            ProcessRewardAndSaveIfNeeded((int)EFlopwardsStatus.Hit2000);
        }

        /// <summary>
        /// Ghost10 is processed on every ghosting. A pool checkpoint takes precedence: GhostPool is
        /// processed and the method returns, so SoClose is not checked even if that pool checkpoint
        /// is also the last one.
        /// </summary>
        public void HeroGhosted(Level a_level)
        {
            ProcessRewardAndSaveIfNeeded((int)EFlopwardsStatus.Ghost10);

            if (a_level.CurrentCheckpointIsAPoolOne())
            {
                ProcessRewardAndSaveIfNeeded((int)EFlopwardsStatus.GhostPool);
                return;
            }
            if (a_level.CurrentCheckpointIsTheLastOne())
            {
                ProcessRewardAndSaveIfNeeded((int)EFlopwardsStatus.SoClose);
            }
        }

        /// <summary>
        /// Each quit from the pause menu processes only RageQuit10, whose threshold is 10.
        /// </summary>
        public void PauseQuitGameplay()
        {
            ProcessRewardAndSaveIfNeeded((int)EFlopwardsStatus.RageQuit10);
        }
    }
}
