/*
 * Wraps one picture file: its ImageSource and the decoded pixels. The injected PixelsLoader loads
 * the pixels from the source stream on first use. When decoding runs out of memory, the getter
 * frees undo history of the current view model and retries, giving up only when no undo entries
 * remain. Disposal releases the source and any pixels already decoded.
 */
using System;

using Talretec.Control;
using Talretec.DataLogic;
using Talretec.Frame.Manager;
using Talretec.PictureStyler.App;
using Talretec.Type;
using Talretec.Util;

using Thread = System.Threading.Thread;
using System.Windows;

namespace Talretec.PictureStyler.Model
{
    internal sealed class Image : IDisposable
    {
        private readonly ImageSource source;
        private Type.Pixels pixels = null;

        public ImageSource Source
        {
            get { return source; }
        }

        private PixelsLoader PixelsLoader
        { get; set; }

        public Type.Pixels Pixels
        {
            get
            {
                if (this.pixels == null)
                {
                    // Retries until a load succeeds. Each OutOfMemoryException drops the first
                    // undo entry, waits half a second and forces a full collection before the next
                    // try, so every retry runs with less undo history held.
                    while (true)
                    {
                        try
                        {
                            this.pixels = this.PixelsLoader.Load(this.Source.Stream);
                            break;
                        }
                        catch (OutOfMemoryException)
                        {
                            // With no undo entries left there is nothing more to free, so the user
                            // is warned and the getter returns null with the field still unset;
                            // the next read tries the load again.
                            if (App.PictureStyler.CurViewModel.UndoManager.Collection.Count == 0)
                            {
                                AppDialog appDialog = new AppDialog(StringsManager.Instance.GetResourceString("IDS_Warning"),
                                StringsManager.Instance.GetResourceString("IDS_AppDlg_09"),
                                StringsManager.Instance.GetResourceString("IDS_Confirm"));
                                appDialog.ShowDialog();

                                Thread.Sleep(500);
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                
                                return null;
                            }
                            else
                            {
                                App.PictureStyler.CurViewModel.UndoManager.RemoveFirst();
                                Thread.Sleep(500);
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                            }
                        }
                    }
                }

                return this.pixels;
            }

            set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);
                this.pixels = value;
            }
        }

        public bool IsPixelsNull
        {
            get
            {
                // Checks the field directly so callers can test for decoded pixels without
                // triggering the load in the Pixels getter.
                if (this.pixels != null)
                {
                    return false;
                }

                return true;
            }
        }

        private Image(ImageSource source, PixelsLoader loader)
        {
            Debug.AssertThrow(source != null, eErrorCode.InvalidPointer);
            Debug.AssertThrow(loader != null, eErrorCode.InvalidPointer);

            this.source = source;
            this.PixelsLoader = loader;
        }

        public static Image Create(ImageSource source, PixelsLoader loader)
        {
            return new Image(source, loader);
        }

        void IDisposable.Dispose()
        {
            if (Source != null)
            {
                ((IDisposable)Source).Dispose();
            }
            if (this.pixels != null)
            {
                pixels.Dispose();
            }
        }
    }
}
