/*
 * Holds the layout catalogue as three public dictionaries, for frame images, sticker images and
 * album layouts, each keyed by string and created empty with the object.
 */
#region 

using Talretec.Util;
using System.Collections.Generic;

#endregion

namespace Talretec.AlbumMaker.Model
{
    public sealed class Layouts
    {
        #region --- properties ---

        public Dictionary<string, FrameImage> FrameImages = new Dictionary<string, FrameImage>();

        public Dictionary<string, StickerImage> StickerImages = new Dictionary<string, StickerImage>();

        public Dictionary<string, AlbumLayout> AlbumLayouts = new Dictionary<string, AlbumLayout>();

        #endregion
    }
}
