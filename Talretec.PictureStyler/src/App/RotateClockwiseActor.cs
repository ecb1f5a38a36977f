/*
 * Rotates the current picture a quarter turn in either direction. It first plays a 0.2-second
 * animation on the layer view's RotateTransform, then applies a real rotation to the document when
 * the animation completes. OnRun locks rendering of a RotateCropEditor and starts the animation.
 * The Completed handler resets the transform and angle, applies any pending resize through
 * ResizeActor, and runs RotateCWAction inside an undo group. On running out of memory it drops the
 * oldest undo entries one at a time and retries; at the end it swaps the width and height scales,
 * unlocks the editor and updates the window.
 */
using System;
using System.Windows.Media;
using Talretec.Control;
using Talretec.DataLogic;
using Talretec.Frame;
using Talretec.PictureStyler.Service;
using Talretec.Type;
using Talretec.View;

namespace Talretec.PictureStyler.App
{
    internal sealed class RotateClockwiseActor : PictureStylerActor
    {
        private static bool isRotating = false;
        /// <summary>
        /// True means clockwise (+90 degrees); false means counter-clockwise (-90 degrees).
        /// </summary>
        private bool Clockwise { get; set; }

        public RotateClockwiseActor(bool clockwise)
        {
            Clockwise = clockwise;
        }

        public static RotateClockwiseActor Create(bool clockwise)
        {
            return new RotateClockwiseActor(clockwise);
        }

        protected override bool OnRun(object element)
        {
            isRotating = true;
            if (PictureStyler.CurViewModel == null) {
                return false;
            }

            // The render lock stays on until the Completed handler clears it after the real
            // rotation.
            RotateCropEditor editor = PictureStyler.ViewHolder.Editor as RotateCropEditor;
            if (editor != null) {
                editor.RenderLock = true;
            }

            System.Windows.Media.RotateTransform curTransform = PictureStyler.ViewHolder.LayerView.LayoutTransform as System.Windows.Media.RotateTransform;
            float angle = curTransform != null ? (float)curTransform.Angle : 0.0f;
            Degree nextAngle = Degree.Create(angle);
            angle = nextAngle.Value;
            float toAngle = 90.0f;
            if (Clockwise) {
                toAngle = 90.0f;
            }else {
                toAngle = -90.0f;
            }
            System.Windows.Media.Animation.DoubleAnimation rotateAni = new System.Windows.Media.Animation.DoubleAnimation();
            rotateAni.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(0.2));
            rotateAni.AccelerationRatio = 0.33;
            rotateAni.DecelerationRatio = 0.33;
            // The animation always runs from 0 to plus or minus 90, spending a third of its time
            // accelerating and a third decelerating.
            rotateAni.From = 0;
            rotateAni.To = toAngle;
            rotateAni.Completed += new EventHandler(rotateAni_Completed);
            // A RotateTransform is installed when the layout transform is missing or of another
            // type, so that the Angle animation has a target.
            if (!(PictureStyler.ViewHolder.LayerView.LayoutTransform is System.Windows.Media.RotateTransform)) {
                PictureStyler.ViewHolder.LayerView.LayoutTransform = new RotateTransform();
            }
            // Compose adds this animation to any animation already running on Angle instead of
            // replacing it.
            PictureStyler.ViewHolder.LayerView.LayoutTransform.BeginAnimation(System.Windows.Media.RotateTransform.AngleProperty, rotateAni, System.Windows.Media.Animation.HandoffBehavior.Compose);

            return true;
        }

        /// <summary>
        /// Runs when the animation completes: the visual rotation is discarded and replaced by a
        /// rotation of the image data.
        /// </summary>
        private void rotateAni_Completed(object sender, EventArgs e)
        {
            Debug.AssertThrow(PictureStyler.CurViewModel != null);
            PictureStyler.ViewHolder.LayerView.FlipAnimationEnabled = true;
            // The transform and the stored angle go back to 0 because the rotation is about to be
            // applied to the image itself, and the rotate slider is refreshed to match.
            PictureStyler.ViewHolder.LayerView.LayoutTransform = new RotateTransform(0);
            PictureStyler.CurViewModel.Angle = Degree.Create(0);
            RotateSliderUpdator.Update();

            // Pending width and height scales are applied before rotating; when both are 1, Resize
            // returns false and changes nothing.
            ResizeActor.Create().Run(null);

            // This Begin is matched by an End on both exits: the normal path below and the give-up
            // path inside the catch.
            PictureStyler.CurViewModel.UndoManager.Begin();
            PictureStyler.CurViewModel.UndoManager.Record(ViewModelUndoItem.Create(PictureStyler.CurViewModel, PictureStyler.ViewHolder), false);
            // Retry loop: each OutOfMemoryException removes the first undo entry, waits 500 ms and
            // forces a garbage collection before trying again. If the undo collection is already
            // empty, a warning is shown and the handler returns early.
            while (true) {
                try {
                    RotateCWAction action = RotateCWAction.Create(PictureStyler.CurViewModel, Clockwise);
                    ActionManager.Instance.Excute(action);
                }
                catch (System.OutOfMemoryException) {
                    if (PictureStyler.CurViewModel.UndoManager.Collection.Count == 0) {
                        AppDialog disableMessage = new AppDialog(Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Warning"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_AppDlg_09"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Confirm"));
                        disableMessage.ShowDialog();
                        System.Threading.Thread.Sleep(500);
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                        PictureStyler.CurViewModel.UndoManager.End();
                        isRotating = false;
                        return;
                    }
                    PictureStyler.CurViewModel.UndoManager.RemoveFirst();
                    System.Threading.Thread.Sleep(500);
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    continue;
                }
                break;
            }

            // A quarter turn exchanges width and height, so the pending scales are swapped too.
            // FixedAspectRatio is off during the swap and restored afterwards.
            bool fix = PictureStyler.CurViewModel.FixedAspectRatio;
            PictureStyler.CurViewModel.FixedAspectRatio = false;
            float tempHeight = PictureStyler.CurViewModel.WidthScale;
            PictureStyler.CurViewModel.WidthScale = PictureStyler.CurViewModel.HeightScale;
            PictureStyler.CurViewModel.HeightScale = tempHeight;
            PictureStyler.CurViewModel.FixedAspectRatio = fix;

            PictureStyler.ViewHolder.LayerView.FlipAnimationEnabled = false;
            RotateCropEditor editor = PictureStyler.ViewHolder.Editor as RotateCropEditor;
            if (editor != null) {
                editor.RenderLock = false;
            }
            PictureStyler.CurViewModel.UndoManager.End();

            Talretec.Frame.FrameManager.Instance.UpdateWindow();
            isRotating = false;
        }
	}
}
