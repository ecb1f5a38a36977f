namespace Talretec.DataLogic
{
    using Talretec.Model.Drawing;
    using Talretec.Type;

    /// <summary>
    /// 변형 정보 취소
    /// </summary>
    public class TransformUndoItem : UndoItem
    {
        /// <summary>
        /// 도형
        /// </summary>
        private Form Form { get; set; }

        /// <summary>
        /// 변형 정보
        /// </summary>
        private Transformation Transformation { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="form"></param>
        private TransformUndoItem(
            Form form
            )
        {
            Debug.AssertThrow(form != null, eErrorCode.NullPointer);
            this.Form = form;
            // The saved transformation is a copy, so later edits to the live transformation do not
            // change the saved state. A null transformation is kept as null and restored as null.
            this.Transformation = form.Transformation == null ? null : form.Transformation.Clone();
        }

        /// <summary>
        /// 생성
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static TransformUndoItem Create(Form form)
        {
            return new TransformUndoItem(form);
        }

        /// <summary>
        /// 취소 실행
        /// </summary>
        public void Undo()
        {
            // Undo and redo are the same swap: the saved transformation and the current one trade
            // places, so calling it twice restores the state it started from. Undo and redo must
            // therefore alternate strictly.
            Transformation transformation = this.Form.Transformation;
            this.Form.Transformation = this.Transformation;
            this.Transformation = transformation;
            this.Form.NotifyChanged("Transformation");
        }

        /// <summary>
        /// 재시행 실행
        /// </summary>
        public void Redo()
        {
            this.Undo();
        }
    }

    /// <summary>
    /// 도형 리스트 취소
    /// </summary>
    public class FormsUndoItem : UndoItem
    {
        /// <summary>
        /// 도형 리스트
        /// </summary>
        private Forms Forms;

        /// <summary>
        /// ID
        /// </summary>
        private int Id { get; set; }

        /// <summary>
        /// 도형 리스트
        /// </summary>
        private List<Form> Collection { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="forms"></param>
        private FormsUndoItem(
            Forms forms
            )
        {
            Debug.AssertThrow(forms.Collection != null, eErrorCode.NullPointer);
            this.Forms = forms;
            this.Id = this.Forms.Id;
            // The list is saved as a copy, so later adds and removes on the live list do not reach
            // it.
            this.Collection = this.Forms.Collection.Clone();
        }

        /// <summary>
        /// 생성
        /// </summary>
        /// <param name="forms"></param>
        /// <returns></returns>
        public static FormsUndoItem Create(Forms forms)
        {
            return new FormsUndoItem(forms);

        }

        /// <summary>
        /// 취소 실행
        /// </summary>
        public void Undo()
        {
            // The identifier and the list are swapped together, so the list and its identifier
            // always come from the same saved state.
            int id = this.Forms.Id;
            this.Forms.Id = this.Id;
            this.Id = id;

            List<Form> collection = this.Forms.Collection;
            this.Forms.Collection = this.Collection;
            this.Collection = collection;
            // Listeners are notified only once, after both the identifier and the list have been
            // swapped.
            this.Forms.NotifyChanged("Collection");
        }

        /// <summary>
        /// 재시행 실행
        /// </summary>
        public void Redo()
        {
            this.Undo();
        }
    }
}
