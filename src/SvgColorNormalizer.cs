using System.Text.RegularExpressions;

namespace SvgConvert;

public static class SvgColorNormalizer
{
    private static readonly Regex ColorRegex =
        new(@"#([0-9a-fA-F]{8})\b", RegexOptions.Compiled);

    public static string NormalizeColors(string svg)
    {
        return ColorRegex.Replace(svg, match =>
        {
            var hex = match.Groups[1].Value;

            byte r = Convert.ToByte(hex.Substring(0, 2), 16);
            byte g = Convert.ToByte(hex.Substring(2, 2), 16);
            byte b = Convert.ToByte(hex.Substring(4, 2), 16);
            byte a = Convert.ToByte(hex.Substring(6, 2), 16);

            if (a == 255)
                return $"#{r:X2}{g:X2}{b:X2}";

            double alpha = a / 255.0;

            // Opaque colours shrink to six digits; others become rgba with alpha to three
            // decimals and a point in any culture, e.g. #FF000080 gives rgba(255,0,0,0.502).
            return FormattableString.Invariant($"rgba({r},{g},{b},{alpha:0.###})");
        });
    }
}
