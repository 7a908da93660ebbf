/*
 * Builds a scrolling table of the best scores for one gamer level, read either from local storage
 * or from the online store depending on the score mode. The constructor stores the font, scale,
 * level and mode, then calls BuildHighscoreTexts once. That method queries Storage, adds a title
 * line and the column header from CreateHeaderControl, and lays out one row per returned score.
 * Header and rows share the x positions 140, 185, 495, 700, 820 and 950, so the columns line up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using PlatformanceBase;
using Highscores2;
using Controls;

namespace TempleDeath
{
    /// <summary>
    /// Scrolling table of the top local or online scores for one gamer level.
    /// </summary>
    public class HighScorePanel : ScrollingPanelControl
    {
        /// <summary>
        /// Panel holding every score row; the field is kept so that a rebuild can remove the old
        /// list before adding the new one.
        /// </summary>
        private Control resultListControl;
        private SpriteFont titleFont;
        private SpriteFont headerFont;
        private SpriteFont detailFont;
        /// <summary>
        /// Scale applied to every TextControl alike: title, header and rows.
        /// </summary>
        private float m_fontScale;

        private EGamerLevel m_gamerLevel;
        /// <summary>
        /// Label used only in the title; if the level is not one of the three mapped ones it stays
        /// null, and the string concatenation then shows nothing in its place.
        /// </summary>
        private string m_displayedGamerLevel;
        private PlayerIndex m_playerIndex;
        /// <summary>
        /// Selects which Storage query fills the table.
        /// </summary>
        private EDifficultyMenuScreen m_scoreMode;       

        public HighScorePanel(GraphicsDevice a_graphicsDevice, ContentManager content, SpriteFont a_font, PlayerIndex a_playerIndex, EGamerLevel a_gamerLevel, EDifficultyMenuScreen a_scoreMode, float a_fontScale)
            : base(a_graphicsDevice)
        {
            // Title, header and detail text all use the one font passed in.
            titleFont = a_font;
            headerFont = a_font;
            detailFont = a_font;
            m_fontScale = a_fontScale;
            m_playerIndex = a_playerIndex;
            m_gamerLevel = a_gamerLevel;
            m_scoreMode = a_scoreMode;
            BuildHighscoreTexts();
        }

        private void BuildHighscoreTexts()
        {
            Highscore[] scores = null;         
            string title = "";
            // The display labels are shifted one step up from the enum names: Medium shows as
            // Hardcore and HardCore as Insane. Any other level leaves the label null.
            if (m_gamerLevel == EGamerLevel.Easy) 
                m_displayedGamerLevel = "Normal";

            if (m_gamerLevel == EGamerLevel.Medium)
                m_displayedGamerLevel = "Hardcore";

            if (m_gamerLevel == EGamerLevel.HardCore)
                m_displayedGamerLevel = "Insane";

            if (m_scoreMode == EDifficultyMenuScreen.LocalScores)
            {
                // The query filters on the enum name, not the display label.
                scores = Storage.Instance.QueryLocalHighscores(null, m_gamerLevel.ToString(), null, null, null, Storage.MaxHighscoresPerGametypeLocal);
                // For example, if MaxHighscoresPerGametypeLocal were 10 and the level Easy, the
                // title would read "Local Top 10 Normal Platformances".
                title = "Local Top " + Storage.MaxHighscoresPerGametypeLocal + " " + m_displayedGamerLevel + " Platformances";

            }
            else if (m_scoreMode == EDifficultyMenuScreen.OnlineScores)
            {
                scores = Storage.Instance.QueryOnlineHighscores(null, m_gamerLevel.ToString(), null, null, null, Storage.MaxHighscoresPerGametypeOnline);
                title = "Online Top " + Storage.MaxHighscoresPerGametypeOnline + " " + m_displayedGamerLevel + " Platformances";
            }

            // The title sits at y 95, above the header at y 150 and the first row at y 210.
            AddChild( new TextControl(title, headerFont, Color.White, new Vector2(185, 95), m_fontScale));

            AddChild(CreateHeaderControl());

            // Vertical step between rows; for example, row index 2 is placed at y 210 + 2 * 35 =
            // 280.
            int entrySpacing = 35;
            // Rows are collected in a fresh panel first and swapped in only after the loop ends.
            PanelControl tempControl = new PanelControl();
            // scores stays null for any mode other than LocalScores or OnlineScores, so Length
            // would throw here.
            for (int i = 0; i < scores.Length; i++)
            {
                Highscore score = scores[i];

                // Duration and Score are stored negated, so they are negated again before display.
                // For example, a stored Duration of -135 gives 2' 15''.
                int totalSeconds = -score.Duration;
                // Integer division gives whole minutes, and second is the remainder, always 0 to
                // 59 for a non-negative total.
                int minute = totalSeconds / 60;
                int second = totalSeconds - minute * 60;

                PanelControl lineControl = new PanelControl();
                // The rank shown is one-based, so index 0 displays as 1.
                lineControl.AddChild(new TextControl()
                {
                    Text = (i + 1).ToString(),
                    Font = detailFont,
                    Color = Color.White,
                    Position = new Vector2(140, 210 + (entrySpacing * i)),
                    FontScale = m_fontScale 
                });
                lineControl.AddChild(new TextControl()
                {
                    Text = score.Gamertag, 
                    Font = detailFont,
                    Color = Color.YellowGreen,
                    Position = new Vector2(185, 210 + (entrySpacing * i)),
                    FontScale = m_fontScale 
                });
                // The stored integer is cast to ECompletion, so the column shows the enum member
                // name.
                lineControl.AddChild(new TextControl()
                {
                    Text = ((ECompletion)score.Completion).ToString(),
                    Font = detailFont,
                    Color = Color.White,
                    Position = new Vector2(495, 210 + (entrySpacing * i)),
                    FontScale = m_fontScale 
                });
                lineControl.AddChild(new TextControl()
                {
                    Text = (-score.Score).ToString(),
                    Font = detailFont,
                    Color = Color.YellowGreen,
                    Position = new Vector2(700, 210 + (entrySpacing * i)),
                    FontScale = m_fontScale 
                });
                lineControl.AddChild(new TextControl()
                {
                    Text = minute.ToString() + "' " + second.ToString() + "''",
                    Font = detailFont,
                    Color = Color.White,
                    Position = new Vector2(820, 210 + (entrySpacing * i)),
                    FontScale = m_fontScale 
                });
                // ToShortDateString formats the date using the current culture's short date
                // pattern.
                lineControl.AddChild(new TextControl()
                {
                    Text = score.Date.ToShortDateString(),
                    Font = detailFont,
                    Color = Color.YellowGreen,
                    Position = new Vector2(950, 210 + (entrySpacing * i)),
                    FontScale = m_fontScale 
                });
                tempControl.AddChild(lineControl);
            }

            // Replaces any earlier list instead of stacking a second one on rebuild.
            if (resultListControl != null)
            {
                RemoveChild(resultListControl);
            }
            resultListControl = tempControl;

            AddChild(resultListControl);
        }

        /// <summary>
        /// Builds the column titles as their own panel; its x positions must match those used for
        /// each row in BuildHighscoreTexts.
        /// </summary>
        protected Control CreateHeaderControl()
        {

            PanelControl header = new PanelControl();

            // The blank first label sits above the rank column.
            header.AddChild(new TextControl(" ", headerFont, Color.White, new Vector2(140, 150), m_fontScale));
            header.AddChild(new TextControl("Gamer", headerFont, Color.YellowGreen, new Vector2(185, 150), m_fontScale));
            header.AddChild(new TextControl("Ended", headerFont, Color.White, new Vector2(495, 150), m_fontScale));
            header.AddChild(new TextControl("Dead", headerFont, Color.YellowGreen, new Vector2(700, 150), m_fontScale));
            header.AddChild(new TextControl("Time", headerFont, Color.White, new Vector2(820, 150), m_fontScale));
            header.AddChild(new TextControl("Date", headerFont, Color.YellowGreen, new Vector2(950, 150), m_fontScale));
            
            return header;
        }
    }
}
