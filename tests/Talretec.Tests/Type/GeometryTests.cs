/*
 * These tests fix the geometry arithmetic. Degree values wrap into [0, 360), and Degree equality
 * tolerates null. Rect and RectF are built from a centre, normalised, merged and hit-tested.
 * OffsetRect edge fractions are applied and inverted through MathUtil. A rotated rect is fitted
 * into a bound, and a pair of angles is moved onto the shorter arc.
 */
namespace Talretec.Tests.TypeUtil {
    using Talretec.Type;
    using Talretec.Util;
    using Xunit;

    /// <summary>
    /// 矩形・オフセット・角度の計算の規則
    /// </summary>
    public class GeometryTests {
        /// <summary>
        /// Each case wraps by whole turns: -10 becomes 350, 370 becomes 10 and 360 becomes 0. A
        /// tiny negative value must land on 0, not 360, because the second assertion excludes 360.
        /// </summary>
        [Theory]
        [InlineData(-10f, 350f)]
        [InlineData(370f, 10f)]
        [InlineData(360f, 0f)]
        [InlineData(-0.00001f, 0f)]
        public void DegreeIsNormalisedToZeroTo360(float value, float expected) {
            Assert.Equal(expected, Degree.Create(value).Value, 3);
            Assert.True(0 <= Degree.Create(value).Value && Degree.Create(value).Value < 360);
        }

        [Fact]
        public void DegreeOperatorsNormaliseAndCompareByValue() {
            // 10 - 20 = -10 wraps to 350, 350 + 20 = 370 wraps to 10, and negating 90 gives -90,
            // which wraps to 270.
            Assert.True(Degree.Create(10) - Degree.Create(20) == Degree.Create(350));
            Assert.True(Degree.Create(350) + Degree.Create(20) == Degree.Create(10));
            Assert.True(-Degree.Create(90) == Degree.Create(270));
            // The comparison operators accept a null Degree without throwing: null equals null,
            // and any real value differs from it.
            Degree none = null;
            Assert.True(none == null);
            Assert.True(Degree.Create(0) != none);
        }

        [Fact]
        public void RectCreateFromCenterAndNormalize() {
            // The worked example of the 90-degree document turn: 400x300 turns into 300x400 at (50,-50).
            Rect doc = Rect.Create(0, 0, 400, 300);
            // The document's centre is (200,150), so a 300x400 rect centred there starts at
            // (200-150, 150-200) = (50,-50).
            Rect turned = Rect.CreateFromCenter(doc.Center, 300, 400);
            Assert.True(turned == Rect.Create(50, -50, 300, 400));

            // A negative width (mirroring) is normalised by moving X; the clone keeps the original.
            Rect mirrored = Rect.Create(100, 10, -40, 20);
            Rect normalized = mirrored.Clone();
            // Normalize works in place: X becomes 100 + (-40) = 60 and the width becomes 40, while
            // the clone leaves the original at -40.
            normalized.Normalize();
            Assert.True(normalized == Rect.Create(60, 10, 40, 20));
            Assert.Equal(-40, mirrored.Width);
            Assert.True(mirrored != normalized);
        }

        [Fact]
        public void RectFUnionGrowsInPlaceAndContainsIsInclusive() {
            RectF a = RectF.Create(0, 0, 10, 10);
            RectF dest = a.Clone();
            // The union of (0,0,10,10) and (20,-5,5,5) spans left 0, top -5, right 25 and bottom
            // 10, which gives 25x15. Only dest grows.
            dest.Union(RectF.Create(20, -5, 5, 5));
            Assert.Equal(new[] { 0f, -5f, 25f, 15f }, new[] { dest.X, dest.Y, dest.Width, dest.Height });
            Assert.Equal(10f, a.Width);
            // The right edge x = 10 counts as inside, while 10.5 lies beyond it.
            Assert.True(a.Contains(10, 0));
            Assert.False(a.Contains(10.5f, 5));
        }

        [Fact]
        public void OffsetRectAppliesAndInvertsAsEdgeFractions() {
            RectF view = RectF.Create(100, 50, 200, 100);
            OffsetRect crop = OffsetRect.Create(0.25f, 0.5f, 0.125f, 0.25f);
            // The four fractions are left, top, right and bottom. X = 100 + 0.25·200 = 150, Y = 50
            // + 0.5·100 = 100, width = 200·(1-0.25-0.125) = 125, height = 100·(1-0.5-0.25) = 25.
            RectF inner = MathUtil.GetRect(crop, view);
            Assert.Equal(new[] { 150f, 100f, 125f, 25f }, new[] { inner.X, inner.Y, inner.Width, inner.Height });

            // GetOffsetRect inverts GetRect, recovering the same fractions from the outer and
            // inner rects.
            OffsetRect back = MathUtil.GetOffsetRect(view, inner);
            Assert.True(back == crop);

            // The int form rounds; the "no crop" check compares by value.
            Rect pixels = MathUtil.GetRect(OffsetRect.Create(0.25f, 0, 0.25f, 0), Rect.Create(0, 0, 3, 3));
            // The left offset 0.75 rounds to 1, and the remaining width 1.5 comes out as 2.
            Assert.True(pixels == Rect.Create(1, 0, 2, 3));
            Assert.True(OffsetRect.Create(0, 0, 0, 0) == OffsetRect.Create(0, 0, 0, 0).Clone());
            // Comparing an OffsetRect with null returns false rather than throwing.
            Assert.False(OffsetRect.Create(0, 0, 0, 0) == null);
        }

        [Fact]
        public void ConstraintRectShrinksTheRotatedRectIntoTheBound() {
            // A 100x100 square turned by 45 degrees needs 141.4 units, so it shrinks to 70.7 about its centre.
            RectF bound = RectF.Create(0, 0, 100, 100);
            // At 45 degrees the square's rotated extent is 100·√2 ≈ 141.4, so it scales by
            // 100/141.4 to about 70.71. The centre stays at 50, and at 0 degrees the rect keeps
            // its size.
            RectF fitted = MathUtil.ConstraintRect(bound, bound.Clone(), Degree.Create(45));
            Assert.Equal(70.71f, fitted.Width, 1);
            Assert.Equal(50f, fitted.Center.X, 3);
            Assert.Equal(100f, MathUtil.ConstraintRect(bound, bound.Clone(), Degree.Create(0)).Width, 3);

            float from = 350, to = 10;
            // The target moves by a whole turn, to 370, so that the step from 350 is +20 rather
            // than -340.
            MathUtil.ConstraintMinDistanceAngle(ref from, ref to);
            Assert.Equal(370f, to);
        }
    }
}
