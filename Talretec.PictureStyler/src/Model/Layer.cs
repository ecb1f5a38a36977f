/*
 * A single image layer: the Image it draws, a blend type that defaults to normal, and a Forms
 * collection that starts empty and can be replaced but not set to null. Disposing the layer
 * disposes its image, which in turn releases the file stream and pixels.
 */
using System;

using Talretec.Model.Drawing;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Model
{
    internal sealed class Layer : Publisher, IDisposable
    {
        private Image image = null;
        private Forms forms = Talretec.Model.Drawing.Forms.Create();

        public Image Image
        {
            get { return this.image; }
        }

        public eBlendType BlendType
        { get; set; }

        public Forms Forms
        {
            get { return this.forms; }
            set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);

                this.forms = value;
            }
        }

        private Layer(Image image, eBlendType blendType)
        {
            Debug.AssertThrow(image != null, eErrorCode.InvalidPointer);

            this.image = image;
            this.BlendType = blendType;
        }

        public static Layer Create(Image image, eBlendType blendType)
        {
            return new Layer(image, blendType);
        }

        /// <summary>
        /// Same as the two-argument overload with eBlendType.normal.
        /// </summary>
        public static Layer Create(Image image)
        {
            Debug.AssertThrow(image != null, eErrorCode.InvalidPointer);
            return new Layer(image, eBlendType.normal);
        }

        void IDisposable.Dispose()
        {
            ((IDisposable)this.Image).Dispose();
        }
    }
}
