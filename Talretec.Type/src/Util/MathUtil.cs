/*
 * Static helpers for numbers, angles and rectangles. Abs, Max, Min and Round wrap System.Math, and
 * the two Clamp overloads are extension methods. ConstraintMinDistanceAngle shifts a target angle
 * by whole turns toward a start angle. GetRect applies ratio offsets to a base rectangle,
 * GetOffsetRect computes them back, and the integer GetRect goes through the float one and then
 * rounds. ConstraintRect shrinks a rectangle about its center until its rotated bounding box fits
 * inside a bound.
 */
namespace Talretec.Util {
    using System;
    using Talretec.Type;

    /// <summary>
    /// 数値・矩形の計算を提供するクラス
    /// </summary>
    public static class MathUtil {
        #region 数値

        /// <summary>
        /// 絶対値を取得します。
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>絶対値</returns>
        public static float Abs(float value) {
            return Math.Abs(value);
        }

        /// <summary>
        /// 値を範囲内に収めます。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <returns>範囲内に収めた値</returns>
        public static float Clamp(this float value, float min, float max) {
            // The min test runs first. Clamp(12, 0, 10) gives 10 and Clamp(-3, 0, 10) gives 0. For
            // the float overload, a NaN value fails both comparisons and is returned unchanged.
            return value < min ? min : (max < value ? max : value);
        }

        /// <summary>
        /// 値を範囲内に収めます。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <returns>範囲内に収めた値</returns>
        public static int Clamp(this int value, int min, int max) {
            return value < min ? min : (max < value ? max : value);
        }

        /// <summary>
        /// 大きい方の値を取得します。
        /// </summary>
        public static float Max(float a, float b) {
            return Math.Max(a, b);
        }

        /// <summary>
        /// 大きい方の値を取得します。
        /// </summary>
        public static int Max(int a, int b) {
            return Math.Max(a, b);
        }

        /// <summary>
        /// 小さい方の値を取得します。
        /// </summary>
        public static float Min(float a, float b) {
            return Math.Min(a, b);
        }

        /// <summary>
        /// 四捨五入して整数にします。
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>四捨五入した値（0.5は0から遠い方へ丸めます）</returns>
        public static int Round(float value) {
            // 2.5 rounds to 3 and -2.5 to -3, unlike the default banker's rounding, which gives 2
            // for 2.5.
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region 角度

        /// <summary>
        /// 2つの角度の差が180度以内になるよう、目標の角度を360度単位で調整します。
        /// </summary>
        /// <param name="from">開始の角度</param>
        /// <param name="to">目標の角度（調整されます）</param>
        /// <remarks>
        /// 例：開始が350度、目標が10度の場合、目標は370度になります。
        /// </remarks>
        public static void ConstraintMinDistanceAngle(ref float from, ref float to) {
            // The first loop brings the difference to at most 180 and the second to at least -180.
            // For from = 10 and to = 350, the difference 340 gives to = -10. A difference of
            // exactly ±180 is left as is, and from is never changed.
            while (180f < to - from) {
                to -= 360f;
            }
            while (to - from < -180f) {
                to += 360f;
            }
        }
        #endregion

        #region 矩形

        /// <summary>
        /// 基準の矩形にオフセットを適用した矩形を取得します。
        /// </summary>
        /// <param name="offset">各辺からのオフセット（比率、nullの辺は0）</param>
        /// <param name="rect">基準の矩形</param>
        /// <returns>オフセットを適用した矩形</returns>
        public static RectF GetRect(OffsetRect offset, RectF rect) {
            Debug.AssertThrow(offset != null && rect != null, eErrorCode.ArgumentNull);
            // A null side counts as no inset on that edge.
            float left   = offset.Left ?? 0;
            float top    = offset.Top ?? 0;
            float right  = offset.Right ?? 0;
            float bottom = offset.Bottom ?? 0;
            // For rect (0, 0, 100, 50) with left 0.1, top 0, right 0.2 and bottom 0.5, the result
            // is (10, 0, 70, 25).
            return RectF.Create(
                rect.X + left * rect.Width,
                rect.Y + top * rect.Height,
                rect.Width * (1 - left - right),
                rect.Height * (1 - top - bottom));
        }

        /// <summary>
        /// 基準の矩形にオフセットを適用した矩形を取得します。
        /// </summary>
        /// <param name="offset">各辺からのオフセット（比率、nullの辺は0）</param>
        /// <param name="rect">基準の矩形</param>
        /// <returns>オフセットを適用した矩形（四捨五入）</returns>
        public static Rect GetRect(OffsetRect offset, Rect rect) {
            // Only rect is checked here, because the float overload checks offset.
            Debug.AssertThrow(rect != null, eErrorCode.ArgumentNull);
            RectF result = GetRect(offset, RectF.Create(rect.X, rect.Y, rect.Width, rect.Height));
            // Each component is rounded on its own. X = 0.5 and width = 0.5 become 1 and 1, giving
            // a right edge of 2 where the float right edge was 1.0.
            return Rect.Create(Round(result.X), Round(result.Y), Round(result.Width), Round(result.Height));
        }

        /// <summary>
        /// 外側の矩形に対する内側の矩形のオフセットを取得します。
        /// </summary>
        /// <param name="outer">外側の矩形</param>
        /// <param name="inner">内側の矩形</param>
        /// <returns>外側の矩形の各辺からのオフセット（比率）</returns>
        /// <remarks>
        /// <see cref="GetRect(OffsetRect, RectF)"/>の逆の計算です。
        /// </remarks>
        public static OffsetRect GetOffsetRect(RectF outer, RectF inner) {
            Debug.AssertThrow(outer != null && inner != null, eErrorCode.ArgumentNull);
            // Both ratios divide by the outer size, so a zero width or height is rejected before
            // dividing.
            Debug.AssertThrow(outer.Width != 0 && outer.Height != 0, eErrorCode.zero_division);
            // This reverses the GetRect example: outer (0, 0, 100, 50) and inner (10, 0, 70, 25)
            // give left 0.1, top 0, right 20 / 100 = 0.2 and bottom 25 / 50 = 0.5.
            return OffsetRect.Create(
                (inner.Left - outer.Left) / outer.Width,
                (inner.Top - outer.Top) / outer.Height,
                (outer.Right - inner.Right) / outer.Width,
                (outer.Bottom - inner.Bottom) / outer.Height);
        }

        /// <summary>
        /// 矩形を回転させたときに境界の矩形に内接するよう、中心と縦横比を保って縮小します。
        /// </summary>
        /// <param name="bound">境界の矩形</param>
        /// <param name="rect">対象の矩形</param>
        /// <param name="angle">対象の矩形の中心を軸とする回転角度</param>
        /// <returns>縮小した矩形（収まっている場合は同じ大きさの新しい矩形）</returns>
        public static RectF ConstraintRect(RectF bound, RectF rect, Degree angle) {
            Debug.AssertThrow(bound != null && rect != null && angle != null, eErrorCode.ArgumentNull);
            double rad = angle.Value * Math.PI / 180.0;
            // Absolute values are used because an angle and its mirror have the same bounding box.
            // At 90 degrees cos is 0 and sin is 1, which swaps the extents.
            double cos = Math.Abs(Math.Cos(rad));
            double sin = Math.Abs(Math.Sin(rad));
            // Absolute sizes keep the extents positive even when Width or Height is negative.
            double halfWidth  = Math.Abs(rect.Width) / 2.0;
            double halfHeight = Math.Abs(rect.Height) / 2.0;

            // 回転後の外接矩形の半分の大きさ
            double rotatedHalfWidth  = halfWidth * cos + halfHeight * sin;
            // A 100 x 50 rectangle at 90 degrees has half-extents of 25 wide and 50 tall. At 45
            // degrees both are 75 * 0.707, about 53.
            double rotatedHalfHeight = halfWidth * sin + halfHeight * cos;

            // 中心から境界までの距離
            PointF center = rect.Center;
            // Min and Max of the edges let a bound with swapped edges work. Because shrinking
            // about the center is symmetric, only the nearer side matters. A center outside the
            // bound gives a negative distance.
            double availWidth  = Math.Min(center.X - Math.Min(bound.Left, bound.Right), Math.Max(bound.Left, bound.Right) - center.X);
            double availHeight = Math.Min(center.Y - Math.Min(bound.Top, bound.Bottom), Math.Max(bound.Top, bound.Bottom) - center.Y);

            // Starting at 1 means the rectangle is never enlarged.
            double ratio = 1.0;
            // A zero extent is skipped so it is never used as a divisor.
            if (0 < rotatedHalfWidth) {
                ratio = Math.Min(ratio, availWidth / rotatedHalfWidth);
            }
            if (0 < rotatedHalfHeight) {
                ratio = Math.Min(ratio, availHeight / rotatedHalfHeight);
            }
            // A negative ratio can only come from a center outside the bound, and it becomes 0,
            // which gives a zero-size rectangle at the center.
            ratio = Math.Max(ratio, 0);
            // For bound (0, 0, 100, 100) with a 100 x 50 rectangle centered at (80, 50) and
            // rotated 90 degrees, availWidth is 20 and 20 / 25 = 0.8, so the result is 80 x 40.
            // The signed original size is scaled, so a negative Width or Height keeps its sign.
            return RectF.CreateFromCenter(center, (float)(rect.Width * ratio), (float)(rect.Height * ratio));
        }
        #endregion
    }
}
