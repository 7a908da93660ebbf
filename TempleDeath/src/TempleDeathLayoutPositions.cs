/*
 * Holds fixed screen positions for menus and icon rows as public static fields that any code can
 * read or reassign.
 */
using Microsoft.Xna.Framework;

namespace TempleDeath
{
    public static class TempleDeathLayoutPositions
    {
        public static Vector2 MainMenuPos = new Vector2(192f, 410.4f);
        /// <summary>
        /// All icon-row positions share y 410.4. The x value shrinks as the icon count grows, from
        /// 486.4 for two icons to 192 for six, which equals MainMenuPos.
        /// </summary>
        public static Vector2 With2IconsPos = new Vector2(486.4f, 410.4f);
        public static Vector2 With3IconsPos = new Vector2(409.59998f, 410.4f);
        public static Vector2 With4IconsPos = new Vector2(332.8f, 410.4f);
        public static Vector2 With5IconsPos = new Vector2(268.8f, 410.4f);
        public static Vector2 With6IconsPos = new Vector2(192f, 410.4f);
        public static Vector2 NextPos  = new Vector2(896f, 576f);
        public static Vector2 FlopPos = new Vector2(1049.6f, 489.6f);
        public static Vector2 OptionMenuPos = new Vector2(640f, 180f);
        public static Vector2 EndDemoMenuPos = new Vector2(832f, 467.99997f);
        public static Vector2 PauseMenuPos = new Vector2(384f, 216.00002f);
        public static Vector2 IconTextPos = new Vector2(-5f, 180f);
    }

}
