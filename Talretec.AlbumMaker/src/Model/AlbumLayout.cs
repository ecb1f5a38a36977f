#region Using Directives

using System.Collections.Generic;

#endregion

namespace Talretec.AlbumMaker.Model
{
    /// <summary>
    /// 앨범 레이아웃 클래스
    /// </summary>
    public sealed class AlbumLayout
    {
#region Properties
        /// <summary>
        /// 레이아웃을 구분하기 위한 아이디
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// 레이아웃의 이름
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 대표이미지
        /// </summary>
        public string ThumbnailImagePath { get; private set; }

        /// <summary>
        /// 페이지의 폭
        /// </summary>
        public double PageWidth { get; private set; }

        /// <summary>
        /// 페이지의 높이
        /// </summary>
        public double PageHeight { get; private set; }

        /// <summary>
        /// 페이지 레이아웃 목록
        /// </summary>
        public List<PageLayout> PageLayouts = new List<PageLayout>();
#endregion

#region Constructor
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="id">아이디</param>
        /// <param name="name">이름</param>
        /// <param name="thumbnailImagePath">대표이미지 경로</param>
        /// <param name="pageWidth">페이지의 폭</param>
        /// <param name="pageHeight">페이지의 높이</param>
        public AlbumLayout(string id, string name, string thumbnailImagePath, double pageWidth, double pageHeight)
        {
            // All values are fixed at construction; only PageLayouts can be replaced afterwards.
            Id = id;
            Name = name;
            ThumbnailImagePath = thumbnailImagePath;
            PageWidth = pageWidth;
            // Width and height come straight from the layout file; no range checks are made here.
            PageHeight = pageHeight;
        }
#endregion
    }
}
