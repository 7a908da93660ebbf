using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;
using Base;

namespace TempleDeath
{
	/// <summary>
	/// Builds the reward table, with each reward tied to a flag in GamerProgression, and picks a
	/// reward from difficulty and number of hits.
	/// </summary>
	public class TempleDeathRewardsManager : BaseRewardsManager
	{
		public override void Initialize(ScreenManager a_screenManager, ContentManager a_content)
		{
			// The array is sized by the enum, so each new reward needs a NUMBER_OF_REWARDS entry
			// before it and a RegisterReward call here.
			ms_rewardsArray = new BaseRewardItem[(int)(EGameRewards.NUMBER_OF_REWARDS)];

			m_msgBackground = a_content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/frontend/rewardMsgBackground");

			m_fontScale = 0.5f;
			
			var position = new Microsoft.Xna.Framework.Point(166, 90);
			
			RegisterReward((int)(EGameRewards.POSTCARD),
			               new RewardItemBool("Congratulations! You unlocked the - SIGNED POST CARD - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_postcard", "PostCard",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(480, 151),
			                            GamerProgression.ms_gamerProgression.Rewards.PostCard));

			RegisterReward((int)(EGameRewards.PHOTO),
			               new RewardItemBool("Congratulations! You unlocked the - SIGNED PHOTO - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_photo", "PostCard",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(660, 127),
			                            GamerProgression.ms_gamerProgression.Rewards.Photo));

			RegisterReward((int)(EGameRewards.POSTER),
			               new RewardItemBool("Congratulations! You unlocked the - SIGNED POSTER - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_poster", "Poster",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(828, 99),
			                            GamerProgression.ms_gamerProgression.Rewards.Poster));

			RegisterReward((int)(EGameRewards.WHITE_BRA),
			               new RewardItemBool("Congratulations! You unlocked the - WHITE BRA - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_whiteBra", "WhiteBra",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(504, 319),
			                            GamerProgression.ms_gamerProgression.Rewards.WhiteBra));

			RegisterReward((int)(EGameRewards.BLACK_BRA),
			               new RewardItemBool("Congratulations! You unlocked the - BLACK BRA - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_blackBra", "BlackBra",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(660, 303),
			                            GamerProgression.ms_gamerProgression.Rewards.BlackBra));

			RegisterReward((int)(EGameRewards.WHITE_PINK_BRA),
			               new RewardItemBool("Congratulations! You unlocked the - PINK AND GOLD BRA - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_pinkBra", "PinkBra",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(860, 287),
			                            GamerProgression.ms_gamerProgression.Rewards.PinkBra));

			RegisterReward((int)(EGameRewards.MOVIE_STAR),
			               new RewardItemBool("Congratulations! You unlocked the - MOVIE STAR - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_hearts", "MovieStar",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(489, 486),
			                            GamerProgression.ms_gamerProgression.Rewards.MovieStar));

			RegisterReward((int)(EGameRewards.SUPER_STAR),
			               new RewardItemBool("Congratulations! You unlocked the - SUPER STAR - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_cash", "SuperStar",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(656, 491),
			                            GamerProgression.ms_gamerProgression.Rewards.SuperStar));

			RegisterReward((int)(EGameRewards.ETERNEL_STAR),
			               new RewardItemBool("Congratulations! You unlocked the - ETERNAL STAR - reward !!!", Microsoft.Xna.Framework.Color.White, position,
			                            "textures/backgrounds/rewards/R_heartsCash", "EternalStar",
			                            "DETAILS", new Microsoft.Xna.Framework.Point(820, 463),
			                            GamerProgression.ms_gamerProgression.Rewards.EternalStar));

			// Runs after every reward is registered.
			base.Initialize(a_screenManager,a_content);
		}

		/// <summary>
		/// Progression is written to disk only when ProcessReward returns true.
		/// </summary>
		protected void ProcessRewardAndSaveIfNeeded(int a_rewardIndex)
		{
			if (ProcessReward(a_rewardIndex))
			{
				GamerProgression.Save();
			}
		}

		/// <summary>
		/// For each difficulty: 30 hits or more, then 1 to 29, then zero hits each unlock a
		/// different reward. Any other level unlocks nothing.
		/// </summary>
		public void Win(EGamerLevel a_gamerLevel, int a_nbHits)
		{
			switch (a_gamerLevel)
			{
				case EGamerLevel.Easy:
					if (a_nbHits >= 30)
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.POSTCARD);
					}
					else if (a_nbHits > 0)
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.WHITE_BRA);
					}
					else
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.MOVIE_STAR);
					}
					break;
				case EGamerLevel.Medium:
					if (a_nbHits >= 30)
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.PHOTO);
					}
					else if (a_nbHits > 0)
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.BLACK_BRA);
					}
					else
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.SUPER_STAR);
					}
					break;
				case EGamerLevel.HardCore:
					if (a_nbHits >= 30)
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.POSTER);
					}
					else if (a_nbHits > 0)
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.WHITE_PINK_BRA);
					}
					else
					{
						ProcessRewardAndSaveIfNeeded((int)EGameRewards.ETERNEL_STAR);
					}
					break;
			}
		}
	}
}
