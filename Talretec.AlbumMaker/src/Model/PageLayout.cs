using System;
using System.Collections.Generic;

namespace Talretec.AlbumMaker.Model
{
    /// <summary>
    /// 페이지 레이아웃입니다.
    /// </summary>
    public sealed class PageLayout
    {
        /// <summary>
        /// 배경 이미지 경로
        /// </summary>
        public String BackgroundImagePath;

        /// <summary>
        /// 프레임 이미지 ID
        /// </summary>
        public String FrameImageId;

        /// <summary>
        /// 사진 칸 레이아웃 리스트
        /// </summary>
        public List<ImageLayout> ImageLayouts = new List<ImageLayout>();

        /// <summary>
        /// 스티커 레이아웃 리스트
        /// </summary>
        public List<StickerLayout> StickerLayouts = new List<StickerLayout>();
    }
}
