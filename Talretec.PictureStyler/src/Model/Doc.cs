/*
 * Holds one open picture document: a single Layer plus a width and height in a logical unit shared
 * by all documents. The size is derived lazily from the layer image's pixel size unless a caller
 * sets it. The dirty flag is kept here for the view model to read. Disposing the document passes
 * down through the layer to the image and its file stream.
 */
using System;

using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Model
{
    internal sealed class Doc : Publisher, IDisposable
    {
        /// <summary>
        /// One logical unit for every document; Width, Height and the view model's render
        /// conversions all use its Dpi.
        /// </summary>
        private static readonly Unit unit = Unit.Create(914400);

        private Layer layer = null;

        private int? width = null;
        private int? height = null;

        private bool isDirty = false;

        public static Unit LogicalUnit
        {
            get { return unit; }
        }

        public Layer Layer
        {
            get { return this.layer; }
            private set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);
                this.layer = value;
            }
        }

        public int Width
        {
            get
            {
                // Reading Width makes Image.Pixels load. That getter returns null when memory runs
                // out with no undo entries left, and then this assertion fails.
                Debug.AssertThrow(this.Layer.Image.Pixels != null, eErrorCode.InvalidPointer);

                // Computed from the pixel width on first read and cached, so afterwards it no
                // longer follows the pixels. The setter replaces it and accepts only positive
                // values.
                if (this.width == null)
                {
                    this.width = Talretec.Util.UnitConverter.PxToLogical(this.Layer.Image.Pixels.Width, LogicalUnit.Dpi);
                }
                return this.width.Value;
            }

            set
            {
                Debug.AssertThrow(0 < value);
                this.width = value;
            }
        }

        public int Height
        {
            get
            {
                Debug.AssertThrow(this.Layer.Image.Pixels != null, eErrorCode.InvalidPointer);

                if (this.height == null)
                {
                    this.height = Talretec.Util.UnitConverter.PxToLogical(this.Layer.Image.Pixels.Height, LogicalUnit.Dpi);
                }
                return this.height.Value;
            }

            set
            {
                Debug.AssertThrow(0 < value);
                this.height = value;
            }
        }

        public bool IsDirty
        {
            get { return this.isDirty; }

            set { this.isDirty = value; }
        }

        private Doc(Layer layer)
        {
            Debug.AssertThrow(layer != null, eErrorCode.InvalidPointer);

            this.Layer = layer;
        }

        public static Doc Create(Layer layer)
        {
            return new Doc(layer);
        }

        void IDisposable.Dispose()
        {
            ((IDisposable)this.Layer).Dispose();
        }
    }
}
