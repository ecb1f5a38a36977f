/*
 * Builds a progress control with the command through LoaderUtil.CreateProgress. It reads no
 * attributes of its own, so only the base loader's attributes apply.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ProgressLoader : UxXmlControlLoader
    {
        public ProgressLoader()
        {
            Type = UxXmlLoaderType.Control;
        }
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            return base.LoadAttribute(attribute);
        }
        public override object Create()
        {
            Element = LoaderUtil.CreateProgress(Command);

            return base.Create();
        }
    }
}
