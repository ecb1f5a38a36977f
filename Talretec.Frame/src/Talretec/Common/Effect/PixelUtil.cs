/*
 * Helpers for 32-bit ARGB pixels. They split an int into alpha, red, green and blue bytes, pack
 * the bytes back, and turn RGB into gray through the shared GrayscaleTable.
 */
using System;

namespace Talretec.Common.Effect
{
    public class PixelUtil
    {
        static public void GetArgb( int pixel, ref byte alpha, ref byte red, ref byte green, ref byte blue )
        {
            alpha = (byte) ( ( pixel >> 24 ) & 0xFF );
            red = (byte) ( ( pixel >> 16 ) & 0xFF );
            green = (byte) ( ( pixel >> 8 ) & 0xFF );
            blue = (byte) ( pixel & 0xFF );
        }

        static public int ToPixel( byte alpha, byte red, byte green, byte blue )
        {
            // With an alpha of 128 or more the sign bit is set and the int is negative; GetArgb
            // still unpacks it to the same four bytes.
            return ( alpha << 24 ) | ( red << 16 ) | ( green << 8 ) | blue;
        }


        /// <summary>
        /// RGB값을 그레이로 변환
        /// </summary>
        static public byte ToGray( byte r, byte g, byte b )
        {
            return GetGrayscaleTable().GetAt( r, g, b );
        }

        /// <summary>
        /// RGB값을 아주 연한 그레이로 변환
        /// </summary>
        static public byte ToLightGray( byte r, byte g, byte b )
        {
            // Halving and then adding 128 squeezes gray into 128..255, e.g. gray 100 gives 50+128
            // = 178 and gray 255 gives 127+128 = 255.
            byte gray = (byte) ( ( ToGray( r, g, b ) >> 1 ) + 128 );
            return (byte) ( ( gray >= 255 ) ? 255 : gray );
        }


        /// <summary>
        /// 그레이스케일 테이블을 얻는다.
        /// </summary>
        static public GrayscaleTable GetGrayscaleTable()
        {
            GrayscaleTable gt = GrayscaleTable.Instance;
            if( gt == null )
                throw new NullReferenceException( "instance는 Null 일 수 없다." );

            return gt;
        }

    }
}
