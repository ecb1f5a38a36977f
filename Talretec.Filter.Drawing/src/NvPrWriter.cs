/*
 * Writes the non-visual property elements that connection and picture writers share, taking the
 * common fields from the given Form.
 */
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Filter.Drawing
{
    internal static class NvPrWriter
    {
        /// <summary>
        /// descr and hidden are written only when they are set, while id and name are written every
        /// time.
        /// </summary>
        public static void WriteCNvPr(XmlWriter writer, string prefix, Form form)
        {
            Debug.AssertThrow(form != null, eErrorCode.Precondition);

            writer.StartElement(prefix, "cNvPr");
            {
                // cNvPr.descr
                if (form.Desc != null)
                    writer.Attrib("descr", form.Desc);

                // cNvPr.hidden
                if (form.Hidden != null)
                    writer.Attrib("hidden", TypeConverter.ToString(form.Hidden.Value));

                // cNvPr.id
                writer.Attrib("id", TypeConverter.ToString(form.Id));

                // cNvPr.name
                writer.Attrib("name", form.Name);
            }
            writer.EndElement();
        }

        /// <summary>
        /// Writes an empty nvPr element; form is only asserted and never read.
        /// </summary>
        public static void WriteNvPr(XmlWriter writer, string prefix, Form form)
        {
            Debug.AssertThrow(form != null, eErrorCode.Precondition);

            writer.StartElement(prefix, "nvPr");
            {
            }
            writer.EndElement();
        }
    }
}
