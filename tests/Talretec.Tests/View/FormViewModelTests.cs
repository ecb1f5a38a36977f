using Talretec.DataLogic;
using Talretec.Model.Drawing;
using Talretec.Type;
using Talretec.ViewModel.Drawing;
using Xunit;

namespace Talretec.Tests.View
{
    /// <summary>
    /// The WPF-free rules of FormViewModel and FormUnitConverter that the sticker jobs rest on.
    /// PictureViewModel, FormsViewModel and FormSelector hold WPF imaging types and do not run
    /// under Mono, so a minimal subclass stands in for PictureViewModel here.
    /// </summary>
    public class FormViewModelTests
    {
        private sealed class Times2 : FormUnitConverter
        {
            public float LogicalToRender(int value) { return value * 2f; }
            public int RenderToLogical(float value) { return (int)(value / 2f); }
        }

        private sealed class Sticker : FormViewModel
        {
            public Sticker(Form form) : base(form, new Times2()) { }
            private Sticker(Sticker other) : base(other) { }
            public override RectF Bounds { get { return Rect; } }
            public override FormViewModel Clone() { return new Sticker(this); }
            public override bool Contains(int x, int y) { return false; }
        }

        private static Shape ShapeAt(int x, Degree angle)
        {
            Shape shape = Shape.Create();
            shape.Transformation = Transformation.Create(Talretec.Type.Rect.Create(x, 5, 10, 20), angle);
            return shape;
        }

        [Fact]
        public void Rect_IsInRenderUnits_AndFollowsFormChangesUntilDisposed()
        {
            Shape shape = ShapeAt(1, null);
            Sticker vm = new Sticker(shape);
            var changes = new System.Collections.Generic.List<string>();
            vm.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            Assert.Equal(new[] { 2f, 10f, 20f, 40f }, new[] { vm.Rect.X, vm.Rect.Y, vm.Rect.Width, vm.Rect.Height });
            Assert.Equal(0f, vm.Angle.Value);

            // A sticker move recorded and undone through 009's item reaches the view model.
            UndoItem item = TransformUndoItem.Create(shape);
            vm.Transformation = Transformation.Create(Talretec.Type.Rect.Create(7, 5, 10, 20), Degree.Create(30));
            Assert.Equal(14f, vm.Rect.X);
            item.Undo();
            Assert.Equal(2f, vm.Rect.X);
            Assert.Equal(new[] { "Transformation" }, changes);

            vm.Dispose();
            item.Redo();
            Assert.Single(changes);
        }

        [Fact]
        public void InternalTransformClone_PreviewsWithoutTouchingTheForm()
        {
            Shape shape = ShapeAt(1, Degree.Create(0));
            Sticker vm = new Sticker(shape);
            FormViewModel preview = vm.Clone();
            preview.IsInternalTransform = true;

            preview.Transformation.Rect.X = 50;
            preview.Transformation = Transformation.Create(Talretec.Type.Rect.Create(9, 5, 10, 20), Degree.Create(90));

            Assert.Equal(18f, preview.Rect.X);
            Assert.Equal(1, shape.Transformation.Rect.X);
            Assert.Equal(2f, vm.Rect.X);

            // A copy of the preview keeps its edits, in a transformation of its own.
            FormViewModel copy = preview.Clone();
            Assert.Equal(18f, copy.Rect.X);
            copy.Transformation.Rect.X = 3;
            Assert.Equal(9, preview.Transformation.Rect.X);

            // Turning the internal transform on again starts over from the form.
            preview.IsInternalTransform = true;
            Assert.Equal(1, preview.Transformation.Rect.X);
        }
    }
}
