/*
 * Holds the catalog's images in a public dictionary keyed by image Id, which CatalogDocument.Load
 * fills and CatalogDocument.Save writes out.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace Talretec.AlbumMaker.Model
{
    public sealed class Catalog
    {
#region Fields
        /// <summary>
        /// 카탈로그에 포함된 이미지 정보
        /// </summary>
        public Dictionary<string, Image> Images = new Dictionary<string, Image>();
#endregion
    }
}
