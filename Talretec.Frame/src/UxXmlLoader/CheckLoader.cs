/*
 * Builds a checkbox from markup: LoadAttribute keeps caption and isChecked as strings, and Create
 * passes them with the command to LoaderUtil.CreateCheck.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class CheckLoader : UxXmlControlLoader
    {
        string caption;
        string isChecked = "false";

        public CheckLoader()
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
            
            // isChecked is parsed only here, so text other than true or false throws at Create.
            // caption is null when the attribute is absent.
            Element = LoaderUtil.CreateCheck(Command, caption, Boolean.Parse(isChecked), true, true);

            return base.Create();
        }
    }
}
