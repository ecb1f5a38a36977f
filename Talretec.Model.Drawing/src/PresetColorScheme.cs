using Talretec.Type;
using Talretec.Type.OpenXml;

namespace Talretec.Model.Drawing
{
    public static class PresetColorScheme
    {
        /// <summary>
        /// Creates a new scheme on every read, so callers may change the result without affecting
        /// later reads.
        /// </summary>
        public static ColorScheme DramezaDefault
        {
            get
            {
                // Arguments are positional in the order given by the inline labels; moving one
                // changes which slot it fills. The first two use system colors, so they follow the
                // current window settings instead of fixed RGB values.
                var scheme = ColorScheme.Create("DrawingMLWriter.Default",
	                    /* Text.Dark	*/ Color.WindowText,
	                    /* Background.Dark	*/ Color.Window,
	                    /* Text.Light	*/ Color.CreateFromRgb((byte)0x1C, (byte)0x3D, (byte)0x62),
	                    /* Background.Light	*/ Color.CreateFromRgb((byte)0xE3, (byte)0xDC, (byte)0xC1),
	                    /* Accent1	*/ Color.CreateFromRgb((byte)0x31, (byte)0x5F, (byte)0x97),
	                    /* Accent2	*/ Color.CreateFromRgb((byte)0xC7, (byte)0x52, (byte)0x52),
	                    /* Accent3	*/ Color.CreateFromRgb((byte)0xE9, (byte)0xAE, (byte)0x2B),
	                    /* Accent4	*/ Color.CreateFromRgb((byte)0x69, (byte)0x9B, (byte)0x37),
	                    /* Accent5	*/ Color.CreateFromRgb((byte)0x35, (byte)0x87, (byte)0x91),
	                    /* Accent6	*/ Color.CreateFromRgb((byte)0xCA, (byte)0x56, (byte)0xA7),
                        /* HyperLink */ Color.CreateFromRgb((byte)0x00, (byte)0x00, (byte)0xFF),
                        /* Visted HyperLink */ Color.CreateFromRgb((byte)0x80, (byte)0x00, (byte)0x80)
                        );
                
                return scheme;
            }
        }

        public static ColorScheme MsOffice2007Default
        {
            get
            {
                // Uses the same scheme name as DramezaDefault, so the name cannot tell the two
                // apart. The hyperlink colors are also the same in both; only the text-light,
                // background-light and accent values differ.
                var scheme = ColorScheme.Create("DrawingMLWriter.Default",
	                    /* Text.Dark	*/ Color.WindowText,
	                    /* Background.Dark	*/ Color.Window,
	                    /* Text.Light	*/ Color.CreateFromRgb((byte)0x1F, (byte)0x49, (byte)0x7D),
	                    /* Background.Light	*/ Color.CreateFromRgb((byte)0xEE, (byte)0xEC, (byte)0xE1),
	                    /* Accent1	*/ Color.CreateFromRgb((byte)0x4F, (byte)0x81, (byte)0xBD),
	                    /* Accent2	*/ Color.CreateFromRgb((byte)0xC0, (byte)0x50, (byte)0x4D),
	                    /* Accent3	*/ Color.CreateFromRgb((byte)0x9B, (byte)0xBB, (byte)0x59),
	                    /* Accent4	*/ Color.CreateFromRgb((byte)0x80, (byte)0x64, (byte)0xA2),
	                    /* Accent5	*/ Color.CreateFromRgb((byte)0x4B, (byte)0xAC, (byte)0xC6),
	                    /* Accent6	*/ Color.CreateFromRgb((byte)0xF7, (byte)0x96, (byte)0x46),
                        /* HyperLink */ Color.CreateFromRgb((byte)0x00, (byte)0x00, (byte)0xFF),
                        /* Visted HyperLink */ Color.CreateFromRgb((byte)0x80, (byte)0x00, (byte)0x80)
                        );

                return scheme;
            }
        }
    }
}
