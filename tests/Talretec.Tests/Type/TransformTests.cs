/*
 * These tests fix the transform rules. Transformation clones deeply and compares by value.
 * Transform2D applies its operations in the order they are called, rotating clockwise on a y-down
 * screen. Vector2D converts between points and angles and projects one vector onto another.
 * TransformUtil.CalcTotal turns and scales a child with its parent, and Resize keeps a chosen
 * corner fixed on screen. Publisher delivers each notification once to each observer, even when an
 * observer detaches during the call.
 */
namespace Talretec.Tests.TypeUtil {
    using Talretec.Type;
    using Talretec.Util;
    using Xunit;

    /// <summary>
    /// 変形（Transformation・Transform2D・TransformUtil）の規則
    /// </summary>
    public class TransformTests {
        [Fact]
        public void TransformationClonesDeeplyAndComparesByValue() {
            Transformation live = Transformation.Create(Rect.Create(1, 2, 3, 4), Degree.Create(30));
            Transformation saved = live.Clone();
            Assert.True(saved == live);
            // Changing the live Rect leaves the saved copy at X = 1, which shows that Clone copied
            // the nested Rect as well.
            live.Rect.X = 10;
            Assert.True(saved != live);
            Assert.Equal(1, saved.Rect.X);
        }

        [Fact]
        public void Transform2DAppliesOperationsInCallOrder() {
            // Rotation is clockwise on a y-down screen: (1,0) goes to (0,1).
            Transform2D rotate = Transform2D.Create();
            // The pivot is the origin, so only the rotation moves the point.
            rotate.Rotate(Degree.Create(90), 0, 0);
            PointF p = rotate.GetTransformPoint(PointF.Create(1, 0));
            Assert.Equal(0f, p.X, 4);
            Assert.Equal(1f, p.Y, 4);

            // Translate then scale about the origin: (1,1) -> (3,1) -> (6,2); the int overload rounds.
            Transform2D t = Transform2D.Create();
            t.Translate(2, 0);
            t.Scale(2, 2, 0, 0);
            Point q = t.GetTransformPoint(Point.Create(1, 1));
            Assert.Equal(6, q.X);
            Assert.Equal(2, q.Y);
        }

        [Fact]
        public void VectorAngleAndProjection() {
            // On a y-down screen, (0,-2) points straight up, which is 270 degrees.
            Vector2D v = Vector2D.Create(PointF.Create(0, 0), PointF.Create(0, -2));
            Assert.Equal(270f, v.Angle.Value, 3);   // pointing up
            v.Angle = Degree.Create(0);              // keeps the length
            // The projection measures v along the other vector's direction whatever its length, so
            // the length-5 vector at 180 degrees gives -2.
            Assert.Equal(2f, v.GetProjectionSize(Vector2D.Create(1, Degree.Create(0))), 4);
            Assert.Equal(-2f, v.GetProjectionSize(Vector2D.Create(5, Degree.Create(180))), 4);
            // A unit vector at 90 degrees points down, so 25 units from (1,1) ends at Y = 1 + 25 =
            // 26.
            PointF end = Vector2D.Create(1, Degree.Create(90)).GetPointF(PointF.Create(1, 1), 25);
            Assert.Equal(26f, end.Y, 4);
        }

        [Fact]
        public void CalcTotalTurnsAStickerWithTheDocument() {
            // Turning a 400x300 document clockwise moves a sticker from the top-left corner to
            // (350,-50) about the old frame; the caller then shifts it by the offset (50,-50).
            Rect docRect = Rect.Create(0, 0, 400, 300);
            Transformation parent = Transformation.Create(docRect, Degree.Create(90));
            Transformation sticker = Transformation.Create(Rect.Create(-10, -10, 20, 20));
            // The sticker's centre (0,0) sits at (-200,-150) from the document centre (200,150). A
            // clockwise quarter turn maps (x,y) to (-y,x), giving (150,-200), which is (350,-50)
            // in absolute terms. A 20x20 rect centred there starts at (340,-60).
            Transformation total = TransformUtil.CalcTotal(parent, docRect, sticker, sticker.Rect);
            Assert.True(total.Rect == Rect.Create(340, -60, 20, 20));
            Assert.True(total.Angle == Degree.Create(90));
            Assert.Equal(-10, sticker.Rect.X);   // a new object

            // A resize maps through the scale of the child space to the parent rect.
            Transformation scaled = TransformUtil.CalcTotal(
                Transformation.Create(Rect.Create(0, 0, 200, 150), Degree.Create(0)), docRect,
                Transformation.Create(Rect.Create(100, 100, 40, 20)), Rect.Create(100, 100, 40, 20));
            // The parent rect is 200x150 against a 400x300 child space, a factor of 0.5, so
            // (100,100,40,20) maps to (50,50,20,10).
            Assert.True(scaled.Rect == Rect.Create(50, 50, 20, 10));
        }

        [Theory]
        [InlineData(0f, TransformUtil.eScaleOriginStyle.LeftTop)]
        [InlineData(30f, TransformUtil.eScaleOriginStyle.RightBottom)]
        [InlineData(300f, TransformUtil.eScaleOriginStyle.RightTop)]
        public void ResizeKeepsTheFixedCornerOnScreen(float angle, TransformUtil.eScaleOriginStyle style) {
            RectF rect = RectF.Create(10, 20, 100, 50);
            // The width is taken straight from the new size. The fixed corner is compared after
            // rotating each rect about its own centre.
            RectF resized = TransformUtil.Resize(rect, Degree.Create(angle), SizeF.Create(60, 80), style);
            Assert.Equal(60f, resized.Width);
            PointF before = OnScreen(rect, angle, style);
            PointF after = OnScreen(resized, angle, style);
            Assert.Equal(before.X, after.X, 3);
            Assert.Equal(before.Y, after.Y, 3);
        }

        /// <summary>
        /// Picks the corner named by style, defaulting to RightBottom, and rotates it about the
        /// rect's centre to find where it appears on screen.
        /// </summary>
        private static PointF OnScreen(RectF rect, float angle, TransformUtil.eScaleOriginStyle style) {
            PointF corner = style == TransformUtil.eScaleOriginStyle.LeftTop ? rect.LeftTop
                : style == TransformUtil.eScaleOriginStyle.RightTop ? rect.RightTop
                : style == TransformUtil.eScaleOriginStyle.LeftBottom ? rect.LeftBottom : rect.RightBottom;
            Transform2D t = Transform2D.Create();
            t.Rotate(Degree.Create(angle), rect.Center.X, rect.Center.Y);
            return t.GetTransformPoint(corner);
        }

        [Fact]
        public void PublisherNotifiesEachObserverOnceEvenIfOneDetaches() {
            Publisher publisher = new Publisher();
            Detaching first = new Detaching(publisher), second = new Detaching(publisher);
            publisher.AddObserver(first);
            publisher.AddObserver(second);
            publisher.NotifyChanged("Pixels");
            // Both observers removed themselves during the first call, so this second notification
            // reaches neither.
            publisher.NotifyChanged("Pixels");
            Assert.Equal("Pixels", first.Last);
            Assert.Equal(1, first.Count);
            Assert.Equal(1, second.Count);
        }

        /// <summary>
        /// Counts its updates and detaches from inside Update, which exercises removal while the
        /// publisher is notifying.
        /// </summary>
        private sealed class Detaching : Observer {
            private readonly Publisher publisher;
            public int Count;
            public string Last;
            public Detaching(Publisher publisher) { this.publisher = publisher; }
            public void Update(ObserverArg arg) {
                this.Count++;
                this.Last = arg.Name;
                this.publisher.RemoveObserver(this);
            }
        }
    }
}
