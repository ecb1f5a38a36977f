/*
 * Builds and drives the picture editing area: a scroll viewer wrapping a border whose child is
 * either a placeholder view, when there is no picture, or the layer view of the current view
 * model. Assigning ViewModel moves event subscriptions from the old model to the new one and
 * refreshes toasts, app bars and the width, height and aspect-ratio updaters; later property
 * changes from the model keep them in step. Edit mode decides which adorner sits on the layer
 * view: the forms editor for stickers in normal mode, or a rotate/crop editor. Editor events hand
 * work to actor objects and refresh the window when an actor reports success. App bars, sub-panels
 * and toasts are found by id through the frame manager, and closing panels can run cancel actors
 * for resize, sticker and border edits.
 */
namespace Talretec.PictureStyler.View
{

    using Talretec.Control;
    using Talretec.Frame;
    using Talretec.Frame.Service;
    using Talretec.PictureStyler.App;
    using Talretec.PictureStyler.Service;
    using Talretec.PictureStyler.Util;
    using Talretec.Presenter.Effector;
    using Talretec.Type;
    using Talretec.Util;
    using Talretec.View;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using Point = System.Windows.Point;
    using Size = System.Windows.Size;

    internal sealed class ViewHolder : ViewModelOwner
    {
        private Talretec.Control.TextBox widthTextBox;
        private Talretec.Control.TextBox heightTextBox;
        /// <summary>
        /// These fields read FrameManager.Instance when the holder is built, so the frame's dock
        /// panel and center grid have to exist before Create is called.
        /// </summary>
        FrameworkElement bottomWSGrid = FrameManager.Instance.GetWSGridFromDockPanel(Dock.Bottom);
        Grid frameCenterGrid  = FrameManager.Instance.GetCenterGridFromDockPanel();
        DoubleAnimation ani   = new DoubleAnimation();
        /// <summary>
        /// The scroll viewer margin used whenever Panel is read and when the rotate/crop toast
        /// closes.
        /// </summary>
        Thickness defaultMargin   = new Thickness(8, 0, 8,  8);

        public UIElement Panel
        {
            get
            {
                // The margin is set through the scroll viewer's dispatcher at Render priority;
                // Invoke waits until that delegate has run.
                scrollViewer.Dispatcher.Invoke(new System.Action(()=>
                {
                    scrollViewer.Margin = defaultMargin;
                }), System.Windows.Threading.DispatcherPriority.Render);
                scrollViewer.IsFixedViewport = true;
                return scrollViewer;
            }
        }

        public PointF LayerViewScreenCenter
        {
            get
            {
                // Maps the visible center of the scroll viewer into layer view coordinates by
                // converting through screen coordinates.
                Point point = this.LayerView.PointFromScreen(scrollViewer.PointToScreen(new Point(scrollViewer.ActualWidth / 2, scrollViewer.ActualHeight / 2)));

                // A zero zoom or scale would make the division below meaningless, so the point is
                // returned without scaling.
                if (this.LayerView.Zoom == 0 || this.LayerView.WidthScale == 0 || this.LayerView.HeightScale == 0)
                {
                    return PointF.Create((float)point.X, (float)point.Y);
                }

                // Divides out zoom and per-axis scale to get picture coordinates; for example a
                // point of (400, 300) with zoom 2, width scale 1 and height scale 0.5 gives
                // (400/2/1, 300/2/0.5) = (200, 300).
                return PointF.Create((float)(point.X/this.LayerView.Zoom/this.LayerView.WidthScale), (float)(point.Y/this.LayerView.Zoom/this.LayerView.HeightScale));
            }
        }

        private FlickingScrollViewer scrollViewer;
        private Border border;
        private LayerView layerView = LayerView.Create();
        public LayerView LayerView
        {
            get
            {
                return this.layerView;
            }
        }

        private FormsEditor formsEditor;
        public FormsEditor FormsEditor
        {
            get
            {
                // Created on first use and subscribed only then, so its handlers are attached
                // exactly once.
                if (this.formsEditor == null)
                {
                    this.formsEditor = FormsEditor.Create(this.LayerView.FormsView);
                    this.formsEditor.TransformChanged += FormsEditor_TransformChanged;
                    this.formsEditor.MenuClicked += FormsEditor_MenuClicked;
                }

                return this.formsEditor;
            }
        }

        private DefaultView defaultView = DefaultView.Create();
        private DefaultView DefaultView
        {
            get
            {
                return this.defaultView;
            }
        }

        public Size OwnerSize
        {
            get
            {
                // The space inside the border's margins, which the constructor sets to 10 on every
                // side, clamped at 0; for example a viewer 15 wide gives 15 - 20 = -5, reported as
                // 0.
                var width  = this.scrollViewer.ActualWidth  - (border.Margin.Left + border.Margin.Right);
                var height = this.scrollViewer.ActualHeight - (border.Margin.Top + border.Margin.Bottom);
                width  = width  < 0 ? 0 : width;
                height = height < 0 ? 0 : height;
                return new Size(width, height);
            }
        }

        private Talretec.PictureStyler.Service.ViewModel viewModel;
        public Talretec.PictureStyler.Service.ViewModel ViewModel
        {
            get
            {
                return this.viewModel;
            }
            set
            {
                // The old model is detached first so it stops driving this holder once replaced.
                if (this.viewModel != null)
                {
                    this.viewModel.PropertyChanged -= this.ViewModel_PropertyChanged;
                    this.viewModel.LayerViewModel.FormsViewModel.PropertyChanged -= FormsViewModel_PropertyChanged;
                }

                // No picture: the old model is set back to normal edit mode, the placeholder view
                // is shown, every toast and app bar is closed, and the size updaters are
                // refreshed.
                if (value == null)
                {
                    if (this.viewModel != null)
                    {
                        this.viewModel.EditMode = Talretec.PictureStyler.Service.ViewModel.eEditMode.Normal;
                    }
                    this.viewModel = value;
                    // The handlers were detached above, so the editor is reset here directly; with
                    // the field now null, ResetEditMode removes the editor.
                    this.ResetEditMode();
                    this.border.Child = this.DefaultView;
                    this.ShowToast("ZoomToast", false);
                    this.ShowToast("RotateCropToast", false);
                    this.ShowToast("RotateCropInfoToast", false);
                    this.ShowSizeToast();
                    this.ShowStickerToast();
                    this.ShowBorderEffectToast();
                    this.CloseAllAppBars();
                    WidthUpdator.Update();
                    HeightUpdator.Update();
                    FixedAspectRatioUpdator.Update();
                    return;
                }

                this.viewModel = value;
                this.LayerView.SetViewModel(this.viewModel);
                this.border.Child = this.LayerView;
                if (this.viewModel != null)
                {
                    // The owner size is pushed once now; after that ScrollViewer_SizeChanged keeps
                    // it current.
                    this.viewModel.OwnerSize = this.OwnerSize;
                    this.viewModel.PropertyChanged += this.ViewModel_PropertyChanged;
                    this.viewModel.LayerViewModel.FormsViewModel.PropertyChanged += FormsViewModel_PropertyChanged;
                    // If the size panel is already open, a fit zoom is computed once and fit mode
                    // is switched off again, matching ToggleAppBarPanel, which turns fit zoom off
                    // while that panel is open.
                    AppBarSubPanel sp = FindElement("SizePanel") as AppBarSubPanel;
                    if(sp.IsOpen)
                    {
                        this.viewModel.IsFitZoom = true;
                        this.viewModel.ResetFitZoom();
                        this.viewModel.IsFitZoom = false;
                    }
                }
                this.ShowToast("ZoomToast", true);
                this.ShowSizeToast();
                this.ShowStickerToast();
                this.ShowBorderEffectToast();
                // The zoom slider and metadata displays refresh for the newly shown picture before
                // the editor is chosen.
                ZoomSliderUpdator.Update();
                MetadataUpdator.Update();
                this.ResetEditMode();

                // Opening the right app bar through ToggleAppBar also closes every sub-panel.
                this.ToggleAppBar("RightAppBar", true);
                WidthUpdator.Update();
                HeightUpdator.Update();
                FixedAspectRatioUpdator.Update();
            }
        }

        public Adorner Editor
        {
            get
            {
                return this.LayerView.Editor;
            }
        }

        private ViewHolder()
        {
            this.scrollViewer = new FlickingScrollViewer();
            this.scrollViewer.VerticalScrollBarVisibility   = ScrollBarVisibility.Auto;
            this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.ani.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(0.2));

            this.border = new Border();
            this.scrollViewer.Content = this.border;
            // Fixed 10-unit margins on every side; OwnerSize subtracts them.
            this.border.Margin = new Thickness(10, 10, 10, 10);
            this.border.Child = this.DefaultView;
            // Layer view resizes keep the scroll position proportional; scroll viewer resizes
            // update the model's owner size.
            this.layerView.SizeChanged  += this.layerView_SizeChanged;
            this.scrollViewer.SizeChanged += this.ScrollViewer_SizeChanged;

            // The width and height text boxes are the first element found with each id, so each
            // list has to hold at least one element.
            IList list = FrameManager.Instance.FindElementsById("Width");
            this.widthTextBox = list[0] as Talretec.Control.TextBox;
            list = FrameManager.Instance.FindElementsById("Height");
            this.heightTextBox = list[0] as Talretec.Control.TextBox;
        }

        public static ViewHolder Create()
        {
            return new ViewHolder();
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Debug.AssertThrow(e != null);
            var newSize = e.NewSize;
            Debug.AssertThrow(true);
            if (this.ViewModel != null)
            {
                this.ViewModel.OwnerSize = this.OwnerSize;
            }
        }

        private void layerView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A zero previous size would make the ratio below divide by zero, so the first layout
            // pass is skipped.
            if ((e.PreviousSize.Width != 0) && (e.PreviousSize.Height != 0))
            {
                // Keeps the same relative scroll position after a resize; for example an offset of
                // 100 with the width growing from 500 to 1000 scrolls to 100 * 1000 / 500 = 200.
                this.scrollViewer.ScrollToHorizontalOffset(this.scrollViewer.HorizontalOffset * e.NewSize.Width  / e.PreviousSize.Width);
                this.scrollViewer.ScrollToVerticalOffset  (this.scrollViewer.VerticalOffset   * e.NewSize.Height / e.PreviousSize.Height);
            }
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Debug.AssertThrow(e != null);

            // An edit-mode change only swaps the editor, so the other branches are skipped.
            if (e.PropertyName == "EditMode")
            {
                this.ResetEditMode();
                return;
            }
            // Pixel, scale or aspect-ratio changes refresh the width, height and aspect-ratio
            // fields; a plain pixel change skips the resize toast.
            if (e.PropertyName == "Pixels"   ||
                e.PropertyName == "WidthScale" ||
                e.PropertyName == "HeightScale" ||
                e.PropertyName == "FixedAspectRatio")
            {
                WidthUpdator.Update();
                HeightUpdator.Update();
                FixedAspectRatioUpdator.Update();
                if(e.PropertyName == "WidthScale" ||
                    e.PropertyName == "HeightScale" ||
                    e.PropertyName == "FixedAspectRatio")
                {
                    this.ShowSizeToast();
                }
                return;
            }

            if (e.PropertyName == "BorderEffect")
            {
                this.ShowBorderEffectToast();
            }
        }

        private void FormsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
             // Both an added item and a replaced collection can change whether any sticker exists.
             if (e.PropertyName == "CollectionAdd" ||
                 e.PropertyName == "Collection")
             {
                this.ShowStickerToast();
             }
        }

        private void ShowStickerToast()
        {
            // The sticker toast shows only while at least one sticker is on the picture; the null
            // checks run first because || stops at the first true condition.
            if (this.ViewModel == null || this.ViewModel.LayerViewModel.FormsViewModel == null || this.ViewModel.LayerViewModel.FormsViewModel.Collection.Count == 0)
            {
                this.ShowToast("StickerEffectToast", false);
            }
            else
            {
                this.ShowToast("StickerEffectToast", true);
            }
        }

        private void ShowBorderEffectToast()
        {
            // Uses the overloaded == against Create(null, null), so an effect whose two paths are
            // both null counts as no border.
            if (this.ViewModel == null || this.ViewModel.LayerViewModel.BorderEffect == BorderEffect.Create(null, null))
            {
                this.ShowToast("BorderEffectToast", false);
            }
            else
            {
                this.ShowToast("BorderEffectToast", true);
            }
        }

        private void ShowSizeToast()
        {
            // The resize toast shows while either axis scale differs from 1.
            if ((this.ViewModel != null) && (this.ViewModel.WidthScale != 1 || this.ViewModel.HeightScale != 1))
            {
                this.ShowToast("ResizeToast", true);
                return;
            }
            this.ShowToast("ResizeToast", false); 
        }

        private void ResetEditMode()
        {
            // Clearing the bindings on the outgoing editor stops an old rotate/crop editor from
            // tracking the model's Angle.
            if (this.LayerView.Editor != null)
            {
                BindingOperations.ClearAllBindings(this.LayerView.Editor);
            }

            if (this.ViewModel == null)
            {
                this.LayerView.Editor = null;
                return;
            }

            switch (this.ViewModel.EditMode)
            {
                case Talretec.PictureStyler.Service.ViewModel.eEditMode.Normal:
                // Normal mode resets rotation to 0 on both the model and the layer view's
                // transform, then reuses the single forms editor, pointed at the layer's current
                // forms model.
                this.ViewModel.Angle = Degree.Create(0);
                this.LayerView.LayoutTransform = new RotateTransform(0);
                this.FormsEditor.FormsViewModel = this.LayerView.FormsView.FormsViewModel;
                this.LayerView.Editor = this.FormsEditor;
                this.ShowToast("RotateCropToast", false);
                this.ShowToast("RotateCropInfoToast", false);
                break;

                case Talretec.PictureStyler.Service.ViewModel.eEditMode.RotateCrop:
                // A new rotate/crop editor is made each time this mode is entered; its Angle is
                // bound to the model, its starting rect comes from the model's crop rect, and rect
                // changes are written back through RotateCropEditor_RectChanged.
                var rotateCropEditor = RotateCropEditor.Create(this.LayerView, Color.FromRgb(226, 115, 100));
                rotateCropEditor.Cancel += RotateCropEdior_Cancel;
                rotateCropEditor.Ok += this.RotateCropEditor_Ok;
                rotateCropEditor.RectChanged += this.RotateCropEditor_RectChanged;
                var binding = new Binding("Angle");
                binding.Source = this.ViewModel;
                rotateCropEditor.SetBinding(RotateCropEditor.AngleProperty, binding);
                rotateCropEditor.Rect = this.ViewModel.CropRect;
                this.LayerView.Editor = rotateCropEditor;
                rotateCropEditor.Focusable = true;
                // The editor is made focusable and given focus so keyboard input goes to it.
                rotateCropEditor.Focus();
                this.ShowToast("RotateCropToast", true);
                this.ShowToast("RotateCropInfoToast", true);
                RotateSliderUpdator.Update();
                break;
            }
        }

        public object FindElement(string id)
        {
            // The id has to be non-empty and match at least one element; only the first match is
            // returned.
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id));
            IList list = FrameManager.Instance.FindElementsById(id);
            return list[0];
        }

        public void ToggleAppBar(string id)
        {
            AppBar appBar = FindElement(id) as AppBar;
            // Flips the bar's current open state.
            this.ToggleAppBar(id, !appBar.IsOpen);
        }

        public void ToggleAppBar(string id, bool isOpen)
        {
            // No bar opens or closes while there is no picture.
            if (this.ViewModel == null)
            {
                return;
            }

            AppBar appBar = FindElement(id) as AppBar;
            // Closing a bar closes every bar docked on the same side, this one included, along
            // with all sub-panels; opening a bar first closes only the sub-panels.
            if (isOpen == false)
            {
                this.CloseAllAppBars(appBar.DockType);
            }
            else
            {
                this.CloseAllAppBarPanels(); 
            }

            appBar.IsOpen = isOpen;
        }

        public void ToggleAllAppBars()
        {
            this.ToggleAppBar("BottomAppBar");
        }

        public void CloseAllAppBars()
        {
            this.CloseAllAppBarPanels();
            // Only direct children of the frame's center grid that are AppBar instances are
            // affected.
            foreach (UIElement element in this.frameCenterGrid.Children)
            {
                if (element is AppBar)
                {
                    (element as AppBar).IsOpen = false;
                }
            }
        }

        public void CloseAllAppBars(Dock dock)
        {
            this.CloseAllAppBarPanels();
            foreach (UIElement element in this.frameCenterGrid.Children)
            {
                if (element is AppBar && (element as AppBar).DockType == dock)
                {
                    (element as AppBar).IsOpen = false;
                }
            }
        }

        public void HideAppBarButton(int columnIndex)
        {
            AppBar appBar = FindElement("BottomAppBar") as AppBar;
            var grid = appBar.Content as System.Windows.Controls.Grid;
            var appBarGrid = grid.Children[0] as System.Windows.Controls.Grid;
            // Hides a bottom app bar button by setting its column to zero width; the bar's content
            // has to be a grid whose first child is the button grid.
            appBarGrid.ColumnDefinitions[columnIndex].Width = new GridLength(0);
        }

        public void ToggleAppBarPanel(string id)
        {
            AppBarSubPanel appBarPanel = FindElement(id) as AppBarSubPanel;
            bool oldIsOpen = appBarPanel.IsOpen;
            // The old state is read before every panel is closed; read afterwards, an open panel
            // would look closed and the toggle would reopen it.
            this.CloseAllAppBarPanels();

            appBarPanel.IsOpen = !oldIsOpen;

            // 사이즈 탭이면 퀵줄 적용을 해제한다
            if (id == "SizePanel" && appBarPanel.IsOpen)
            {
                Talretec.PictureStyler.App.PictureStyler.CurViewModel.IsFitZoom = false;
            }

            // Moving to any panel other than the sticker panel runs the sticker cancel actor when
            // stickers exist.
            if (id != "StickerPanel")
            {
                if (this.ViewModel != null && this.ViewModel.LayerViewModel.FormsViewModel != null && this.ViewModel.LayerViewModel.FormsViewModel.Collection.Count != 0)
                {
                    CancelStickerActor.Create().Run(null);
                }
            }
        }

        private void CloseAllAppBarPanels()
        {
            // Closing the size panel runs the resize cancel actor when the application has a
            // current view model.
            AppBarSubPanel appBarPanel = FindElement("SizePanel") as AppBarSubPanel;
            if (appBarPanel.IsOpen)
            {
                if (Talretec.PictureStyler.App.PictureStyler.CurViewModel != null)
                {
                    CancelResizeActor.Create().Run(null);
                }
                appBarPanel.IsOpen = false;
            }

            appBarPanel = FindElement("EffectPanel") as AppBarSubPanel;
            if (appBarPanel.IsOpen)
            {
                appBarPanel.IsOpen = false;
            }

            appBarPanel = FindElement("StickerPanel") as AppBarSubPanel;
            if (appBarPanel.IsOpen)
            {
                appBarPanel.IsOpen = false;
            }

            appBarPanel = FindElement("BorderPanel") as AppBarSubPanel;
            if (appBarPanel.IsOpen)
            {
                // The border cancel actor runs only when an effect other than the empty
                // Create(null, null) is set.
                if (this.ViewModel != null && this.ViewModel.LayerViewModel.BorderEffect != BorderEffect.Create(null, null))
                {
                    CancelBorderEffectActor.Create().Run(null);
                }
                appBarPanel.IsOpen = false;
            }

            appBarPanel = FindElement("MetadataPanel") as AppBarSubPanel;
            if (appBarPanel.IsOpen)
            {
                appBarPanel.IsOpen = false;
            }

            // The window is refreshed once, after every panel has been handled.
            FrameManager fm = FrameManager.Instance;
            fm.UpdateWindow();
        }

        // description:Toast를 보여줄지 말지를 결정한다.
        public void ShowToast(string id, bool isOpen)
        {
             if (this.LayerView == null)
             { 
                return;
             } 

             Toast toast = FindElement(id) as Toast;
             // Only the rotate/crop toast also animates the scroll viewer margin: opening it moves
             // the margin to 15, 50, 15, 95 and closing it returns to the default 8, 0, 8, 8. The
             // animation runs for 0.2 seconds, with a third of that time speeding up and a third
             // slowing down.
             if (id.Equals("RotateCropToast"))
             {
                Thickness margin = this.defaultMargin;
                if (isOpen)
                {
                    margin = new Thickness(15, 50, 15, 45 + 50);
                }

                float offsetDuration = 0.2f;
                ThicknessAnimation offsetAnimation = new ThicknessAnimation();
                offsetAnimation.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(offsetDuration));
                offsetAnimation.AccelerationRatio = 0.33;
                offsetAnimation.DecelerationRatio = 0.33;
                offsetAnimation.From = scrollViewer.Margin;
                offsetAnimation.To = margin;
                // SnapshotAndReplace starts from the current margin and drops the earlier clock, so
                // the animations don't pile up.
                this.scrollViewer.BeginAnimation(FrameworkElement.MarginProperty, offsetAnimation, HandoffBehavior.SnapshotAndReplace);
             }

             toast.IsOpen = isOpen;
        }

        private void RotateCropEdior_Cancel(object sender, RoutedEventArgs e)
        {
            // The window is refreshed only when the actor reports success; the other editor
            // handlers below follow the same pattern.
            if (CropCancelActor.Create().Run(null))
            {
                FrameManager fm = FrameManager.Instance;
                fm.UpdateWindow();
            }
        }
        
        private void RotateCropEditor_Ok(object sender, RoutedEventArgs e)
        {
            var rce = sender as RotateCropEditor;
            // The rotate/crop editor that raised the event is passed to the crop actor.
            if (Talretec.PictureStyler.App.CropActor.Create().Run(rce))
            {
                FrameManager fm = FrameManager.Instance;
                fm.UpdateWindow();
            }
        }

        private void RotateCropEditor_RectChanged(object sender, RoutedEventArgs e)
        {
            var rce = sender as RotateCropEditor;
            // Copies the editor's rect into the model's crop rect, then refreshes the crop info
            // display.
            this.ViewModel.CropRect = rce.Rect;
            RotateCropInfoUpdator.Update();
        }

        private void FormsEditor_TransformChanged(object sender, RoutedEventArgs e)
        {
            var formsEditor = sender as FormsEditor;
            // The new transforms and the target stickers are read from the editor that raised the
            // event.
            if (TransformStickerActor.Create(formsEditor.NewTransforms, formsEditor.TargetForms).Run(formsEditor))
            {
                FrameManager.Instance.UpdateWindow();
            }
        }

        private void FormsEditor_MenuClicked(object sender, RoutedEventArgs e)
        {
            var formsEditor = sender as FormsEditor;
            // A menu click on the forms editor runs the remove actor on the targeted stickers.
            if (RemoveStickerActor.Create(formsEditor.TargetForms).Run(formsEditor))
            {
                FrameManager.Instance.UpdateWindow();
            }
        }
    }
}
