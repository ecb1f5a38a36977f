/*
 * Builds a photo list box from XML. Nine layout and behavior attributes are captured as raw
 * strings, each starting from its field default. Child item loaders are created first so their
 * items can be passed, together with the settings, to LoaderUtil.CreatePhotoListBox.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;
using Talretec.Control;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class PhotoListBoxLoader : UxXmlControlLoader
    {
        /// <summary>
        /// Defaults apply when an attribute is absent, for example 50 by 50 items with margin
        /// "0,5,0,5" and vertical orientation. Values are passed on as text, with no parsing here.
        /// </summary>
        private string itemStyle = "";
        private string selectionMode = "";
        private string autoScroll = "false";
        private string isEnableToggle = "true";
        private string itemWidth = "50";
        private string itemHeight = "50";
        private string itemMargin = "0,5,0,5";
        private string isRemovableItem = "false";
        private string orientation = "vertical";

        public PhotoListBoxLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "itemStyle")
            {
                itemStyle = attribute.Value;
            }
            else if (attribute.Name == "selectionMode")
            {
                selectionMode = attribute.Value;
            }
            else if (attribute.Name == "autoScroll")
            {
                autoScroll = attribute.Value;
            }
            else if (attribute.Name == "isEnableToggle")
            {
                isEnableToggle = attribute.Value;
            }
            else if (attribute.Name == "itemWidth")
            {
                itemWidth = attribute.Value;
            }
            else if (attribute.Name == "itemHeight")
            {
                itemHeight = attribute.Value;
            }
            else if (attribute.Name == "itemMargin")
            {
                itemMargin = attribute.Value;
            }
            else if (attribute.Name == "isRemovableItem")
            {
                isRemovableItem = attribute.Value;
            }
            else if (attribute.Name == "orientation")
            {
                orientation = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            ObservableCollection<PhotoListBoxItem> items = new ObservableCollection<PhotoListBoxItem>();
            // Each child loader's Create runs in LoaderList order. Null results are skipped, so a
            // child that yields nothing adds no item.
            foreach (ControlLoader loader in LoaderList)
            {
                object item = loader.Create();
                if (item != null)
                {
                    items.Add(item as PhotoListBoxItem);
                }
            }

            // The argument order differs from the field order: items sit between itemMargin and
            // isRemovableItem. Keep this call in step with the CreatePhotoListBox parameter list
            // when adding settings.
            Element = LoaderUtil.CreatePhotoListBox(Command, itemStyle, selectionMode, autoScroll, isEnableToggle, itemWidth, itemHeight, itemMargin, items, isRemovableItem, orientation);

            return base.Create();
        }
    }
}
