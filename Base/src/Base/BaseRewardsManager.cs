/*
 * Owns a fixed array of rewards that subclasses fill through RegisterReward and advance through
 * ProcessReward. Initialize must run before either draw method, because it stores the screen
 * manager, loads every reward's picture from its PictureName and loads the font. DrawMessage shows
 * a banner for each reward whose ClockMs is still positive and counts that clock down.
 * DrawInRewardScreen draws the pictures of rewards whose IsDone is true.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace Base
{
    /// <summary>
    /// Subclasses allocate m_rewardsArray and fill every slot before Initialize, because
    /// Initialize and both draw methods dereference each entry.
    /// </summary>
    public class BaseRewardsManager
    {
        private ScreenManager m_screenManager;
        protected BaseRewardItem[] m_rewardsArray;

        /// <summary>
        /// Only the message text uses this scale. The background texture is always drawn at scale
        /// one.
        /// </summary>
        protected float m_fontScale = 1;
        private SpriteFont m_font;
        protected Texture2D m_msgBackground;


        public void DrawMessage(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = m_screenManager.SpriteBatch;
            // This method opens and closes its own batch. DrawInRewardScreen does not, so its
            // caller must already have begun the batch.
            m_screenManager.SpriteBatch.Begin();
            foreach (BaseRewardItem reward in m_rewardsArray)
            {
                if (reward.ClockMs > 0)
                {
                    // The background sits 60 px left of and 10 px above the message. For a message
                    // at (200,100) it is drawn at (140,90).
                    spriteBatch.ScaledDraw(m_msgBackground, new Vector2(reward.MessagePos.X - 60, reward.MessagePos.Y - 10), null, Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 0f);
                    spriteBatch.ScaledDrawString(m_font, reward.Message, new Vector2(reward.MessagePos.X, reward.MessagePos.Y), reward.MessageColor, 0f, Vector2.Zero, m_fontScale, SpriteEffects.None, 0f);

                    // Elapsed time is truncated to whole milliseconds, so 16.67 ms counts as 16. A
                    // 3500 ms clock then lasts 219 frames.
                    reward.ClockMs -= (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                }
            }
            m_screenManager.SpriteBatch.End();
        }

        public void DrawInRewardScreen()
        {
            SmartSpriteBatch spriteBatch = m_screenManager.SpriteBatch;
            foreach (BaseRewardItem reward in m_rewardsArray)
            {
                if (reward.IsDone())
                {
                    // The picture is drawn at its own pixel width and height, with no scaling.
                    spriteBatch.ScaledDraw(reward.PictureTex, new Rectangle(reward.RewardScreenPos.X, reward.RewardScreenPos.Y, reward.PictureTex.Width, reward.PictureTex.Height), Color.White);
                }
            }
        }

        /// <summary>
        /// No bounds check is made. An index outside the array throws IndexOutOfRangeException.
        /// </summary>
        protected void RegisterReward(int a_rewardIndex, BaseRewardItem a_reward)
        {
            m_rewardsArray[a_rewardIndex] = a_reward;
        }

        protected bool ProcessReward(int a_rewardIndex)
        {
            // The result is the item's Process result: true only on the call that completes the
            // reward.
            return m_rewardsArray[a_rewardIndex].Process();
        }

        public virtual void Initialize(ScreenManager a_screenManager, ContentManager a_content)
        {
            m_screenManager = a_screenManager;
            foreach (BaseRewardItem reward in m_rewardsArray)
            {
                reward.PictureTex = a_content.Load<Texture2D>(reward.PictureName);
            }
            m_font = a_content.Load<SpriteFont>("baseFONT");
        }
    }
}
