using Talretec.Type;
using Talretec.Type.OpenXml;
using Talretec.Type.OpenXml.Preset;

namespace Talretec.Model.Drawing
{
    public static class PresetStyle
    {
        /// <summary>
        /// Builds a new Style on every read. Each reference selects the scheme entry with the same
        /// eFormatSchemeType key and supplies the color for its PhClr.
        /// </summary>
        public static Style Shape
        {
            get
            {
                var style = Style.Create(
                    StyleRef.Create(eFormatSchemeType.Callout, Color.Accent1),
                    StyleRef.Create(eFormatSchemeType.Effect, Color.CreateFromScheme(eSchemeType.Dark1, MapPair<eColorEffectType, float>.Create(eColorEffectType.Tint, 0.5f))),
                    StyleRef.Create(eFormatSchemeType.None, Color.Accent1),
                    FontRef.Create(eFontSchemeType.Minor, Color.Lt1));
                return style;
            }
        }
    }
}
