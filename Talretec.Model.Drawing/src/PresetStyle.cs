/*
 * Each get builds a new shape Style from three format-scheme references and one font reference,
 * and each reference pairs a scheme key with a colour that stands in for phClr.
 */
using Talretec.Type;
using Talretec.Type.OpenXml;
using Talretec.Type.OpenXml.Preset;

namespace Talretec.Model.Drawing
{
    public static class PresetStyle
    {
        public static Style Shape
        {
            get
            {
                // The none key selects no scheme entry, and the font reference takes the minor
                // fonts coloured Lt1.
                var style = Style.Create(
                    StyleRef.Create(eFormatSchemeType.subtle, Color.Accent1),
                    StyleRef.Create(eFormatSchemeType.moderate, Color.CreateFromScheme(eSchemeType.dk1, MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.5f))),
                    StyleRef.Create(eFormatSchemeType.none, Color.Accent1),
                    FontRef.Create(eFontSchemeType.minor, Color.Lt1));
                return style;
            }
        }
    }
}
