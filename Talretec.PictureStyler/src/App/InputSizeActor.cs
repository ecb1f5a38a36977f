/*
 * Writes a fixed length into the Width text box for a landscape layer, or into Height otherwise.
 * The size presets and the double and half actors all go through it.
 */
using System.Collections;
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Service;
using Talretec.PictureStyler.Util;
using Talretec.Type;

namespace Talretec.PictureStyler.App
{
	internal sealed class InputSizeActor : PictureStylerActor
	{
        /// <summary>
        /// Target length in pixels; the constructor asserts that it is non-zero.
        /// </summary>
        private float Length { get; set; }

        private InputSizeActor(float length)
        {
            Debug.AssertThrow(length != 0);
            Length = length;
        }

        public static InputSizeActor Create(float length)
        {
            return new InputSizeActor(length);
        }

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null) {
                return false;
            }
            IList wids = FrameManager.Instance.FindElementsById("Width");
            TextBox cwid = wids[0] as TextBox;
            Debug.AssertThrow(cwid != null);
            wids = FrameManager.Instance.FindElementsById("Height");
            TextBox chei = wids[0] as TextBox;
            Debug.AssertThrow(chei != null);

            // Same orientation rule as the callers, with square layers using Height. Only the box
            // for the longer side is written; the other box is left as it is.
            if (PictureStyler.CurViewModel.LayerViewModel.PixelWidth > PictureStyler.CurViewModel.LayerViewModel.PixelHeight) {
                cwid.Text = Length.ToString();
            }
            else {
                chei.Text = Length.ToString();
            }
            return true;
        }
	}
}
