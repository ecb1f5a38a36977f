/*
 * Records a view model's zoom, fit-zoom flag, rotation angle and crop rectangle so a rotate/crop
 * edit can be reversed. The constructor takes a snapshot of those values. Undo swaps each stored
 * value with the view model's current one, so afterwards the item holds the state it just
 * replaced. Calling it again restores that state, which is why Redo simply calls Undo.
 */
namespace Talretec.PictureStyler.Service
{
    using Talretec.Instrument.Exif;
    using Talretec.Model.Drawing;
    using Talretec.Presenter.Effector;
    using Talretec.PictureStyler.App;
    using Talretec.PictureStyler.Service;
    using Talretec.Type;
    using Talretec.ViewModel.Drawing;
    using System.Windows;

    internal sealed class RotateEditUndoItem : Talretec.DataLogic.UndoItem
    {
        private ViewModel ViewModel { get; set; }
        private bool IsFitZoom { get; set; }
        private float Zoom { get; set; }
        private Degree Angle { get; set; }
        private OffsetRect CropRect { get; set; }

        private RotateEditUndoItem(ViewModel viewModel, ViewModelOwner owner)
        {
            // Both arguments must be non-null; owner is only checked and is not kept.
            Debug.AssertThrow(viewModel != null);
            Debug.AssertThrow(owner   != null);
            ViewModel = viewModel;
            IsFitZoom = ViewModel.IsFitZoom;
            Zoom      = ViewModel.Zoom;
            // Angle and CropRect are cloned so later edits to the live objects do not change the
            // snapshot.
            Angle     = ViewModel.Angle.Clone();
            CropRect  = ViewModel.CropRect.Clone();
        }

        public static RotateEditUndoItem Create(ViewModel viewModel, ViewModelOwner owner)
        {
            return new RotateEditUndoItem(viewModel, owner);
        }

        public void Undo()
        {
            // Each live value is read before the snapshot is written, since assigning first would
            // lose it; the values read this way become the new snapshot.
            float zoom = ViewModel.Zoom;
            bool isFitZoom = ViewModel.IsFitZoom;
            ViewModel.Zoom      = this.Zoom;
            this.Zoom           = zoom;
            ViewModel.IsFitZoom = this.IsFitZoom;
            this.IsFitZoom      = isFitZoom;
            Degree angle        = ViewModel.Angle;
            ViewModel.Angle     = this.Angle;
            this.Angle          = angle;
            OffsetRect cropRect = ViewModel.CropRect;
            ViewModel.CropRect  = this.CropRect;
            this.CropRect       = cropRect;
        }

        public void Redo()
        {
            Undo();
        }
    }
}
