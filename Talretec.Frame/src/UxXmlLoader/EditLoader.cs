/*
 * Builds a text-entry control from markup. Every attribute, numeric and boolean ones included, is
 * kept as a raw string with a default and passed unparsed to LoaderUtil.CreateEdit, so any parsing
 * or checking is left to that call.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class EditLoader : UxXmlControlLoader
    {
        string text = String.Empty;
        /// <summary>
        /// When an attribute is missing, these defaults give font size 15.0, an enabled,
        /// non-password, non-numeric edit, range 0 to 100 and a length limit of 255.
        /// </summary>
        string fontSize = "15.0";
        string isEnabled = "true";
        string isPassword = "false";
        string isNumeric = "false";
        string minimum = "0";
        string maximum = "100";
        string limitLength = "255";

        public EditLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        /// <summary>
        /// Names not listed here reach only the base loader, which also receives the recognised
        /// ones.
        /// </summary>
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "isPassword")
            {
                isPassword = attribute.Value;
            }
            else if (attribute.Name == "text")
            {
                text = attribute.Value;
            }
            else if (attribute.Name == "fontSize")
            {
                fontSize = attribute.Value;
            }
            else if (attribute.Name == "isEnabled")
            {
                isEnabled = attribute.Value;
            }
            else if (attribute.Name == "isNumeric")
            {
                isNumeric = attribute.Value;
            }
            else if (attribute.Name == "minimum")
            {
                minimum = attribute.Value;
            }
            else if (attribute.Name == "maximum")
            {
                maximum = attribute.Value;
            }
            else if (attribute.Name == "limitLength")
            {
                limitLength = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // All values are strings, so the argument order has to match CreateEdit's parameters
            // exactly; two swapped values would still compile.
            Element = LoaderUtil.CreateEdit(Command, text, fontSize, isEnabled, isPassword,
                                    isNumeric, minimum, maximum, limitLength);

            return base.Create();
        }
    }
}
