using System;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// Builds the two built-in themes. Each uses an empty name and null for the second argument,
    /// and takes only its schemes from the matching presets.
    /// </summary>
    public static class PresetTheme
    {
        public static Theme DramezaDefault(String typeface, int dpi)
        {
            var t = Theme.Create(
                "",
                null,
                PresetColorScheme.DramezaDefault,
                PresetFormatScheme.DramezaDefault(dpi),
                PresetFontScheme.DramezaDefault(typeface));

            return t;
        }

        /// <summary>
        /// The format and font presets for Office 2007 forward to the default ones, so this theme
        /// differs from DramezaDefault only in its color scheme.
        /// </summary>
        public static Theme MsDefault(String typeface, int dpi)
        {
            var t = Theme.Create(
                "",
                null,
                PresetColorScheme.MsOffice2007Default,
                PresetFormatScheme.MsOffice2007Default(dpi),
                PresetFontScheme.MsOffice2007Default(typeface));

            return t;
        }
    }
}
