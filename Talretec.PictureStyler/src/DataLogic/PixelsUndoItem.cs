/*
 * Holds one Pixels set for an Image of a Layer. Each Undo or Redo swaps that set with the image's
 * current pixels and tells the layer its pixels changed.
 */
using System;
using Talretec.DataLogic;
using Talretec.Type;
using Talretec.PictureStyler.Model;

namespace Talretec.PictureStyler.DataLogic
{
    internal sealed class PixelsUndoItem : UndoItem, IDisposable
    {
        private Layer Layer { get; set; }
        private Image Image { get; set; }
        private Pixels Pixels { get; set; }

        private PixelsUndoItem(Layer layer, Image image, bool pixelsClone)
        {
            Debug.AssertThrow(layer != null, eErrorCode.InvalidArgument);
            Debug.AssertThrow(image != null, eErrorCode.InvalidArgument);

            Layer = layer;
            Image = image;
            // With pixelsClone the item keeps a copy of the current pixels. Without it, the item
            // keeps the very object the image holds.
            if (pixelsClone)
                Pixels = image.Pixels.Clone();
            else
                Pixels = image.Pixels;
        }

        public static PixelsUndoItem Create(Layer layer, Image image, bool pixelsClone)
        {
            return new PixelsUndoItem(layer, image, pixelsClone);
        }

        public void Undo()
        {
            var t = Image.Pixels;
            Image.Pixels = Pixels;
            Pixels = t;

            Layer.NotifyChanged("Pixels");
        }

        /// <summary>
        /// A swap undoes itself, so Redo reuses Undo.
        /// </summary>
        public void Redo()
        {
            Undo();
        }

        /// <summary>
        /// Disposes whichever set is held at that moment. After a swap, that is the set not
        /// installed in Image.
        /// </summary>
        public void Dispose()
        {
            if (Pixels != null)
                Pixels.Dispose();
        }
    }
}
