/*
 * Builds a toggle switch from XML. The isChecked and orientation attributes default to "false" and
 * "horizontal" and are passed unparsed, along with the inherited Command, to
 * LoaderUtil.CreateToggleSwitch. The new control becomes Element before the base Create result is
 * returned.
 */
using System;
using System.Xml;
using System.Windows.Controls;
using Talretec.Control;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ToggleSwitchLoader : UxXmlControlLoader
    {
        private string isChecked = "false";
        private string orientation = "horizontal";

        public ToggleSwitchLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "isChecked")
            {
                isChecked = attribute.Value;
            }
            else if (attribute.Name == "orientation")
            {
                orientation = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateToggleSwitch(Command, isChecked, orientation);
            return base.Create();
        }
    }
}
