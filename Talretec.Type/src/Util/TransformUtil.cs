/*
 * Geometry for rectangles drawn rotated about their own centers, with Y pointing down and positive
 * angles clockwise. Resize changes a rotated rectangle's size while its chosen corner stays at the
 * same screen point. Rotate moves a transformation's center around a pivot and adds to its angle.
 * CalcTotal scales a child's rectangle from the child space into the parent's rectangle and
 * rotates it by the parent's angle. Results are built on a Clone, and the integer rectangles are
 * rounded through CreateRect.
 */
namespace Talretec.Util {
    using System;
    using Talretec.Type;

    /// <summary>
    /// 回転した矩形・変形の計算を提供するクラス
    /// </summary>
    /// <remarks>
    /// 座標系はY軸が下向きで、正の角度は時計回りの回転です。矩形は中心を軸に回転して描かれます。
    /// </remarks>
    public static class TransformUtil {
        #region 型

        /// <summary>
        /// 大きさを変更するときに位置を固定する角
        /// </summary>
        public enum eScaleOriginStyle {
            /// <summary>左上</summary>
            LeftTop,
            /// <summary>右上</summary>
            RightTop,
            /// <summary>左下</summary>
            LeftBottom,
            /// <summary>右下</summary>
            RightBottom,
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 回転して描かれる矩形の大きさを、指定した角の画面上の位置を保ったまま変更します。
        /// </summary>
        /// <param name="rect">回転前の矩形</param>
        /// <param name="angle">矩形の中心を軸とする回転角度</param>
        /// <param name="newSize">回転前の新しい大きさ</param>
        /// <param name="fixedCorner">位置を固定する角</param>
        /// <returns>回転前の新しい矩形</returns>
        public static RectF Resize(RectF rect, Degree angle, SizeF newSize, eScaleOriginStyle fixedCorner) {
            Debug.AssertThrow(rect != null && angle != null && newSize != null, eErrorCode.ArgumentNull);

            // 固定する角の、中心からの位置（回転前）
            float oldX, oldY, newX, newY;
            // These are the fixed corner's offsets from the center before rotation, for the old
            // and the new size.
            GetCornerOffset(rect.Width, rect.Height, fixedCorner, out oldX, out oldY);
            GetCornerOffset(newSize.CX, newSize.CY, fixedCorner, out newX, out newY);

            // 固定する角の画面上の位置
            PointF center = rect.Center;
            // This is where that corner is actually drawn on screen.
            PointF screen = RotateAround(center.X + oldX, center.Y + oldY, center.X, center.Y, angle.Value);

            // 新しい中心 = 画面上の角の位置 - 回転した新しい角の位置
            PointF offset = RotateAround(newX, newY, 0, 0, angle.Value);
            // With rect (0, 0, 100, 50), angle 0, LeftTop and a new size of 200 x 100, the screen
            // corner is (0, 0) and the new offset is (-100, -50). The new center is (100, 50),
            // giving (0, 0, 200, 100).
            PointF newCenter = PointF.Create(screen.X - offset.X, screen.Y - offset.Y);
            return RectF.CreateFromCenter(newCenter, newSize.CX, newSize.CY);
        }

        /// <summary>
        /// 変形を指定した点を中心に回転します。
        /// </summary>
        /// <param name="transformation">変形</param>
        /// <param name="angle">回転角度</param>
        /// <param name="center">回転の中心</param>
        /// <returns>回転した新しい変形（矩形の中心を回転し、角度を加えます）</returns>
        public static Transformation Rotate(Transformation transformation, Degree angle, Point center) {
            Debug.AssertThrow(transformation != null && transformation.Rect != null, eErrorCode.ArgumentNull);
            Debug.AssertThrow(angle != null && center != null, eErrorCode.ArgumentNull);

            Rect rect = transformation.Rect;
            // Float division keeps the half-unit center of an odd-sized rectangle.
            PointF rectCenter = RotateAround(
                rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f, center.X, center.Y, angle.Value);

            Transformation result = transformation.Clone();
            // Only the position changes. Rotating rect (0, 0, 10, 10) by 90 degrees about (0, 0)
            // moves its center from (5, 5) to (-5, 5), giving (-10, 0, 10, 10).
            result.Rect  = CreateRect(rectCenter, rect.Width, rect.Height);
            // GetAngle treats a missing angle as 0 before adding.
            result.Angle = GetAngle(transformation) + angle;
            return result;
        }

        /// <summary>
        /// 子の座標空間で表された変形を、親の変形を通した変形に変換します。
        /// </summary>
        /// <param name="parent">親の変形</param>
        /// <param name="childSpace">子の座標空間（親の矩形に対応する範囲）</param>
        /// <param name="child">子の変形</param>
        /// <param name="childRect">子の矩形</param>
        /// <returns>
        /// 新しい変形。子の矩形を子の座標空間から親の矩形へ拡大縮小し、親の中心を軸に親の角度だけ回転し、
        /// 角度は親と子の和になります。
        /// </returns>
        public static Transformation CalcTotal(Transformation parent, Rect childSpace, Transformation child, Rect childRect) {
            Debug.AssertThrow(parent != null && parent.Rect != null, eErrorCode.ArgumentNull);
            Debug.AssertThrow(childSpace != null && child != null && childRect != null, eErrorCode.ArgumentNull);
            Debug.AssertThrow(childSpace.Width != 0 && childSpace.Height != 0, eErrorCode.zero_division);

            Rect parentRect = parent.Rect;
            // The float cast avoids integer division. A parent width of 200 over a child space
            // width of 100 gives 2.
            float scaleX = (float)parentRect.Width / childSpace.Width;
            float scaleY = (float)parentRect.Height / childSpace.Height;

            // 子の中心を親の座標に移す
            float centerX = parentRect.X + (childRect.X + childRect.Width / 2f - childSpace.X) * scaleX;
            float centerY = parentRect.Y + (childRect.Y + childRect.Height / 2f - childSpace.Y) * scaleY;

            // 親の中心を軸に回転する
            Degree parentAngle = GetAngle(parent);
            // The mapped center turns about the parent's center, here (110, 70), because the
            // parent is drawn rotated about its own center.
            PointF center = RotateAround(
                centerX, centerY,
                parentRect.X + parentRect.Width / 2f, parentRect.Y + parentRect.Height / 2f,
                parentAngle.Value);

            // The clone keeps the child's flip flags. Only Rect and Angle are replaced, so the
            // child object passed in stays unchanged.
            Transformation result = child.Clone();
            result.Rect  = CreateRect(center, childRect.Width * scaleX, childRect.Height * scaleY);
            result.Angle = parentAngle + GetAngle(child);
            return result;
        }

        /// <summary>
        /// 角の中心からの位置を取得します。
        /// </summary>
        private static void GetCornerOffset(float width, float height, eScaleOriginStyle corner, out float x, out float y) {
            // LeftTop and LeftBottom count as left, the other two as right. LeftTop and RightTop
            // count as top.
            bool left = corner == eScaleOriginStyle.LeftTop || corner == eScaleOriginStyle.LeftBottom;
            bool top  = corner == eScaleOriginStyle.LeftTop || corner == eScaleOriginStyle.RightTop;
            // For 100 x 50 and RightBottom, the offset is (50, 25).
            x = left ? -width / 2 : width / 2;
            y = top ? -height / 2 : height / 2;
        }

        /// <summary>
        /// 点を指定した中心で回転します。
        /// </summary>
        private static PointF RotateAround(float x, float y, float cx, float cy, float degree) {
            double rad = degree * Math.PI / 180.0;
            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);
            double dx  = x - cx;
            double dy  = y - cy;
            // This matches Transform2D.Rotate. At 90 degrees about the origin, (1, 0) goes to (0,
            // 1), which is clockwise when Y points down.
            return PointF.Create((float)(cx + dx * cos - dy * sin), (float)(cy + dx * sin + dy * cos));
        }

        /// <summary>
        /// 中心と大きさから整数の矩形を生成します。
        /// </summary>
        private static Rect CreateRect(PointF center, float width, float height) {
            // Each value is rounded on its own. A center X of 5.5 with width 3 gives X =
            // Round(4.0) = 4 and width 3.
            return Rect.Create(
                MathUtil.Round(center.X - width / 2),
                MathUtil.Round(center.Y - height / 2),
                MathUtil.Round(width),
                MathUtil.Round(height));
        }

        /// <summary>
        /// 変形の角度を取得します（nullは0度）。
        /// </summary>
        private static Degree GetAngle(Transformation transformation) {
            // Substituting 0 for a null angle lets Rotate and CalcTotal add angles without special
            // cases.
            return transformation.Angle ?? Degree.Create(0);
        }
        #endregion
    }
}
