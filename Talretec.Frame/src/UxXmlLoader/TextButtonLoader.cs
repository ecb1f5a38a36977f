/*
 * Builds a WPF Button directly, not through LoaderUtil. The caption attribute is looked up as a
 * resource string for the content, the base size and alignment settings are applied, and the
 * command is bound through CommandsManager.
 */
using System;
using System.IO;
using System.Xml;

using System.Xml.XPath;

using System.Windows;
using System.Windows.Controls;
using Talretec.Frame;
using Talretec.Frame.Manager;
using Talretec.Frame.Utility;
using Talretec.Frame.Core;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class TextButtonLoader : UxXmlControlLoader
    {
        private string caption;

        public TextButtonLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "caption")
            {
                caption = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // Important: Assigns the element to the object.
            Element = new Button();
            Button b = ((Button)Element);
            // caption is used as a resource key, not as display text, and it is null when the
            // attribute is absent.
            b.Content = StringsManager.Instance.GetResourceString(caption);

            // Size strings are parsed with the current culture, unlike SliderLoader. When the text
            // is empty, the button keeps its automatic size.
            if (!String.IsNullOrEmpty(Height))
                ((Button)Element).Height = Double.Parse(Height);

            if (!String.IsNullOrEmpty(Width))
                ((Button)Element).Width = Double.Parse(Width);

            ((Button)Element).VerticalAlignment = VertAlign;
            ((Button)Element).HorizontalAlignment = HorizAlign;

            // BindCommand receives the button and its type. When it returns null, the button's
            // Command stays unset.
            Input.ActorUICommand ac = CommandsManager.Instance.BindCommand(Command, ((Button)Element), typeof(Button));
            if(null != ac)
                ((Button)Element).Command = ac;

            return base.Create();
        }
    }
}
