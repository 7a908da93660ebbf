/*
 * Defines the game's nine rewards and picks which one a finished run earns. Initialize fills an
 * array indexed by ERewardStatus with one boolean reward item per slot. All items share the
 * message position and font scale, and each is given its saved flag from GamerProgression. Only
 * then does it call the base initialization. Win maps difficulty and hit count to one reward index
 * and saves progression when base processing reports a change.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace TempleDeath
{
	public class TempleDeathRewardsManager : BaseRewardsManager
	{
		public override void Initialize(ScreenManager a_screenManager, ContentManager a_content)
		{
			// The array is sized by the enum, so each new reward needs an ERewardStatus value
			// before Count and a RegisterReward call here.
			m_rewardsArray = new BaseRewardItem[(int)(ERewardStatus.Count)];

			// Background texture drawn behind unlock messages, loaded from the content manager
			// passed in.
			m_msgBackground = a_content.Load<Texture2D>("textures/frontend/rewardMsgBackground");

			m_fontScale = 0.5f;
			
			// Every message uses this shared position; the second Point in each call differs per
			// reward.
			var position = new Point(166, 90);
			
			// The per-reward points form three rows: post card, photo and poster at y 151 to 99;
			// the bras at y 319 to 287; the star rewards at y 486 to 463. Each row's x runs from
			// about 480 to 860.
			RegisterReward((int)(ERewardStatus.PostCard),
			               new RewardItemBool("Congratulations! You unlocked the - SIGNED POST CARD - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_postcard", "PostCard",
			                            "DETAILS", new Point(480, 151),
			                            GamerProgression.ms_gamerProgression.Rewards.PostCard));

			RegisterReward((int)(ERewardStatus.Photo),
			               new RewardItemBool("Congratulations! You unlocked the - SIGNED PHOTO - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_photo", "Photo",
			                            "DETAILS", new Point(660, 127),
			                            GamerProgression.ms_gamerProgression.Rewards.Photo));

			RegisterReward((int)(ERewardStatus.Poster),
			               new RewardItemBool("Congratulations! You unlocked the - SIGNED POSTER - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_poster", "Poster",
			                            "DETAILS", new Point(828, 99),
			                            GamerProgression.ms_gamerProgression.Rewards.Poster));

			RegisterReward((int)(ERewardStatus.WhiteBra),
			               new RewardItemBool("Congratulations! You unlocked the - WHITE BRA - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_whiteBra", "WhiteBra",
			                            "DETAILS", new Point(504, 319),
			                            GamerProgression.ms_gamerProgression.Rewards.WhiteBra));

			RegisterReward((int)(ERewardStatus.BlackBra),
			               new RewardItemBool("Congratulations! You unlocked the - BLACK BRA - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_blackBra", "BlackBra",
			                            "DETAILS", new Point(660, 303),
			                            GamerProgression.ms_gamerProgression.Rewards.BlackBra));

			RegisterReward((int)(ERewardStatus.PinkBra),
			               new RewardItemBool("Congratulations! You unlocked the - PINK AND GOLD BRA - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_pinkBra", "PinkBra",
			                            "DETAILS", new Point(860, 287),
			                            GamerProgression.ms_gamerProgression.Rewards.PinkBra));

			RegisterReward((int)(ERewardStatus.MovieStar),
			               new RewardItemBool("Congratulations! You unlocked the - MOVIE STAR - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_hearts", "MovieStar",
			                            "DETAILS", new Point(489, 486),
			                            GamerProgression.ms_gamerProgression.Rewards.MovieStar));

			RegisterReward((int)(ERewardStatus.SuperStar),
			               new RewardItemBool("Congratulations! You unlocked the - SUPER STAR - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_cash", "SuperStar",
			                            "DETAILS", new Point(656, 491),
			                            GamerProgression.ms_gamerProgression.Rewards.SuperStar));

			RegisterReward((int)(ERewardStatus.EternalStar),
			               new RewardItemBool("Congratulations! You unlocked the - ETERNAL STAR - reward !!!", Color.White, position,
			                            "textures/backgrounds/rewards/R_heartsCash", "EternalStar",
			                            "DETAILS", new Point(820, 463),
			                            GamerProgression.ms_gamerProgression.Rewards.EternalStar));

			// Base initialization runs only after every slot has been registered.
			base.Initialize(a_screenManager,a_content);
		}

		/// <summary>
		/// Progression is written only when ProcessReward returns true; a false result causes no
		/// save.
		/// </summary>
		protected void ProcessRewardAndSaveIfNeeded(int a_rewardIndex)
		{
			if (ProcessReward(a_rewardIndex))
			{
				GamerProgression.Save();
			}
		}

		/// <summary>
		/// Each difficulty has three tiers: 30 or more hits, 1 to 29 hits, and exactly 0 hits,
		/// which gets the star reward. Example: Medium with 12 hits gives BlackBra. A negative
		/// count falls into the last branch, and difficulties other than the three listed earn
		/// nothing.
		/// </summary>
		public void Win(EGamerLevel a_gamerLevel, int a_nbHits)
		{
			switch (a_gamerLevel)
			{
				case EGamerLevel.Easy:
					if (a_nbHits >= 30)
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.PostCard);
					}
					else if (a_nbHits > 0)
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.WhiteBra);
					}
					else
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.MovieStar);
					}
					break;
				case EGamerLevel.Medium:
					if (a_nbHits >= 30)
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.Photo);
					}
					else if (a_nbHits > 0)
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.BlackBra);
					}
					else
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.SuperStar);
					}
					break;
				case EGamerLevel.HardCore:
					if (a_nbHits >= 30)
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.Poster);
					}
					else if (a_nbHits > 0)
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.PinkBra);
					}
					else
					{
						ProcessRewardAndSaveIfNeeded((int)ERewardStatus.EternalStar);
					}
					break;
			}
		}
	}
}
