/*
 * Serializes one Color as a DrawingML color element, choosing the element by color.Type and
 * filling its attributes from the value fields that belong to that type. Each known type opens its
 * element, writes its value attributes, hands the attached ColorEffect list to WriteColorEffect so
 * every effect lands inside that element, and then closes it. A type matched by no case writes
 * nothing, so the caller gets no element at all rather than an empty one. Both methods only append
 * to the given writer and keep no state between calls.
 */
using System;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Filter.Drawing
{
    internal static class ColorWriter
    {
        /// <summary>
        /// Writes at most one color element per call, with its effects nested inside;
        /// drawingMLPrefix is used for the color and for every effect child, so they all share one
        /// prefix.
        /// </summary>
        public static void Write(XmlWriter writer, string drawingMLPrefix, Color color)
        {
            Debug.AssertThrow(writer != null, eErrorCode.Precondition);
            Debug.AssertThrow(drawingMLPrefix != null, eErrorCode.Precondition);
            Debug.AssertThrow(color != null, eErrorCode.Precondition);

            // Only the value fields of the selected kind are read, so an hslClr color never
            // touches R, G or B and a srgbClr color never touches H, L or S.
            switch (color.Type)
            {
                // 알 수 없는 색
                default:
                    break;
                        
                        // HSL 색형
                        case eColorType.hslClr:
                            // Hue is converted as an angle and lum and sat as ratios, each through
                            // UnitConverter before being turned into text.
                            writer.StartElement(drawingMLPrefix, "hslClr",
							Attrib.Create("hue", TypeConverter.ToString(UnitConverter.DegreeToEmu(color.H.Value))),
						    Attrib.Create("lum", TypeConverter.ToString(UnitConverter.RatioToEmu(color.L.Value))),
							Attrib.Create("sat", TypeConverter.ToString(UnitConverter.RatioToEmu(color.S.Value))));
                            // Effects are written after the attributes and before EndElement so
                            // they become children of this color element rather than siblings of
                            // it.
                            ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
                            writer.EndElement();
                            break;

                        // 미리 정의된 색형
                        case eColorType.prstClr:
                            writer.StartElement(drawingMLPrefix, "prstClr",
							Attrib.Create("val", TypeConverter.ToString(color.PresetValue.Value)));
                            ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
                            writer.EndElement();
                            break;
					
					// 스킴색형
                        case eColorType.schemeClr:
                            writer.StartElement(drawingMLPrefix, "schemeClr",
							Attrib.Create("val", TypeConverter.ToString(color.SchemeValue.Value)));
                            ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
                            writer.EndElement();
                            break;

						// 프로덕션 RGB 색형
                        case eColorType.scrgbClr:
                            // The channels are written in b, g, r order; attribute order has no
                            // meaning in XML, so this does not change how the element is read.
                            writer.StartElement(drawingMLPrefix, "scrgbClr",
							Attrib.Create("b", TypeConverter.ToString(UnitConverter.RatioToEmu(color.ScB.Value))),
							Attrib.Create("g", TypeConverter.ToString(UnitConverter.RatioToEmu(color.ScG.Value))),
							Attrib.Create("r", TypeConverter.ToString(UnitConverter.RatioToEmu(color.ScR.Value))));
                            ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
                            writer.EndElement();
                            break;
                            
                        // 범용 RGB formattype
                        case eColorType.srgbClr:
                            // The three channels are joined into the single val attribute by the
                            // three-argument TypeConverter.ToString overload.
                            writer.StartElement(drawingMLPrefix, "srgbClr",
							Attrib.Create("val", TypeConverter.ToString(color.R.Value, color.G.Value, color.B.Value)));
                            ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
                            writer.EndElement();
                            break;
                            
                        // 시스템색 formattype
                        case eColorType.sysClr:
                            writer.StartElement(drawingMLPrefix, "sysClr",
							Attrib.Create("val", TypeConverter.ToString(color.SystemValue.Value)));
                            ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
                            writer.EndElement();
                            break;
            }
        }

        /// <summary>
        /// Writes each effect as an empty child element named after its key, in collection order; a
        /// null list writes nothing and null entries are skipped.
        /// </summary>
        private static void WriteColorEffect(XmlWriter writer, string drawingMLPrefix, ColorEffect colorEffect)
        {
            Debug.AssertThrow(writer != null, eErrorCode.Precondition);
            Debug.AssertThrow(drawingMLPrefix != null, eErrorCode.Precondition);

            if (colorEffect == null)
                return;

            foreach (var effect in colorEffect.Collection)
            {
                if (effect == null)
                    continue;

                // The key decides how Value is scaled: as a ratio, as an angle, or not at all. A
                // key matched by none of the cases writes nothing.
                switch (effect.Key)
                {
                    // 비율 값을 갖는 색효과
                    case eColorEffectType.tint:
                    case eColorEffectType.shade:
                    case eColorEffectType.alpha:
                    case eColorEffectType.alphaOff:
                    case eColorEffectType.alphaMod:
                    case eColorEffectType.hueMod:
                    case eColorEffectType.sat:
                    case eColorEffectType.satOff:
                    case eColorEffectType.satMod:
                    case eColorEffectType.lum:
                    case eColorEffectType.lumOff:
                    case eColorEffectType.lumMod:
                    case eColorEffectType.red:
                    case eColorEffectType.redOff:
                    case eColorEffectType.redMod:
                    case eColorEffectType.green:
                    case eColorEffectType.greenOff:
                    case eColorEffectType.greenMod:
                    case eColorEffectType.blue:
                    case eColorEffectType.blueOff:
                    case eColorEffectType.blueMod:
                        // The element name comes from the key itself, so a lumMod entry with Value
                        // v becomes a lumMod element whose val is RatioToEmu(v) as text.
                        writer.StartElement(drawingMLPrefix, TypeConverter.ToString(effect.Key),
						Attrib.Create("val", TypeConverter.ToString(UnitConverter.RatioToEmu(effect.Value))));
                        writer.EndElement();
                        break;

                    // 각도 값을 갖는 색효과
                    case eColorEffectType.hue:
                    case eColorEffectType.hueOff:
                        // Hue and hue offset are the effects scaled as angles.
                        writer.StartElement(drawingMLPrefix, TypeConverter.ToString(effect.Key),
						Attrib.Create("val", TypeConverter.ToString(UnitConverter.DegreeToEmu(effect.Value))));
                        writer.EndElement();
                        break;

                    // 값이 없는 색효과
                    case eColorEffectType.comp:
                    case eColorEffectType.inv:
                    case eColorEffectType.gray:
                    case eColorEffectType.gamma:
                    case eColorEffectType.invGamma:
                        // These effects carry no value in the output, and Value works only as an
                        // on-switch: exactly 1f writes the bare element, while 0f, 0.5f or any
                        // other value writes nothing.
                        if (effect.Value == 1f)
                        {
                            writer.StartElement(drawingMLPrefix, TypeConverter.ToString(effect.Key));
                            writer.EndElement();
                        }
                        break;
                }
            }
        }
    }
}
