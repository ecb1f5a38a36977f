namespace Talretec.AlbumMaker.Model
{
    /// <summary>
    /// 스티커 레이아웃입니다.
    /// </summary>
    public sealed class StickerLayout
    {
        #region Constructors

        /// <summary>
        /// 요구되는 객체로 초기화합니다.
        /// </summary>
        /// <param name="layoutInfo">레이아웃 정보</param>

        public StickerLayout(LayoutInfo layoutInfo)
        {
            // StickerId is left unset and must be assigned separately.
            this.LayoutInfo = layoutInfo;
        }
        #endregion

        #region Members
        /// <summary>
        /// 레이아웃 정보
        /// </summary>
        public LayoutInfo LayoutInfo;

        /// <summary>
        /// 스티커 ID
        /// </summary>
        public string StickerId;
        #endregion
    }
}
