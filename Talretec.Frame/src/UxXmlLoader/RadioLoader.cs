/*
 * Builds a radio button from markup: caption and isChecked are kept as strings, and Create passes
 * them with the command to LoaderUtil.CreateRadio.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class RadioLoader : UxXmlControlLoader
    {
        string isChecked = "false";
        string caption;

        public RadioLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "isChecked")
            {
                isChecked = attribute.Value;
            }
            else if (attribute.Name == "caption")
            {
                caption = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // Boolean.Parse throws for an isChecked other than true or false; caption is null when
            // the attribute is absent.
            Element = LoaderUtil.CreateRadio(Command, caption, Boolean.Parse(isChecked), true, true);
            
            return base.Create();
        }
    }
}
