/*
 * Undo records for the picture editor that exchange saved state with live view model state.
 * ViewModelsUndoItem captures which ViewModel objects are in the shared ViewModels collection.
 * ViewModelUndoItem captures the zoom, angle, edit mode, crop rectangle, scales and border effect
 * of one ViewModel, and ZoomUndoItem captures only zoom. In each, Undo swaps the stored values
 * with the current ones, so the same call serves as Redo and repeated calls toggle between two
 * states. Items are built through their static Create methods while the state to be restored is
 * current.
 */
using Talretec.DataLogic;
using Talretec.PictureStyler.App;
using Talretec.Type;

using System.Collections.ObjectModel;

namespace Talretec.PictureStyler.Service
{
  internal sealed class ViewModelsUndoItem : UndoItem
  {
    private ViewModelsUndoItem()
    {
      // Model의 상태를 ViewModel의 값으로 저장하도록 함
      foreach (ViewModel viewModel in ViewModels.Instance.Collection)
      {
        // Only references to the ViewModel objects are kept, so undoing restores which objects are
        // in the collection and their order.
        this.Collection.Add(viewModel);
      }
    }

    public static ViewModelsUndoItem Create()
    {
      return new ViewModelsUndoItem();
    }

    public void Undo()
    {
      // Model의 상태를 ViewModel의 값으로 저장하도록 함
      ObservableCollection<ViewModel> redo_ = new ObservableCollection<ViewModel>();
      // The live members are copied out before the shared collection is cleared, which would
      // otherwise lose them; they become this item's contents for the next call.
      foreach (ViewModel viewModel in ViewModels.Instance.Collection)
      {
        redo_.Add(viewModel);
      }

      ViewModels.Instance.Collection.Clear();

      foreach (ViewModel viewModel in this.Collection)
      {
        ViewModels.Instance.Collection.Add(viewModel);
      }

      // After the swap this item holds what was live. For example, undoing the removal of one of
      // three view models brings back all three and keeps the two-item list for Redo.
      this.Collection.Clear();

      foreach (ViewModel viewModel in redo_)
      {
        this.Collection.Add(viewModel);
      }
    }

    public void Redo()
    {
      // Redo is the same swap; each call alternates between the two lists.
      Undo();
    }

    #region Properties

    private ObservableCollection<ViewModel> collection = new ObservableCollection<ViewModel>();
    private ObservableCollection<ViewModel> Collection
    {
      get { return collection; }
      set
      {
        Debug.AssertThrow(null != value, eErrorCode.InvalidArgument);

        collection = value;
      }
    }

    #endregion

  }

  internal class ViewModelUndoItem : UndoItem
  {
    protected ViewModelUndoItem(ViewModel viewModel, ViewModelOwner owner)
    {
      Debug.AssertThrow(null != viewModel, eErrorCode.InvalidArgument);
      Debug.AssertThrow(null != owner, eErrorCode.InvalidArgument);

      this.ViewModel = viewModel;
      this.Owner = owner;

      // 사본 저장
      this.IsFitZoom = this.ViewModel.IsFitZoom;
      this.Zoom = this.ViewModel.Zoom;
      // Angle, crop rect and border effect are cloned so later edits to the live objects do not
      // alter this snapshot; the other fields are plain values.
      this.Angle = this.ViewModel.Angle.Clone();
      this.EditMode = this.ViewModel.EditMode;
      this.CropRect = this.ViewModel.CropRect.Clone();
      this.WidthScale = this.ViewModel.WidthScale;
      this.HeightScale = this.ViewModel.HeightScale;
      this.BorderEffect = this.ViewModel.LayerViewModel.BorderEffect.Clone();
    }

    public static ViewModelUndoItem Create(ViewModel viewModel, ViewModelOwner owner)
    {
      return new ViewModelUndoItem(viewModel, owner);
    }

    public void Undo()
    {
      // 원본 저장
      float zoom = this.ViewModel.Zoom;
      bool isFitZoom = this.ViewModel.IsFitZoom;

      this.ViewModel.Zoom = this.Zoom;
      this.Zoom = zoom;
      this.ViewModel.IsFitZoom = this.IsFitZoom;
      this.IsFitZoom = isFitZoom;

      Degree angle = this.ViewModel.Angle;

      this.ViewModel.Angle = this.Angle;
      this.Angle = angle;

      ViewModel.eEditMode editMode = this.ViewModel.EditMode;

      this.ViewModel.EditMode = this.EditMode;
      this.EditMode = editMode;

      // OwnerSize is refreshed from the owner before the crop rect is written, so the crop rect is
      // assigned with the owner's current size already in place.
      this.ViewModel.OwnerSize = this.Owner.OwnerSize;

      OffsetRect offsetRect = this.ViewModel.CropRect;

      this.ViewModel.CropRect = this.CropRect;
      this.CropRect = offsetRect;

      // Both scale writes happen with FixedAspectRatio set to false. The flag itself is not part
      // of the snapshot and is put back to its current value afterwards.
      bool fixedAspectRatio = this.ViewModel.FixedAspectRatio;

      this.ViewModel.FixedAspectRatio = false;

      float widthScale = this.ViewModel.WidthScale;
      this.ViewModel.WidthScale = this.WidthScale;
      this.WidthScale = widthScale;

      float heightScale = this.ViewModel.HeightScale;
      this.ViewModel.HeightScale = this.HeightScale;
      this.HeightScale = heightScale;

      this.ViewModel.FixedAspectRatio = fixedAspectRatio;

      BorderEffect borderEffect = this.ViewModel.LayerViewModel.BorderEffect;

      // The live border effect object moves into the item and the stored clone becomes live, so
      // later swaps need no further clone.
      this.ViewModel.LayerViewModel.BorderEffect = this.BorderEffect;
      this.BorderEffect = borderEffect;
    }

    public void Redo()
    {
      Undo();
    }

    #region Properties

    private ViewModel ViewModel { get; set; }
    private ViewModelOwner Owner { get; set; }
    private bool IsFitZoom { get; set; }
    private float Zoom { get; set; }
    private Degree Angle { get; set; }
    private ViewModel.eEditMode EditMode { get; set; }
    private OffsetRect CropRect { get; set; }
    private float WidthScale { get; set; }
    private float HeightScale { get; set; }
    private BorderEffect BorderEffect { get; set; }

    #endregion

  }

  internal sealed class ResizeViewModelUndoItem : ViewModelUndoItem
  {
    private ResizeViewModelUndoItem(ViewModel viewModel, ViewModelOwner owner) : base(viewModel, owner) { }

    /// <summary>
    /// Hides the base Create so the record is made with this subtype; it snapshots the same fields
    /// as ViewModelUndoItem.
    /// </summary>
    public static new ResizeViewModelUndoItem Create(ViewModel viewModel, ViewModelOwner owner)
    {
      return new ResizeViewModelUndoItem(viewModel, owner);
    }
  }

  internal sealed class BorderEffectViewModelUndoItem : ViewModelUndoItem
  {
    private BorderEffectViewModelUndoItem(ViewModel viewModel, ViewModelOwner owner) : base(viewModel, owner) { }

    /// <summary>
    /// Same pattern as ResizeViewModelUndoItem: only the type differs from the base record.
    /// </summary>
    public static new BorderEffectViewModelUndoItem Create(ViewModel viewModel, ViewModelOwner owner)
    {
      return new BorderEffectViewModelUndoItem(viewModel, owner);
    }
  }

  internal sealed class ZoomUndoItem : UndoItem
  {
    private ZoomUndoItem(ViewModel viewModel, ViewModelOwner owner)
    {
      Debug.AssertThrow(null != viewModel, eErrorCode.InvalidArgument);
      // The owner is checked but not stored; only zoom and the fit flag are swapped.
      Debug.AssertThrow(null != owner, eErrorCode.InvalidArgument);

      this.ViewModel = viewModel;

      // 사본 저장
      this.IsFitZoom = this.ViewModel.IsFitZoom;
      this.Zoom = this.ViewModel.Zoom;
    }

    public static ZoomUndoItem Create(ViewModel viewModel, ViewModelOwner owner)
    {
      return new ZoomUndoItem(viewModel, owner);
    }

    public void Undo()
    {
      // 원본 저장
      float zoom = this.ViewModel.Zoom;
      bool isFitZoom = this.ViewModel.IsFitZoom;

      // Swap example: with 1.5 saved and 3.0 live, one call leaves 1.5 live and 3.0 saved.
      this.ViewModel.Zoom = this.Zoom;
      this.Zoom = zoom;
      this.ViewModel.IsFitZoom = this.IsFitZoom;
      this.IsFitZoom = isFitZoom;
    }

    public void Redo()
    {
      Undo();
    }

    #region Properties

    private ViewModel ViewModel { get; set; }
    private bool IsFitZoom { get; set; }
    private float Zoom { get; set; }

    #endregion
  }
}
