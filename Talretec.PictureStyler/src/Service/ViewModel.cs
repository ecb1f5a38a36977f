/*
 * Presents one open document to the editing view. It observes the model Doc, owns a LayerViewModel
 * for the document's layer, and exposes zoom, scale, rotation angle, crop and edit mode as
 * bindable properties. Document notifications and layer property changes both lead into
 * ResetFitZoom and ResetContent, followed by PropertyChanged events for the bound view. The
 * displayed Image control shows a preview decoded straight from the file while nothing is edited,
 * and the layer's rendered background once the document is dirty.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using Talretec.Control;
using Talretec.DataLogic;
using Talretec.Frame.Manager;
using Talretec.Instrument;
using Talretec.PictureStyler.App;
using Talretec.Type;
using Talretec.Util;
using Talretec.ViewModel.Drawing;

using Size = System.Windows.Size;

namespace Talretec.PictureStyler.Service
{
    internal sealed class ViewModel : INotifyPropertyChanged, Observer, FormUnitConverter, IDisposable
    {
        public enum eEditMode
        {
            Normal,
            RotateCrop
        }

        private LayerViewModel layerViewModel = null;
        private Model.Doc doc = null;
        private ExifInfo cachedMetadata = null;

        /// <summary>
        /// Each document has its own undo history; the out-of-memory handling frees entries from
        /// the current view model's history.
        /// </summary>
        private UndoManager undoManager = UndoManager.CreateInstance();

        /// <summary>
        /// A WPF Image control reused for the whole lifetime; only its Source is swapped when
        /// content is rebuilt.
        /// </summary>
        private Image content = new Image();

        private ViewModel.eEditMode editMode = ViewModel.eEditMode.Normal;

        /// <summary>
        /// When true, ResetFitZoom computes zoom from the owner size so the view fits the content;
        /// setting Zoom directly turns this off.
        /// </summary>
        private bool isFitZoom = true;
        private float zoom = 1;
        private Size ownerSize = new Size(0, 0);

        /// <summary>
        /// Scale factors applied on top of the layer's contents size; any value other than 1 marks
        /// the document dirty.
        /// </summary>
        private float widthScale = 1;
        private float heightScale = 1;
        private bool fixedAspectRatio = true;
        private Degree angle = Degree.Create(0);
        private OffsetRect cropRect = OffsetRect.Create(0, 0, 0, 0);

        public UndoManager UndoManager
        {
            get { return undoManager; }
        }

        public LayerViewModel LayerViewModel
        {
            get { return this.layerViewModel; }
            private set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);
                this.layerViewModel = value;
            }
        }

        public Model.Doc Doc
        {
            get { return this.doc; }
            private set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);
                this.doc = value;
            }
        }

        public ExifInfo Metadata
        {
            get
            {
                if (this.cachedMetadata == null)
                {
                    // Read from the file at PathName on first access and cached for the rest of
                    // the view model's life.
                    this.cachedMetadata = new ExifInfo(new Uri(this.PathName));
                }

                return this.cachedMetadata;
            }
        }

        public Unit LogicalUnit
        {
            get { return Model.Doc.LogicalUnit; }
        }

        public int DocWidth
        {
            get
            {
                Debug.AssertThrow(this.Doc != null, eErrorCode.InvalidPointer);
                return this.Doc.Width;
            }
        }

        public int DocHeight
        {
            get
            {
                Debug.AssertThrow(this.Doc != null, eErrorCode.InvalidPointer);
                return this.Doc.Height;
            }
        }

        /// <summary>
        /// The layer's contents width times WidthScale, e.g. 1000 × 1.5 = 1500; ResetFitZoom fits
        /// this scaled size, not the raw one.
        /// </summary>
        private float ContentsWidth
        {
            get { return this.LayerViewModel.ContentsWidth * this.WidthScale; }
        }

        private float ContentsHeight
        {
            get { return this.LayerViewModel.ContentsHeight * this.HeightScale; }
        }

        public Image Content
        {
            get
            {
                // The control starts without a source, so the first read builds the content
                // lazily.
                if (this.content.Source == null)
                {
                    this.ResetContent();
                }

                return this.content;
            }
        }

        public double LabelHeight
        {
            get { return 0; }
        }

        public string ItemName
        {
            get { return System.IO.Path.GetFileName(this.PathName); }
        }

        public string Information
        {
            get
            {
                // Starts with a line break, then lists the folder, the size in KB rounded to two
                // places and the last write time. For example, a 1536-byte file shows 1.5KB.
                string s = string.Empty;
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.PathName);

                s = s + Environment.NewLine + StringsManager.Instance.GetResourceString("IDS_Path") + ": " + fileInfo.DirectoryName + Environment.NewLine;
                s = s + StringsManager.Instance.GetResourceString("IDS_Size") + ": " + Math.Round((double)(fileInfo.Length / (double)1024), 2) + "KB" + Environment.NewLine;
                s = s + StringsManager.Instance.GetResourceString("IDS_WriteTime") + ": " + fileInfo.LastWriteTime.ToString();

                return s;
            }
        }

        public bool IsFitZoom
        {
            get { return this.isFitZoom; }

            set
            {
                // The flag is stored before ResetFitZoom runs, because ResetFitZoom returns at
                // once when fitting is off; turning fitting on therefore recomputes zoom
                // immediately.
                this.isFitZoom = value;
                this.ResetFitZoom();

                this.NotifyPropertyChanged("Zoom");
                this.NotifyPropertyChanged("IsFitZoom");
            }
        }

        public float Zoom
        {
            get { return this.zoom; }

            set
            {
                // Turns fitting off first, so later owner-size or scale changes no longer
                // overwrite the chosen zoom. The value is then clamped: 12 becomes 10 and 0.01
                // becomes 0.05.
                this.IsFitZoom = false;
                this.zoom = ConstraintZoom(value);
                this.NotifyPropertyChanged("Zoom");
            }
        }

        public Size OwnerSize
        {
            get { return this.ownerSize; }

            set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);

                this.ownerSize = value;
                // A new owner size only changes zoom while fitting is on.
                this.ResetFitZoom();

                this.NotifyPropertyChanged("Zoom");
            }
        }

        public float WidthScale
        {
            get { return this.widthScale; }

            set
            {
                Debug.AssertThrow(0 < value);

                this.widthScale = value;

                // With the aspect ratio locked, the other scale is written through its field
                // rather than its property, so the HeightScale setter does not run and echo the
                // value back.
                if (this.FixedAspectRatio)
                {
                    this.heightScale = value;
                }

                this.ResetFitZoom();

                this.NotifyPropertyChanged("WidthScale");
                if (this.FixedAspectRatio)
                {
                    this.NotifyPropertyChanged("HeightScale");
                }
                this.NotifyPropertyChanged("Zoom");
            }
        }

        public float HeightScale
        {
            get { return this.heightScale; }

            set
            {
                Debug.AssertThrow(0 < value);

                this.heightScale = value;

                // Mirror of WidthScale; the field write keeps the two setters from calling each
                // other.
                if (this.FixedAspectRatio)
                {
                    this.widthScale = value;
                }

                this.ResetFitZoom();

                this.NotifyPropertyChanged("HeightScale");
                if (this.FixedAspectRatio)
                {
                    this.NotifyPropertyChanged("WidthScale");
                }
                this.NotifyPropertyChanged("Zoom");
            }
        }

        public bool FixedAspectRatio
        {
            get { return this.fixedAspectRatio; }

            set
            {
                // Changing the lock does not equalise scales already set; it only affects later
                // scale writes.
                this.fixedAspectRatio = value;

                this.NotifyPropertyChanged("FixedAspectRatio");
            }
        }

        public Degree Angle
        {
            get { return this.angle; }

            set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);

                this.angle = value;
                // A rotated content needs a different fit, since ResetFitZoom passes the angle to
                // MathUtil.ConstraintRect.
                this.ResetFitZoom();

                this.NotifyPropertyChanged("Angle");
                this.NotifyPropertyChanged("Zoom");
            }
        }

        public ViewModel.eEditMode EditMode
        {
            get { return this.editMode; }

            set
            {
                this.editMode = value;

                this.NotifyPropertyChanged("EditMode");
            }
        }

        public OffsetRect CropRect
        {
            get { return this.cropRect; }

            // Unlike the other setters, this one raises no change notification and does not refit
            // zoom.
            set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);

                this.cropRect = value;
            }
        }

        public bool IsDirty
        {
            // True as soon as any edit is pending: the layer view model or the model Doc reports
            // dirty, a scale differs from 1, or the angle or crop rectangle differs from a freshly
            // created zero value. ResetContent uses this to choose between the file preview and
            // the rendered background.
            get
            {
                if (this.LayerViewModel.IsDirty)
                {
                    return true;
                }

                if (Doc.IsDirty)
                {
                    return true;
                }

                if (this.WidthScale != 1 || this.HeightScale != 1)
                {
                    return true;
                }

                if (this.Angle != Degree.Create(0) || this.CropRect != OffsetRect.Create(0, 0, 0, 0))
                {
                    return true;
                }

                return false;
            }
        }

        public string PathName
        {
            // Follows the chain Doc, Layer, Image, ImageSource, so the path is the file the
            // document was opened from.
            get { return this.Doc.Layer.Image.Source.PathName; }
        }

        private ViewModel(Model.Doc doc)
        {
            Debug.AssertThrow(doc != null, eErrorCode.InvalidPointer);

            // Registers as an observer so that Update runs on the document's notifications;
            // Dispose removes the registration.
            this.Doc = doc;
            this.Doc.AddObserver(this);

            // The layer view model receives this object as its FormUnitConverter, so its
            // conversions use the document's logical unit.
            LayerViewModel layerViewModel = Service.LayerViewModel.Create(this.Doc.Layer, this);
            layerViewModel.PropertyChanged += this.LayerViewModel_PropertyChanged;
            this.LayerViewModel = layerViewModel;

            // UniformToFill centred in the owner: the image covers the available area and is
            // clipped evenly on both sides.
            this.content.Stretch = System.Windows.Media.Stretch.UniformToFill;
            this.content.HorizontalAlignment = HorizontalAlignment.Center;
            this.content.VerticalAlignment = VerticalAlignment.Center;
        }

        public static ViewModel Create(Model.Doc doc)
        {
            return new ViewModel(doc);
        }

        public void Dispose()
        {
            // Undoes the observer registration made in the constructor.
            this.Doc.RemoveObserver(this);
            this.LayerViewModel.Dispose();

            content = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            Debug.AssertThrow(propertyName != null, eErrorCode.InvalidPointer);

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Pixels, ResizeDoc, CropDoc and ApplySticker all mean the image changed, so each one
        /// refits zoom, rebuilds content and raises Pixels, Content and Zoom; any other name is
        /// ignored.
        /// </summary>
        public void Update(ObserverArg arg)
        {
            if (arg.Name == "Pixels")
            {
                this.ResetFitZoom();
                this.ResetContent();

                this.NotifyPropertyChanged("Pixels");
                this.NotifyPropertyChanged("Content");
                this.NotifyPropertyChanged("Zoom");
            }
            else if (arg.Name == "ResizeDoc")
            {
                this.ResetFitZoom();
                this.ResetContent();

                this.NotifyPropertyChanged("Pixels");
                this.NotifyPropertyChanged("Content");
                this.NotifyPropertyChanged("Zoom");
            }
            else if (arg.Name == "CropDoc")
            {
                this.ResetFitZoom();
                this.ResetContent();

                this.NotifyPropertyChanged("Pixels");
                this.NotifyPropertyChanged("Content");
                this.NotifyPropertyChanged("Zoom");
            }
            else if (arg.Name == "ApplySticker")
            {
                this.ResetFitZoom();
                this.ResetContent();

                this.NotifyPropertyChanged("Pixels");
                this.NotifyPropertyChanged("Content");
                this.NotifyPropertyChanged("Zoom");
            }
        }

        /// <summary>
        /// Converts logical units to render pixels using the Dpi of the shared logical unit;
        /// RenderToLogical is the inverse.
        /// </summary>
        public float LogicalToRender(int value)
        {
            return UnitConverter.LogicalToPx(value, this.LogicalUnit.Dpi);
        }

        public int RenderToLogical(float value)
        {
            return UnitConverter.PxToLogical(value, this.LogicalUnit.Dpi);
        }

        /// <summary>
        /// Background and BorderEffect changes from the layer alter what ResetContent shows, so the
        /// content is rebuilt; other layer properties are ignored.
        /// </summary>
        private void LayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Background")
            {
                this.ResetContent();

                this.NotifyPropertyChanged("Content");
            }
            else if (e.PropertyName == "BorderEffect")
            {
                this.ResetContent();

                this.NotifyPropertyChanged("Content");
                this.NotifyPropertyChanged("BorderEffect");
            }
        }

        /// <summary>
        /// Fits the scaled contents into the owner area. For example, owner 800×600 and contents
        /// 1600×800 give ratios 0.5 and 0.75, so an 800×400 rectangle is centred in the owner and
        /// passed to MathUtil.ConstraintRect with the angle. If it comes back unchanged, zoom
        /// becomes 0.5.
        /// </summary>
        public void ResetFitZoom()
        {
            if (this.IsFitZoom == false)
            {
                return;
            }

            // A zero contents size would divide by zero, so the current zoom is kept.
            if (this.ContentsWidth == 0 || this.ContentsHeight == 0)
            {
                return;
            }

            float widthRatio = (float)(this.OwnerSize.Width / this.ContentsWidth);
            float heightRatio = (float)(this.OwnerSize.Height / this.ContentsHeight);

            float ratio = MathUtil.Min(widthRatio, heightRatio);

            float contentsWidth = this.ContentsWidth * ratio;
            float contentsHeight = this.ContentsHeight* ratio;

            RectF ownerRect = RectF.Create(0, 0, (float)this.OwnerSize.Width, (float)this.OwnerSize.Height);
            RectF contentsRect = RectF.CreateFromCenter(ownerRect.Center, contentsWidth, contentsHeight);

            contentsRect = MathUtil.ConstraintRect(ownerRect, contentsRect, this.Angle);

            widthRatio = contentsRect.Width / this.ContentsWidth;
            heightRatio = contentsRect.Height / this.ContentsHeight;

            // The smaller ratio keeps both dimensions inside the constrained rectangle. Only a
            // lower bound of 0.05 is applied here, unlike ConstraintZoom, which also caps at 10.
            this.zoom = MathUtil.Min(widthRatio, heightRatio);

            if (this.zoom < 0.05f)
            {
                this.zoom = 0.05f;
            }
        }

        private static float ConstraintZoom(float zoom)
        {
            return MathUtil.Clamp(zoom, 0.05f, 10.0f);
        }

        private void ResetContent()
        {
            // Nothing edited yet, so a preview is decoded straight from the source file instead of
            // rendering the layer.
            if (this.IsDirty == false)
            {
                BitmapImage bitmapImage = new BitmapImage();

                bitmapImage.BeginInit();
                // The ImageSource keeps one stream for all reads, so its position is reset to the
                // start before decoding.
                this.Doc.Layer.Image.Source.Stream.Data.Seek(0, System.IO.SeekOrigin.Begin);
                bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                bitmapImage.StreamSource = this.Doc.Layer.Image.Source.Stream.Data;
                // The preview is decoded at this pixel width; WPF scales the height to keep the
                // aspect ratio.
                bitmapImage.DecodePixelWidth = 96;
                bitmapImage.EndInit();

                this.content.Source = bitmapImage;

                return;
            }

            // Rendering the background may run out of memory; each failure drops the first undo
            // entry and forces a collection before trying again.
            while (true)
            {
                try
                {
                    this.content.Source = this.LayerViewModel.Background;
                    break;
                }
                catch (OutOfMemoryException)
                {
                    // With no undo entries left, the user is warned and CloseActor is run.
                    if (App.PictureStyler.CurViewModel.UndoManager.Collection.Count == 0)
                    {
                        AppDialog appDialog = new AppDialog(StringsManager.Instance.GetResourceString("IDS_Warning"),
                        StringsManager.Instance.GetResourceString("IDS_AppDlg_09"),
                        StringsManager.Instance.GetResourceString("IDS_Confirm"));
                        appDialog.ShowDialog();

                        new CloseActor().Run(null);
                    }

                    App.PictureStyler.CurViewModel.UndoManager.RemoveFirst();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
        }
    }
}
