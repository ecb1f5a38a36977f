using System.Collections.Generic;

namespace Talretec.AlbumMaker.Model
{
    /// <summary>
    /// 앨범 페이지 모델 클래스 입니다.
    /// </summary>
    public sealed class Page
    {
        #region Constructors

        /// <summary>
        /// MappingInfos starts empty and BackgroundImagePath unset.
        /// </summary>
        public Page(string albumLayoutId, int pageLayoutIndex)
        {
            AlbumLayoutId = albumLayoutId;
            // Presumably an index into the album layout's pages; this class doesn't check its
            // range.
            PageLayoutIndex = pageLayoutIndex;
        }
        #endregion

        #region Members
        /// <summary>
        /// 앨범 레이아웃 ID
        /// </summary>
        public string AlbumLayoutId;

        /// <summary>
        /// 페이지 레이아웃의 인덱스
        /// </summary>
        public int PageLayoutIndex;

        /// <summary>
        /// 페이지 배경 이미지 경로
        /// </summary>
        public string BackgroundImagePath;

        /// <summary>
        /// 페이지에 배치된 레이아웃 정보 목록
        /// </summary>
        public List<MappingInfo> MappingInfos = new List<MappingInfo>();
        #endregion
    }
}
