using System;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
    /// <summary>
    /// DrawingML과 데이터의 타입을 변환하는 class
    /// </summary>
    public static class TypeConverter
    {
        /// <summary>
        /// bool 값을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(bool val)
        {
            if (val == true)
                return "true";
            else
                return "false";
        }

        /// <summary>
        /// BWMode를 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eBWMode val)
        {
            return val.ToString();
        }

        /// <summary>
        /// int 값을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(int val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 도형 타입을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eShapeType val)
        {
            return val.ToString();
        }

        /// <summary>
        /// Variable를 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(Variable val)
        {
            // A Variable is written as its constant when one is set, otherwise as its guide name;
            // for example a constant of 5400000 becomes "5400000". A null Variable gives null.
            if (val == null)
                return null;

            if (val.Constant != null)
                return val.Constant.ToString();
            else
                return val.GuideName;
        }

        /// <summary>
        /// 채운 스타일을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eFillStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// Tile 스타일을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eTileStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 그라디언트 스타일을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eGradientStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// PresetType을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(ePresetType val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 테마 Scheme Type을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eSchemeType val)
        {
            return val.ToString();
        }

        /// <summary>
        /// RGB 값을 8비트 16진 문자열로 변환
        /// </summary>
        /// <param name="r">255를 넘지 않는 r 값</param>
        /// <param name="g">255를 넘지 않는 g 값</param>
        /// <param name="b">255를 넘지 않는 b 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(byte r, byte g, byte b)
        {
            // Each byte becomes two uppercase hex digits, so r=255, g=16, b=0 gives "FF1000".
            return String.Format("{0:X2}{1:X2}{2:X2}", r, g, b);
        }

        /// <summary>
        /// 시스템 타입(?) 값을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eSystemType val)
        {
            // C# names cannot start with a digit, so these two members carry an underscore and are
            // mapped back to the names that begin with a digit.
            if (val == eSystemType._3dDkShadow)
                return "3dDkShadow";

            if (val == eSystemType._3dLight)
                return "3dLight";

            return val.ToString();
        }

        /// <summary>
        /// Color 효과 타입을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eColorEffectType val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 해치 스타일을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eHatchStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// Blip State를 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eBlipState val)
        {
            return val.ToString();
        }

        /// <summary>
        /// RId 정수 값을 문자열로 변환
        /// </summary>
        /// <param name="rId">rId 정수 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToRId(int rId)
        {
            // Relationship indices start at 0 but rIds start at 1, so index 0 becomes "rId1".
            return "rId" + (rId + 1).ToString();
        }

        /// <summary>
        /// 블렌드 타입을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eBlendType val)
        {
            // normal is not a DrawingML blend mode; its plain blend is written as "over".
            if (val == eBlendType.normal)
                return "over";
            else
                return val.ToString();
        }

        /// <summary>
        /// 펜 정렬 스타일을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(ePenAlignStyle val)
        {
            // inner is written as "in"; every other value uses its member name.
            if (val == ePenAlignStyle.inner)
                return "in";
            else
                return val.ToString();
        }

        /// <summary>
        /// 선 끝 형식을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eLineCapStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 복합 선 형태를 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eCompoundStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 대쉬 간격을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eDashStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 화살표 스타일을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eArrowStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 화살표 너비 스타일을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eArrowWidthStyle val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 사각형 정렬 스타일을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eRectAlign val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 테마 포맷 스키마 타입을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eFormatSchemeType val)
        {
            // Written as numeric codes rather than names. Any value not listed falls back to "0",
            // the same code as none.
            switch (val)
            {
                case eFormatSchemeType.none:
                    return "0";
                case eFormatSchemeType.subtle:
                    return "1";
                case eFormatSchemeType.moderate:
                    return "2";
                case eFormatSchemeType.intense:
                    return "3";
                case eFormatSchemeType.bgSubtle:
                    return "1001";
                case eFormatSchemeType.bgModerate:
                    return "1002";
                case eFormatSchemeType.bgIntense:
                    return "1003";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// 테마 Font 스키마 타입을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eFontSchemeType val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 테마 Default 타입을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eDefaultType val)
        {
            return val.ToString();
        }

        /// <summary>
        /// 테마 Color 스키마 타입을 문자열로 변환
        /// </summary>
        /// <param name="val">문자열로 변환할 값</param>
        /// <returns>문자열로 변환된 값</returns>
        public static string ToString(eColorSchemeType val)
        {
            return val.ToString();
        }
    }
}
