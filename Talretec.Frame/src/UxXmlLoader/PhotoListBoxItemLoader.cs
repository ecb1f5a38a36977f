/*
 * Builds one photo list box item from XML. The itemId, source, label and labelHeight attributes
 * are kept as raw strings, each empty if absent. Create hands them to
 * LoaderUtil.CreatePhotoListBoxItem and then returns the base Create result.
 */
using System.Xml;
using Talretec.Control;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class PhotoListBoxItemLoader : UxXmlControlLoader
    {
        private string itemId = "";
        private string label = "";
        private string labelHeight = "";
        private string source = "";

        public PhotoListBoxItemLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "itemId")
            {
                itemId = attribute.Value;
            }
            else if (attribute.Name == "source")
            {
                source = attribute.Value;
            }
            else if (attribute.Name == "label")
            {
                label = attribute.Value;
            }
            else if (attribute.Name == "labelHeight")
            {
                labelHeight = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // Unlike the other control loaders here, this one passes no Command, so the item gets
            // no command from this loader.
            Element = LoaderUtil.CreatePhotoListBoxItem(itemId, source, label, labelHeight);
            return base.Create();
        }
    }
}
