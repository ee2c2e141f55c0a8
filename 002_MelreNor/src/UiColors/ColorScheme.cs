/*
 * Holds three shared static colors. The fields aren't readonly, so any code can reassign them.
 */
using System.Drawing;
#nullable disable
namespace UiColors
{
    internal class ColorScheme
    {
        public static Color NeutralColor = Color.Gray;
        public static Color OkColor = Color.Green;
        public static Color AccentColor = Color.DarkTurquoise;
    }
}
