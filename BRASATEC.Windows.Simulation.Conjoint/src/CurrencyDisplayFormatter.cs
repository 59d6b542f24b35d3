/*
 * Builds a display label for a culture from its region's currency names and the culture's own
 * names, as a CultureInfo extension or from a culture name.
 */
namespace BRASATEC.Windows.Simulation.Conjoint
{
    using System.Globalization;

    internal static class CurrencyDisplayFormatter
    {
        public static string FormatDisplay(this CultureInfo locale)
        {
            // RegionInfo throws ArgumentException when the name has no region, which is why
            // AvailableLocales filters with HasRegion before sorting by this label.
            RegionInfo region = new RegionInfo(locale.Name);

            // Region native name and English name are the same, just show the native names
            if (string.Compare(region.NativeName, region.EnglishName) == 0)
            {
                return string.Format("{0} [{1}]", region.CurrencyNativeName, locale.NativeName);
            }

            // Otherwise both languages appear, in the shape "native currency [native culture] /
            // English currency [English culture]".
            return string.Format("{0} [{1}] / {2} [{3}]", region.CurrencyNativeName, locale.NativeName, region.CurrencyEnglishName, locale.EnglishName);
        }

        public static string FormatDisplay(string locale)
        {
            return FormatDisplay(new CultureInfo(locale));
        }
    }
}
