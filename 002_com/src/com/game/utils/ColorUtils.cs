/*
 * NGUI colour tags for label texts: by quality (colour 1 white up to 7 gold, as ColorConst's
 * quality colours) and by rank.
 */
namespace com.game.utils
{
    public class ColorUtils
    {
        public static readonly string[] ColorStrings = { "[ffffff]", "[03cc04]", "[1094df]", "[b258f7]", "[ff7616]", "[db0d0d]", "[fed600]" };

        public static string GetColorText(string color, string text)
        {
            return color + text + "[-]";
        }

        /// <summary>The text in the colour of quality colour (1 to 7).</summary>
        public static string GetEquipColor(int color, string text)
        {
            return GetColorText(ColorStrings[System.Math.Max(0, System.Math.Min(color, ColorStrings.Length) - 1)], text);
        }

        /// <summary>The first three places in gold, purple and blue, the others in white.</summary>
        public static string BuildRankColorContent(string text, int pos)
        {
            return GetEquipColor(pos == 1 ? 7 : pos == 2 ? 4 : pos == 3 ? 3 : 1, text);
        }
    }
}
