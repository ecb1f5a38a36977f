/*
 * Builds a font scheme whose major and minor font sets both use the given typeface and leave the
 * other two faces in each set empty; the Office 2007 variant forwards here unchanged.
 */
using System;
using Talretec.Type;
using Talretec.Type.OpenXml;

namespace Talretec.Model.Drawing
{
    static class PresetFontScheme
    {
        public static FontScheme DramezaDefault(String typeface)
        {
            // A null typeface is rejected with eErrorCode.InvalidProperty, while an empty one
            // passes.
            Debug.AssertThrow(typeface != null, eErrorCode.InvalidProperty);
            return FontScheme.Create(
                /* Name */ "",
                /* MajorFonts */ Fonts.Create(TextFont.Create(typeface), TextFont.Create(""), TextFont.Create("")),
                /* MinorFonts */ Fonts.Create(TextFont.Create(typeface), TextFont.Create(""), TextFont.Create("")));
        }

        public static FontScheme MsOffice2007Default(String typeface)
        {
            return DramezaDefault(typeface);
        }
    }
}
