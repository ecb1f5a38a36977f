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
	                    /* Text.Light	*/ Color.CreateFromRgb(0x1C, 0x3D, 0x62),
	                    /* Background.Light	*/ Color.CreateFromRgb(0xE3, 0xDC, 0xC1),
	                    /* Accent1	*/ Color.CreateFromRgb(0x31, 0x5F, 0x97),
	                    /* Accent2	*/ Color.CreateFromRgb(0xC7, 0x52, 0x52),
	                    /* Accent3	*/ Color.CreateFromRgb(0xE9, 0xAE, 0x2B),
	                    /* Accent4	*/ Color.CreateFromRgb(0x69, 0x9B, 0x37),
	                    /* Accent5	*/ Color.CreateFromRgb(0x35, 0x87, 0x91),
	                    /* Accent6	*/ Color.CreateFromRgb(0xCA, 0x56, 0xA7),
                        /* HyperLink */ Color.CreateFromRgb(0x00, 0x00, 0xFF),
                        /* Visted HyperLink */ Color.CreateFromRgb(0x80, 0x00, 0x80)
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
	                    /* Text.Light	*/ Color.CreateFromRgb(0x1F, 0x49, 0x7D),
	                    /* Background.Light	*/ Color.CreateFromRgb(0xEE, 0xEC, 0xE1),
	                    /* Accent1	*/ Color.CreateFromRgb(0x4F, 0x81, 0xBD),
	                    /* Accent2	*/ Color.CreateFromRgb(0xC0, 0x50, 0x4D),
	                    /* Accent3	*/ Color.CreateFromRgb(0x9B, 0xBB, 0x59),
	                    /* Accent4	*/ Color.CreateFromRgb(0x80, 0x64, 0xA2),
	                    /* Accent5	*/ Color.CreateFromRgb(0x4B, 0xAC, 0xC6),
	                    /* Accent6	*/ Color.CreateFromRgb(0xF7, 0x96, 0x46),
                        /* HyperLink */ Color.CreateFromRgb(0x00, 0x00, 0xFF),
                        /* Visted HyperLink */ Color.CreateFromRgb(0x80, 0x00, 0x80)
                        );

                return scheme;
            }
        }
    }
}
