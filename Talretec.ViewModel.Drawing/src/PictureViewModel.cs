/*
 * View model for a picture form: it lazily loads the bitmap to draw, reports an axis-aligned
 * bounding box, and hit-tests points against the rotated outline. The bitmap and the outline are
 * cached and cleared in Update when the model reports an Image or Transformation change, after the
 * base class has cleared its own Rect cache and raised its notification.
 */
using Talretec.Type;
using Talretec.Model.Drawing;
using Talretec.Presenter;
using Talretec.Util;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Geometry = System.Windows.Media.Geometry;
using LineSegment = System.Windows.Media.LineSegment;

namespace Talretec.ViewModel.Drawing
{
    public class PictureViewModel : FormViewModel
    {
        private Picture picture;
        private BitmapSource cachedImage;
        private Geometry cachedTransformOutline;
        #region 프로퍼티

        public override RectF Bounds
        {
            get
            {
                // Gives an axis-aligned box around the rotated picture by swapping width and
                // height within 45 degrees of a quarter turn. A 100 by 40 rect at 90 degrees gives
                // a 40 by 100 box around the same centre, while at 30 degrees it stays 100 by 40.
                // Both branches normalize a new rect, so the cached Rect is not altered.
                Degree tmpAngle = Angle;

                // 박스의 각 변이 축에 평행하도록 normalize된 사각형
                if ((45 <= tmpAngle.Value && tmpAngle.Value < 135)
                || (225 <= tmpAngle.Value && tmpAngle.Value < 315))
                {
                    RectF tmpRect = RectF.CreateFromCenter(Rect.Center, Rect.Height, Rect.Width);
                    tmpRect.Normalize();
                    return tmpRect;
                }

                RectF resultRect = Rect.Clone();
                resultRect.Normalize();
                return resultRect;
            }
        }

        private Picture Picture
        {
            get { return picture; }
            // A new picture invalidates the loaded bitmap.
            set { Debug.AssertThrow(value != null); picture = value; cachedImage = null; }
        }

        public BitmapSource Image
        {
            get
            {
                // Loads from StreamSourcePath when the source is embedded and from PathName
                // otherwise, decodes through PixelsUtil and caches the BitmapSource. With no
                // ImageSource, or when any step throws, the cache stays null and the load is tried
                // again on the next read.
                if (cachedImage == null)
                {
                    try
                    {
                        if (Picture.Image.ImageSource != null)
                        {
                            Stream tmpStream;
                            if (Picture.Image.ImageSource.Embed == true)
                            {
                                tmpStream = Stream.Load(Picture.Image.ImageSource.StreamSourcePath);
                            }
                            else
                            {
                                tmpStream = Stream.Load(Picture.Image.ImageSource.PathName);
                            }
                            Pixels pixels = PixelsUtil.Load(tmpStream);
                            cachedImage = PixelsUtil.PixelsToBitmapSource(pixels);
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
                return cachedImage;
            }
        }

        /// <summary>
        /// Built in the transformation's own units, not the render units of Rect: the rectangle's
        /// corners are rotated about its centre by the angle (0 when absent), joined LeftTop,
        /// RightTop, RightBottom, LeftBottom and closed. It is null when there is no rectangle.
        /// </summary>
        private Geometry TransformOutline
        {
            get
            {
                if (Transformation.Rect == null)
                {
                    return null;
                }
                if (cachedTransformOutline == null)
                {
                    Transform2D tmpTransform = Transform2D.Create();
                    tmpTransform.Rotate(Transformation.Angle == null ? Degree.Create(0) : Transformation.Angle, Transformation.Rect.Center.X, Transformation.Rect.Center.Y);
                    Point tmpLeftTop = tmpTransform.GetTransformPoint(Transformation.Rect.LeftTop);
                    Point tmpRightTop = tmpTransform.GetTransformPoint(Transformation.Rect.RightTop);
                    Point tmpLeftBottom = tmpTransform.GetTransformPoint(Transformation.Rect.LeftBottom);
                    Point tmpRightBottom = tmpTransform.GetTransformPoint(Transformation.Rect.RightBottom);
                    LineSegment tmpLineSegment1 = new LineSegment();
                    tmpLineSegment1.Point = new System.Windows.Point(tmpRightTop.X, tmpRightTop.Y);
                    LineSegment tmpLineSegment2 = new LineSegment();
                    tmpLineSegment2.Point = new System.Windows.Point(tmpRightBottom.X, tmpRightBottom.Y);
                    LineSegment tmpLineSegment3 = new LineSegment();
                    tmpLineSegment3.Point = new System.Windows.Point(tmpLeftBottom.X, tmpLeftBottom.Y);
                    PathSegmentCollection tmpPathSegmentCollection = new PathSegmentCollection();
                    tmpPathSegmentCollection.Add(tmpLineSegment1);
                    tmpPathSegmentCollection.Add(tmpLineSegment2);
                    tmpPathSegmentCollection.Add(tmpLineSegment3);
                    PathFigure tmpPathFigure = new PathFigure();
                    tmpPathFigure.StartPoint = new System.Windows.Point(tmpLeftTop.X, tmpLeftTop.Y);
                    tmpPathFigure.Segments = tmpPathSegmentCollection;
                    tmpPathFigure.IsClosed = true;
                    PathFigureCollection tmpPathFigureCollection = new PathFigureCollection();
                    tmpPathFigureCollection.Add(tmpPathFigure);
                    cachedTransformOutline = new System.Windows.Media.PathGeometry(tmpPathFigureCollection);
                }
                return cachedTransformOutline;
            }
        }

        #endregion

        /// <summary>
        /// The base constructor registers the observer before the picture is stored.
        /// </summary>
        private PictureViewModel(Picture pic, FormUnitConverter converter)
            : base(pic, converter)
        {
            Debug.AssertThrow(!(pic == null));
            Picture = pic;
        }

        /// <summary>
        /// The copy shares the Picture; its bitmap and outline caches start empty and are rebuilt
        /// on first use.
        /// </summary>
        private PictureViewModel(PictureViewModel other)
            : base(other)
        {
            Picture = other.Picture;
        }

        public static PictureViewModel Create(Picture pic, FormUnitConverter converter)
        {
            return new PictureViewModel(pic, converter);
        }

        public override FormViewModel Clone()
        {
            return new PictureViewModel(this);
        }

        public override void Dispose()
        {
            // The base runs first, so observation stops before the bitmap is released.
            base.Dispose();
            cachedImage = null;
        }

        public override void Update(ObserverArg arg)
        {
            base.Update(arg);
            if (arg.Name == "Transformation")
            {
                cachedTransformOutline = null;
            }
            // An Image change drops the outline as well as the bitmap.
            if (arg.Name == "Image")
            {
                cachedImage = null;
                cachedTransformOutline = null;
            }
        }

        public override bool Contains(int x, int y)
        {
            // x and y are tested against the outline in the transformation's units, not render
            // units. Without a rectangle no point is inside, which also keeps FillContains from
            // being called on a null outline.
            if (Transformation.Rect == null)
            {
                return false;
            }
            return TransformOutline.FillContains(new System.Windows.Point(x, y));
        }
    }
}
