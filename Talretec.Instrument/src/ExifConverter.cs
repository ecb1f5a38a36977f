using System;

namespace Talretec.Instrument
{
    /// <summary>
    /// EXIF の列挙値を表示用の文字列にする。
    /// </summary>
    public static class EnumToString
    {
        /// <summary>
        /// The member's name; "" for a missing value.
        /// </summary>
        public static string Convert(Enum value)
        {
            return (null != value) ? value.ToString() : "";
        }
    }

    /// <summary>
    /// 露出時間 (秒) を表示用の文字列にする。
    /// </summary>
    public static class ExposureTimeConverter
    {
        /// <summary>
        /// Under one second as a fraction ("1/250"), otherwise the seconds ("2"); "" for a missing
        /// value.
        /// </summary>
        public static string Convert(decimal? value)
        {
            if (null == value)
            {
                return "";
            }
            if (value.Value >= 1 || value.Value <= 0)
            {
                return value.Value.ToString();
            }
            return "1/" + Math.Round(1 / value.Value).ToString();
        }
    }

    /// <summary>
    /// 幅と高さ (サイズ・解像度) を表示用の文字列にする。
    /// </summary>
    public static class SizeToString
    {
        /// <summary>
        /// "width x height"; "" when either value is missing.
        /// </summary>
        public static string Convert<T>(T? width, T? height) where T : struct
        {
            if (null == width || null == height)
            {
                return "";
            }
            return width.Value.ToString() + " x " + height.Value.ToString();
        }
    }
}
