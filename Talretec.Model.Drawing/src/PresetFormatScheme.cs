/*
 * Builds a complete FormatScheme for one dpi, filling the brush, pen, effect and background lists.
 * Fills and backgrounds are built from the placeholder colour phClr, so they take their final
 * colour from whichever style reference selects them. Pen widths, blur radii and distances are
 * written in EMU and converted to logical units through UnitConverter for that dpi. Nothing is
 * cached, so every call rebuilds the whole scheme, and the Office 2007 entry point forwards here.
 */
using Talretec.Util;
using Talretec.Type;
using Talretec.Type.OpenXml;
using Talretec.Type.OpenXml.Preset;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// Fills three entries in each of the brush, pen, effect and background lists, keyed subtle,
    /// moderate and intense. Styles pick an entry by that key, so a missing key leaves nothing for
    /// them to resolve.
    /// </summary>
    static class PresetFormatScheme
    {
        /// <summary>
        /// Only the EmuToLogical conversions use dpi, so two calls with different dpi differ only
        /// in pen widths, blur radii and distances, never in colours, stops or angles.
        /// </summary>
        public static FormatScheme DramezaDefault(int dpi)
        {
            var scheme = FormatScheme.Create();

            {
                // Subtle fill is the bare placeholder colour with no shade, tint or saturation
                // change.
                scheme.BrushStyles[eFormatSchemeType.subtle] = SolidBrush.Create(Color.PhClr);

                // Linear gradient at 270 degrees with Scaled set; the intense brush below has the
                // same settings except that Scaled is false.
                var b = GradientBrush.Create();
                b.RotationStyle = true;
                b.Style = eGradientStyle.linear;
                b.Angle = Degree.Create(270f);
                b.Scaled = true;
                GradientBrush gBg1 = b;

                // Stops sit at positions 0, 0.35 and 1; shade goes 0.5, 0.37, 0.15, and satMod
                // stays at 3.0 until it rises to 3.5 at the last stop.
                gBg1.Stops = GradientStops.Create(new [] {
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,
                                   MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.5f),
                                   MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3.0f)), 0f),
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,
                                   MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.37f),
                                   MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3.0f)), 0.35f),
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,
                                   MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.15f),
                                   MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3.5f)), 1f)});
                
                scheme.BrushStyles[eFormatSchemeType.moderate] = gBg1;

                var c = GradientBrush.Create();
                c.RotationStyle = true;
                c.Style = eGradientStyle.linear;
                c.Angle = Degree.Create(270f);
                c.Scaled = false;
                GradientBrush gBg2 = c;

                // Stops at 0, 0.8 and 1 use tint rather than shade (0.51, 0.93, 0.94), with satMod
                // 1.30, 1.30 and 1.35.
                gBg2.Stops = GradientStops.Create(new [] {
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,      
                                    MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.51f),
                                    MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 1.30f)
                                    ), 0f),
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,      
                                    MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.93f),
                                    MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 1.30f)
                        ), 0.8f),
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,      
                        MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.94f),
        				MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 1.35f)
                        ), 1f)
                });
                
                scheme.BrushStyles[eFormatSchemeType.intense] = gBg2;

                // 12700 EMU is one point (914400 EMU per inch), so the subtle, moderate and
                // intense pens are 1, 1.5 and 3 points wide before EmuToLogical converts them for
                // dpi; only the subtle pen changes the placeholder, with satMod 1.05.
                scheme.PenStyles[eFormatSchemeType.subtle]
                    = PresetPen.Solid(SolidBrush.Create(Color.CreateFromScheme(
                        eSchemeType.phClr,
                        MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 1.05f))),
                        UnitConverter.EmuToLogical(12700, dpi));

                scheme.PenStyles[eFormatSchemeType.moderate]
                    = PresetPen.Solid(SolidBrush.Create(Color.PhClr), UnitConverter.EmuToLogical(19050, dpi));
                scheme.PenStyles[eFormatSchemeType.intense]
                    = PresetPen.Solid(SolidBrush.Create(Color.PhClr), UnitConverter.EmuToLogical(38100, dpi));

                // Black shadow at alpha 0.75, blurred by 3 points (38100 EMU) and offset 2 points
                // (25400 EMU) in direction 90 degrees.
                var e1 = OuterShadow.Create(Color.CreateFromRgb(0x00, 0x00, 0x00, MapPair<eColorEffectType, float>.Create(eColorEffectType.alpha, 0.75f)));
                e1.BlurRadius = UnitConverter.EmuToLogical(38100, dpi);
                e1.Distance = UnitConverter.EmuToLogical(25400, dpi);
                e1.Direction = Degree.Create(90f);
                OuterShadow eLightShadow = e1;

                // Built with the same values as eLightShadow, so the subtle and moderate effect
                // styles render alike.
                var e2 = OuterShadow.Create(Color.CreateFromRgb(0x00, 0x00, 0x00, MapPair<eColorEffectType, float>.Create(eColorEffectType.alpha, 0.75f)));
                e2.BlurRadius = UnitConverter.EmuToLogical(38100, dpi);
                e2.Distance = UnitConverter.EmuToLogical(25400, dpi);
                e2.Direction = Degree.Create(90f);
                OuterShadow eStrongShadow = e2;

                // Reflection with a 1-point blur, starting alpha 0.26 and end position 0.28,
                // placed 3 points away at 90 degrees; the Y scale of -1 mirrors the copy
                // vertically.
                var e3 = Reflection.Create();
                e3.BlurRadius = UnitConverter.EmuToLogical(12700, dpi);
                e3.StartAlpha = 0.26f;
                e3.EndPos = 0.28f;
                e3.Distance = UnitConverter.EmuToLogical(38100, dpi);
                e3.Direction = Degree.Create(90f);
                e3.YScale = -1f;
                e3.RotationStyle = false;
                Reflection reflection = e3;
                

                // Each effect style wraps exactly one effect, and the intense entry holds only the
                // reflection, with no shadow.
                scheme.EffectStyles[eFormatSchemeType.subtle] = EffectStyle.Create(Effects.Create(eLightShadow));
                scheme.EffectStyles[eFormatSchemeType.moderate] = EffectStyle.Create(Effects.Create(eStrongShadow));
                scheme.EffectStyles[eFormatSchemeType.intense]   = EffectStyle.Create(Effects.Create(reflection));
                
                // Background entries follow the brush list: a solid placeholder for subtle and
                // gradients for the other two keys.
                scheme.BackgroundStyles[eFormatSchemeType.subtle] = SolidBrush.Create(Color.PhClr);

                // Circle-path gradient whose fill rectangle is OffsetRect 0.5, -0.8, 0.5, 1.8; the
                // intense background below uses 0.5 for all four values.
                var b1 = GradientBrush.Create();
                b1.RotationStyle = true;
                b1.Style = eGradientStyle.circle;
                b1.FillRect = OffsetRect.Create(0.5f, -0.8f, 0.5f, 1.8f );
                GradientBrush gBg3 = b1;
                
                // Three stops at 0, 0.4 and 1; the middle stop applies tint 0.45, shade 0.99 and
                // satMod 3.50 to the same placeholder.
                gBg3.Stops = GradientStops.Create(new [] {
                    Stop.Create(Color.CreateFromScheme( eSchemeType.phClr,
                                MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.40f),
                                MapPair<eColorEffectType,  float>.Create(eColorEffectType.satMod, 3.50f)), 0f),
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,
                                MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.45f),
                                MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.99f),
                                MapPair<eColorEffectType,  float>.Create(eColorEffectType.satMod, 3.50f)), 0.4f),
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,
                                 MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.20f),
                                 MapPair<eColorEffectType,  float> .Create(eColorEffectType.satMod, 2.55f)), 1f)});
                
                scheme.BackgroundStyles[eFormatSchemeType.moderate] = gBg3;

                var c1 = GradientBrush.Create();
                c1.RotationStyle = true;
                c1.Style = eGradientStyle.circle;
                c1.FillRect = OffsetRect.Create(0.5f, 0.5f, 0.5f, 0.5f);
                GradientBrush gBg4 = c1;

                // Only two stops, at 0 and 1: tint 0.80 with satMod 3.00, then shade 0.30 with
                // satMod 2.00.
                gBg4.Stops = GradientStops.Create(new [] {
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,
                                MapPair<eColorEffectType, float>.Create(eColorEffectType.tint           , 0.80f),
                                MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3.00f)), 0f),
                    Stop.Create(Color.CreateFromScheme(eSchemeType.phClr,
                                MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.30f),
                                MapPair<eColorEffectType,  float> .Create(eColorEffectType.satMod, 2.00f)), 1f)});
                
                scheme.BackgroundStyles[eFormatSchemeType.intense] = gBg4;
            }

            return scheme;
        }

        /// <summary>
        /// Forwards to DramezaDefault, so for the same dpi the Office 2007 format scheme is
        /// identical to the default one.
        /// </summary>
        public static FormatScheme MsOffice2007Default(int dpi)
        {
            return DramezaDefault(dpi);
        }
    }
}
