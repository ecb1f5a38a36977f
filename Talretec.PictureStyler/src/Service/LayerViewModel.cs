/*
 * Presents one model layer to the view. It wraps the layer's forms in a FormsViewModel, renders
 * the layer pixels into a cached bitmap with the current border effect applied, and reports
 * content size and dirty state. The bitmap is built lazily in Background. It is dropped whenever
 * the border effect changes or the layer reports a Pixels update, and each drop raises
 * PropertyChanged so bindings fetch it again. The object observes its layer from construction
 * until Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

using Talretec.Util;
using Talretec.Type;
using Talretec.ViewModel.Drawing;
using Talretec.Presenter;

using Talretec.Frame;
using Talretec.PictureStyler.App;

namespace Talretec.PictureStyler.Service
{
    internal sealed class LayerViewModel : INotifyPropertyChanged, Observer, IDisposable
    {
        public Model.Layer Layer
        {
            get
            {
                return layer;
            }
            // Setting the layer also builds a new FormsViewModel from FormUnitConverter, so the
            // converter must be set first, as the constructor does.
            private set
            {
                Debug.AssertThrow(null != value, eErrorCode.ArgumentNull);
                layer = value;
                formsViewModel = FormsViewModel.Create(layer.Forms, FormUnitConverter);
            }
        }

        public FormsViewModel FormsViewModel
        {
            get
            {
                return formsViewModel;
            }
        }

        /// <summary>
        /// Builds the bitmap on the first read after an invalidation. An effect equal to the empty
        /// one means no border. Otherwise the border is applied to a clone, so the layer's own
        /// pixels stay untouched.
        /// </summary>
        public BitmapSource Background
        {
            get
            {
                if (null == cachedBackground)
                {
                    Pixels pixels = Layer.Image.Pixels;
                    while (true)
                    {
                        try
                        {
                            if (BorderEffect == Service.BorderEffect.Create(null, null))
                            {
                                cachedBackground = PixelsUtil.PixelsToBitmapSource(pixels);
                            }
                            else
                            {
                                Pixels temp = pixels.Clone();
                                BorderEffectEffector.Create(BorderEffect).Apply(temp);
                                cachedBackground = PixelsUtil.PixelsToBitmapSource(temp);
                            }
                        }
                        catch (OutOfMemoryException)
                        {
                            // On out-of-memory, this discards the oldest undo entry, pauses,
                            // collects garbage and retries the render. Once no undo entries are
                            // left, it warns the user and returns the cache, which is still null
                            // here because the failed assignment never completed.
                            if (App.PictureStyler.CurViewModel.UndoManager.Collection.Count == 0)
                            {
                                Control.AppDialog ad = new Control.AppDialog(Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Warning"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_AppDlg_09"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Confirm"));
                                ad.ShowDialog();
                                System.Threading.Thread.Sleep(500);
                                System.GC.Collect();
                                System.GC.WaitForPendingFinalizers();
                                return cachedBackground;
                            }
                            App.PictureStyler.CurViewModel.UndoManager.RemoveFirst();
                            System.Threading.Thread.Sleep(500);
                            System.GC.Collect();
                            System.GC.WaitForPendingFinalizers();
                            continue;
                        }
                        break;
                    }
                }
                return cachedBackground;
            }
        }

        /// <summary>
        /// Reports 0 when the layer image has no pixels yet; PixelHeight follows the same rule.
        /// </summary>
        public int PixelWidth
        {
            get
            {
                if (null == Layer.Image.Pixels)
                {
                    return 0;
                }
                return Layer.Image.Pixels.Width;
            }
        }

        public int PixelHeight
        {
            get
            {
                if (null == Layer.Image.Pixels)
                {
                    return 0;
                }
                return Layer.Image.Pixels.Height;
            }
        }

        /// <summary>
        /// Starts from the image rectangle at the origin and unites it with the forms' bounds when
        /// there are any, so forms reaching past the image count toward the content size.
        /// </summary>
        public float ContentsWidth
        {
            get
            {
                RectF ImageBounds = RectF.Create(0, 0, PixelWidth, PixelHeight);
                if (FormsViewModel.Bounds != null)
                {
                    ImageBounds.Union(FormsViewModel.Bounds);
                }
                return ImageBounds.Width;
            }
        }

        public float ContentsHeight
        {
            get
            {
                RectF ImageBounds = RectF.Create(0, 0, PixelWidth, PixelHeight);
                if (FormsViewModel.Bounds != null)
                {
                    ImageBounds.Union(FormsViewModel.Bounds);
                }
                return ImageBounds.Height;
            }
        }

        public BorderEffect BorderEffect
        {
            get
            {
                return borderEffect;
            }
            // Replacing the effect drops the cached bitmap and notifies Background before
            // BorderEffect, so the next Background read renders with the new effect.
            set
            {
                Debug.AssertThrow(null != value, eErrorCode.ArgumentNull);
                borderEffect = value;
                cachedBackground = null;
                NotifyPropertyChanged("Background");
                NotifyPropertyChanged("BorderEffect");
            }
        }

        public FormUnitConverter FormUnitConverter
        {
            get
            {
                return formUnitConverter;
            }
            set
            {
                Debug.AssertThrow(null != value, eErrorCode.ArgumentNull);
                formUnitConverter = value;
            }
        }

        /// <summary>
        /// A layer counts as dirty when it has any form or any border other than the empty one;
        /// pixel edits alone do not make it dirty here.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (0 < FormsViewModel.Collection.Count)
                {
                    return true;
                }
                if (BorderEffect != Service.BorderEffect.Create(null, null))
                {
                    return true;
                }
                return false;
            }
        }

        private Model.Layer layer;
        private FormsViewModel formsViewModel;
        private BitmapSource cachedBackground = null;
        /// <summary>
        /// Starts as the empty effect built from two nulls; Background and IsDirty treat any effect
        /// equal to it as no border.
        /// </summary>
        private BorderEffect borderEffect = Service.BorderEffect.Create(null, null);
        private FormUnitConverter formUnitConverter;

        /// <summary>
        /// The converter is assigned before the layer because the Layer setter uses it to build the
        /// forms view model.
        /// </summary>
        private LayerViewModel(Model.Layer layer, FormUnitConverter formUnitConverter)
        {
            Debug.AssertThrow(null != layer, eErrorCode.ArgumentNull);
            Debug.AssertThrow(null != formUnitConverter, eErrorCode.ArgumentNull);
            FormUnitConverter = formUnitConverter;
            Layer = layer;
            Layer.AddObserver(this);
        }

        public static LayerViewModel Create(Model.Layer layer, FormUnitConverter formUnitConverter)
        {
            return new LayerViewModel(layer, formUnitConverter);
        }

        /// <summary>
        /// Stops observing the layer before releasing the forms view model and the cached bitmap.
        /// </summary>
        public void Dispose()
        {
            Layer.RemoveObserver(this);
            FormsViewModel.Dispose();
            cachedBackground = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            Debug.AssertThrow(null != propertyName, eErrorCode.ArgumentNull);

            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Only a Pixels notification invalidates the bitmap; other names are ignored.
        /// </summary>
        public void Update(ObserverArg arg)
        {
            if ("Pixels" == arg.Name)
            {
                cachedBackground = null;
                NotifyPropertyChanged("Background");
            }
        }
    }
}
