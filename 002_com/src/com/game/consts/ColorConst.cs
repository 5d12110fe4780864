/*
 * The UI's label colours: the quality colours (as in ColorUtils.ColorStrings), the font colours
 * and the colours of the numbers that float over the fighters.
 */
using UnityEngine;

namespace com.game.consts
{
    /// <summary>
    /// Colours made with Color(r, g, b) get alpha 1. Each channel is a 0–255 value divided by 255
    /// to fit Unity's 0–1 range. For example, GREEN_COLOR is (3/255, 204/255, 4/255) ≈ (0.012, 0.8,
    /// 0.016).
    /// </summary>
    public class ColorConst
    {
        public static readonly Color WHITE_COLOR = new Color(1f, 1f, 1f);
        public static readonly Color GREEN_COLOR = new Color(3f / 255, 204f / 255, 4f / 255);
        public static readonly Color BLUE_COLOR = new Color(16f / 255, 148f / 255, 223f / 255);
        public static readonly Color PURPLE_COLOR = new Color(178f / 255, 88f / 255, 247f / 255);
        public static readonly Color ORANGE_COLOR = new Color(255f / 255, 118f / 255, 22f / 255);
        public static readonly Color RED_COLOR = new Color(219f / 255, 13f / 255, 13f / 255);
        /// <summary>
        /// YGOLD_COLOR has no blue at all; its last channel is a plain 0.
        /// </summary>
        public static readonly Color YGOLD_COLOR = new Color(254f / 255, 214f / 255, 0f);
        public static readonly Color GRAY_COLOR = new Color(163f / 255, 163f / 255, 163f / 255);
        public static readonly Color YELLOW_COLOR = new Color(255f / 255, 219f / 255, 73f / 255);
        public static readonly Color BROWN_COLOR = new Color(151f / 255, 96f / 255, 58f / 255);
        /// <summary>
        /// Static readonly fields are set in textual order, so these aliases must stay below the
        /// colours they copy. If moved above them, they would read the default Color of all zeros.
        /// </summary>
        public static readonly Color FONT_GREEN = GREEN_COLOR;
        public static readonly Color FONT_RED = RED_COLOR;
        public static readonly Color FONT_YELLOW = YELLOW_COLOR;
        public static readonly Color FONT_MILKWHITE = new Color(244f / 255, 221f / 255, 189f / 255);
        public static readonly Color FIGHT_SHENGMING = GREEN_COLOR;
        public static readonly Color FIGHT_FALI = BLUE_COLOR;
        public static readonly Color FIGHT_JINGBI = YGOLD_COLOR;
        public static readonly Color FIGHT_BAOJI = ORANGE_COLOR;
        public static readonly Color Blood = RED_COLOR;
        /// <summary>
        /// This is Unity's built-in pure red (1, 0, 0), not the darker RED_COLOR above.
        /// </summary>
        public static readonly Color red = Color.red;
    }
}
