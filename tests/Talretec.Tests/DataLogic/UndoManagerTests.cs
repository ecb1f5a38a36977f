/*
 * Drives UndoManager by recording an undo item just before each change to a shape's transformation
 * or to the Forms list, then checks the shape's x, the list size, the history count and the undo
 * and redo flags. The helpers Move and AddShape always record first and change second, so undoing
 * a step returns the state from before that change. Begin and End fold the records between them
 * into one history step.
 */
using Talretec.DataLogic;
using Talretec.Model.Drawing;
using Talretec.Type;
using Xunit;

namespace Talretec.Tests.DataLogic
{
    /// <summary>
    /// The undo history run through 009's own undo items on a drawing-model Forms.
    /// </summary>
    public class UndoManagerTests
    {
        private readonly Forms forms = Forms.Create();
        private readonly Shape shape = Shape.Create();
        private readonly UndoManager undo = UndoManager.CreateInstance();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with one shape at x 0 in
        /// the list and an empty history.
        /// </summary>
        public UndoManagerTests()
        {
            shape.Transformation = At(0);
            forms.Add(shape);
        }

        private static Transformation At(int x)
        {
            // Only the rectangle's X varies between states; size, Y and rotation stay fixed, so X
            // alone tells which state is current.
            return Transformation.Create(Talretec.Type.Rect.Create(x, 0, 10, 10), Degree.Create(0));
        }

        private int X { get { return shape.Transformation.Rect.X; } }

        /// <summary>Records the current transformation, then moves the shape to x.</summary>
        private void Move(int x)
        {
            // The item must be created before the assignment so that it captures the old
            // transformation; swapping the two lines would make undo restore the new one.
            undo.Record(TransformUndoItem.Create(shape));
            shape.Transformation = At(x);
        }

        /// <summary>Records the current list, then adds a new shape.</summary>
        private void AddShape()
        {
            // Passes false, unlike the merging call in the last test, so each list change stays
            // its own item.
            undo.Record(FormsUndoItem.Create(forms), false);
            forms.Add(Shape.Create());
        }

        [Fact]
        public void RecordUndoRedo_MovesThroughStatesAndFlags()
        {
            Assert.False(undo.IsEnableUndo);
            Move(10);
            Move(20);
            // A null record adds no step: the two undos below reach x 0, and after them undo is
            // disabled.
            undo.Record(null);

            undo.Undo();
            Assert.Equal(10, X);
            Assert.True(undo.IsEnableUndo && undo.IsEnableRedo);
            undo.Undo();
            Assert.Equal(0, X);
            Assert.False(undo.IsEnableUndo);
            undo.Redo();
            undo.Redo();
            Assert.Equal(20, X);
            Assert.False(undo.IsEnableRedo);

            // A new record after an undo drops the redo side.
            undo.Undo();
            // The undo left x at 10, so the new record stores 10 and replaces the redo step; the
            // history holds 0 to 10 and 10 to 30, hence the count of 2 and the undo back to 10.
            Move(30);
            Assert.False(undo.IsEnableRedo);
            Assert.Equal(2, undo.Collection.Count);
            undo.Undo();
            Assert.Equal(10, X);
        }

        [Fact]
        public void Group_UndoesInReverseAndRedoesInOrder()
        {
            // Two swaps of the same form restore the right state only in reverse order.
            undo.Begin();
            Move(10);
            AddShape();
            Move(20);
            // The three records become one step, so a single undo must revert all of them: x from
            // 20 back to 10, the added shape removed, then x back to 0.
            undo.End();
            Assert.Equal(1, undo.Collection.Count);

            undo.Undo();
            Assert.Equal(0, X);
            Assert.Equal(1, forms.Collection.Count);
            Assert.False(undo.IsEnableUndo);
            undo.Redo();
            Assert.Equal(20, X);
            Assert.Equal(2, forms.Collection.Count);
        }

        [Fact]
        public void NestedBeginEnd_IsOneStep_EmptyGroupIsDropped_OpenGroupClosesOnUndo()
        {
            // A group closed with no records in it adds no step.
            undo.Begin();
            undo.End();
            Assert.False(undo.IsEnableUndo);

            undo.Begin();
            Move(10);
            undo.Begin();
            Move(20);
            undo.End();
            // The inner End only closes the nested level, so nothing reaches the history until the
            // outer group closes.
            Assert.Equal(0, undo.Collection.Count);
            undo.End();
            Assert.Equal(1, undo.Collection.Count);
            undo.Undo();
            Assert.Equal(0, X);

            // A Begin left without End does not block undo.
            undo.Begin();
            Move(40);
            Assert.True(undo.IsEnableUndo);
            Assert.False(undo.IsEnableRedo);
            undo.Undo();
            Assert.Equal(0, X);
        }

        [Fact]
        public void RemoveFirst_DropsOldestStep_AndIsNoOpWhenEmpty()
        {
            // Calling it on an empty history does nothing and does not throw.
            undo.RemoveFirst();
            Assert.Equal(0, undo.Collection.Count);

            Move(10);
            Move(20);
            // Drops the 0-to-10 step, so one undo brings x to 10 and nothing older remains.
            undo.RemoveFirst();
            Assert.Equal(1, undo.Collection.Count);
            undo.Undo();
            Assert.Equal(10, X);
            Assert.False(undo.IsEnableUndo);
        }

        [Fact]
        public void RemoveAllPrev_RemovesNamedItemsAlsoInsideGroups()
        {
            Move(10);
            undo.Begin();
            AddShape();
            Move(20);
            undo.End();
            undo.Begin();
            Move(30);
            undo.End();
            // One plain move, one group holding a list item and a move, and one group holding only
            // a move.
            Assert.Equal(3, undo.Collection.Count);

            undo.RemoveAllPrev("TransformUndoItem");

            // The plain step and the group left empty are gone; the mixed group keeps its list step.
            Assert.Equal(1, undo.Collection.Count);
            undo.Undo();
            Assert.Equal(1, forms.Collection.Count);
            // X stays at 30 because every transform item is gone; the undo restores only the list.
            Assert.Equal(30, X);
            Assert.False(undo.IsEnableUndo);
        }

        [Fact]
        public void RecordWithFlag_KeepsOnlyTheOlderItemOfTheSameType()
        {
            undo.Record(TransformUndoItem.Create(shape), true);
            shape.Transformation = At(10);
            // With the flag set, this second item of the same type is dropped, so the one step
            // still holds x 0.
            undo.Record(TransformUndoItem.Create(shape), true);
            shape.Transformation = At(20);

            Assert.Equal(1, undo.Collection.Count);
            undo.Undo();
            Assert.Equal(0, X);
            // Redo lands on 20, the state current at the time of the undo, not the 10 of the
            // dropped record.
            undo.Redo();
            Assert.Equal(20, X);
        }
    }
}
