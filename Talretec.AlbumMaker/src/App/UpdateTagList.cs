namespace Talretec.AlbumMaker.App
{
    using System.Collections.Generic;
    using Talretec.Frame;
    using Talretec.Control;
    using Talretec.AlbumMaker.DataLogic;
    using Talretec.AlbumMaker.View;

    /// <summary>
    /// Update tag list: lists the tags of the selected photos in the tag panel, where RemoveTag
    /// reads the chosen ones.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Updator" />
    internal class UpdateTagList : Updator
    {
        /// <summary>
        /// Update.
        /// </summary>
        /// <param name="element">The tag list (ExtListBox).</param>
        public override void Update(object element)
        {
            // The tag panel belongs to the photo list page.
            if (AlbumMakerView.Instance.CurrentPageType != PageType.PhotoList)
            {
                return;
            }

            var tagList = element as ExtListBox;
            if (tagList == null)
            {
                return;
            }

            // Each tag once, in the order met over the selected photos.
            var tags = new List<string>();
            foreach (string id in AlbumMakerView.Instance.SelectedImageIds)
            {
                IEnumerable<string> imageTags = CatalogTransaction.Instance.GetTag(id);
                if (imageTags == null)
                {
                    continue;
                }

                foreach (string tag in imageTags)
                {
                    if (!tags.Contains(tag))
                    {
                        tags.Add(tag);
                    }
                }
            }

            // An unchanged list is left alone, so the tags chosen in it stay chosen.
            bool isSame = tagList.Items.Count == tags.Count;
            for (int i = 0; isSame && i < tags.Count; i++)
            {
                var item = tagList.Items[i] as ExtListBoxItem;
                isSame = item != null && item.Key == tags[i];
            }

            if (isSame)
            {
                return;
            }

            tagList.Items.Clear();
            foreach (string tag in tags)
            {
                tagList.Items.Add(new ExtListBoxItem(tag, tag));
            }
        }
    }
}
