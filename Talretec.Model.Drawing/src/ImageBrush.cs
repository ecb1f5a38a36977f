using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 그림을 이용하여 배경 무늬 지정
    /// </summary>
    public sealed class ImageBrush : Brush, IDisposable
    {
        /// <summary>
        /// Fixed per class, so code can tell brushes apart by it without a type test.
        /// </summary>
        public eBrushType Type { get { return eBrushType.image; } }
        public BinarySource ImageSource { get; set; }
        public ImageEffects ImageEffects { get; set; }
        /// <summary>
        /// Every field below is nullable or a reference, so unset means not given, not zero.
        /// </summary>
        public eBlipState? State { get; set; }
        public eTileStyle? Style { get; set; }
        /// <summary>문서 해상도에 따른 그림 타일 수평 좌표 이동값, EMU</summary>
        public int? TileXOffset { get; set; }
        /// <summary>문서 해상도에 따른 그림 타일 수직 좌표 이동값, EMU</summary>
        public int? TileYOffset { get; set; }
        /// <summary>문서 해상도에 따른 그림 타일 확장, 축소 비율</summary>
        public float? TileXScale { get; set; }
        /// <summary>문서 해상도에 따른 그림 타일 확장, 축소 비율</summary>
        public float? TileYScale { get; set; }
        public eRectAlign? TileAlign { get; set; }
        /// <summary>타일링 이미지가 채워질 배경 도형의 채움 영역</summary>
        public OffsetRect FillRect { get; set; }
        public OffsetRect SrcRect { get; set; }
        public bool? RotationStyle { get; set; }
        public int? Dpi { get; set; }

        private ImageBrush() { }
        public static ImageBrush Create()
        {
            return new ImageBrush();
        }
        /// <summary>
        /// Makes a brush that stretches the image to fill the shape.
        /// </summary>
        public static ImageBrush CreateStretch(BinarySource imageSource)
        {
            ImageBrush i = Create();
            i.ImageSource = imageSource;
            i.Style = eTileStyle.stretch;
            return i;
        }
        /// <summary>
        /// Makes a brush that tiles the image, using the none tile style.
        /// </summary>
        public static ImageBrush CreateTile(BinarySource imageSource)
        {
            ImageBrush i = Create();
            i.ImageSource = imageSource;
            i.Style = eTileStyle.none;
            return i;
        }
        /// <summary>
        /// Disposing gives up this brush's share of the image by lowering the source's reference
        /// count by one.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (ImageSource != null)
            {
                // A second Dispose lowers the count again, so call it only once per brush.
                --ImageSource.RefCount;
            }
            if (ImageEffects != null)
            {
                // A picture used as a fill overlay also holds a share of an image, so it is
                // released along with this one.
                FillOverlay fillOverlay = ImageEffects[eEffectType.fillOverlay] as FillOverlay;
                if (fillOverlay != null)
                {
                    ImageBrush imgBrush = fillOverlay.Brush as ImageBrush;
                    if (imgBrush != null)
                    {
                        ((IDisposable)imgBrush).Dispose();
                    }
                }
            }
        }
    }
}
