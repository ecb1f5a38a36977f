/*
 * Turns UI commands into edits on PictureStyler.CurViewModel. The rotate/crop actors enter,
 * adjust, apply and cancel a single edit mode: the mode is switched on with fit zoom, the angle
 * follows a slider while the mode is on, and the crop is applied from the editor's rect and angle
 * inside one undo group. EffectActor maps the Id of the item picked in a PhotoListBox to one of
 * the one-shot effect actors below it and runs that actor. When the effect throws
 * OutOfMemoryException, it drops undo entries one at a time and retries. Each effect actor builds
 * one action for the current view model, some with a fixed strength, colour pair or type, and
 * hands it to Frame.ActionManager.Instance.Excute. Every actor returns false and changes nothing
 * when there is no current view model.
 */
using System;
using Talretec.PictureStyler.Service;
using static Talretec.PictureStyler.Service.ViewModel;
using Talretec.Type;
using Talretec.View;
using Talretec.Control;
using Talretec.Frame.Manager;

namespace Talretec.PictureStyler.App
{
    #region =====================================================================================================================

    /// <summary>
    /// Toggle for rotate/crop mode: one run enters it and the next leaves it, and both directions
    /// close the bottom app bars afterwards.
    /// </summary>
    internal sealed class CropEditActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        /// <summary>
        /// Returns false only when there is no current view model. The element argument is not
        /// read, so any caller value works.
        /// </summary>
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Leaving the mode here only resets EditMode. CropRect and Angle keep whatever was set
            // while editing, whereas CropCancelActor also zeroes the rect.
            if (PictureStyler.CurViewModel.EditMode == eEditMode.RotateCrop)
                PictureStyler.CurViewModel.EditMode = eEditMode.Normal;
            else
            {
                // IsFitZoom is assigned before EditMode, so anything that reacts to the mode
                // change already sees fit zoom switched on.
                PictureStyler.CurViewModel.IsFitZoom = true;
                PictureStyler.CurViewModel.EditMode = eEditMode.RotateCrop;
            }

            // Runs on both branches, so toggling in either direction dismisses whatever app bars
            // are docked at the bottom.
            PictureStyler.ViewHolder.CloseAllAppBars(System.Windows.Controls.Dock.Bottom);

            return true;
        }

        #endregion
    }

    #endregion

    #region =====================================================================================================================

    /// <summary>
    /// Live angle control for rotate/crop mode, driven by a Slider. Outside that mode a run changes
    /// nothing and returns false.
    /// </summary>
    internal sealed class RotateEditActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        /// <summary>
        /// Precondition: element is the Slider whose current value is the angle to apply.
        /// </summary>
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            if (PictureStyler.CurViewModel.EditMode != eEditMode.RotateCrop)
                return false;

            var slider = element as Slider;
            // The slider's double value is narrowed to float and wrapped as a Degree; for example,
            // a value of 12.5 sets Angle to Degree.Create(12.5f). No clamping or rounding happens
            // here, so the slider's own range is what bounds the angle.
            PictureStyler.CurViewModel.Angle = Degree.Create((float)slider.Value);

            return true;
        }

        #endregion
    }

    #endregion

    #region =====================================================================================================================

    /// <summary>
    /// Applies the pending rotate/crop. It refuses a crop that leaves under a pixel on either axis,
    /// resets the editing state, and records the zoom and the crop in one undo group.
    /// </summary>
    internal sealed class CropActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        /// <summary>
        /// Factory for a stateless actor; each call returns a fresh instance.
        /// </summary>
        public static CropActor Create()
        {
            return new CropActor();
        }

        /// <summary>
        /// Returns false with no change when there is no view model or when the mode is not
        /// rotate/crop. It also returns false after the dialog for a too-small crop.
        /// </summary>
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            if (PictureStyler.CurViewModel.EditMode != eEditMode.RotateCrop)
                return false;

            // The rect and angle to apply are read from this editor rather than from the view
            // model, so the current editor has to be a RotateCropEditor. The assert is given
            // eErrorCode.ViewModel for the case where it is not.
            var editor = PictureStyler.ViewHolder.Editor as RotateCropEditor;
            Debug.AssertThrow(editor != null, eErrorCode.ViewModel);

            // 미리보기 완료처리
            ResizeActor.Create().Run(null);

            // The ResizeActor run just above comes before this size check, so it has already run
            // even when the crop is then refused. Width and height are the layer's pixel size as
            // double.
            double width = PictureStyler.CurViewModel.LayerViewModel.PixelWidth;
            double height = PictureStyler.CurViewModel.LayerViewModel.PixelHeight;

            // Left and Right are used as fractions of the pixel width cut from each side, so the
            // remaining width is width × (1 − Left − Right). For example, width 1000 with Left 0.2
            // and Right 0.3 gives 1000 − (200 + 300) = 500 pixels.
            double xp = width - (float)(PictureStyler.CurViewModel.LayerViewModel.PixelWidth * PictureStyler.CurViewModel.CropRect.Left + PictureStyler.CurViewModel.LayerViewModel.PixelWidth * PictureStyler.CurViewModel.CropRect.Right);
            // Same calculation for height with Top and Bottom. For example, height 800 with Top
            // 0.5 and Bottom 0.499 gives 800 − (400 + 399.2) = 0.8, which the check below rejects.
            double yp = height - (float)(PictureStyler.CurViewModel.LayerViewModel.PixelHeight * PictureStyler.CurViewModel.CropRect.Top + PictureStyler.CurViewModel.LayerViewModel.PixelHeight * PictureStyler.CurViewModel.CropRect.Bottom);

            // The check uses absolute values under one pixel on either axis. When it fails,
            // nothing after this point has run, so the mode, the crop rect and the undo history
            // are left as they were.
            if (Math.Abs(xp) < 1 || Math.Abs(yp) < 1)
            {
                // Title, message and button text are looked up by resource id, so the wording
                // lives in the string resources.
                AppDialog appDialog = new AppDialog(StringsManager.Instance.GetResourceString("IDS_Crop"), StringsManager.Instance.GetResourceString("IDS_AppDlg_03"), StringsManager.Instance.GetResourceString("IDS_Confirm"));
                appDialog.ShowDialog();
                return false;
            }

            // Captured before the view model is reset below, so CropDocAction receives the rect
            // and angle the editor held when the crop was confirmed.
            OffsetRect srcRect = editor.Rect;
            Degree srcAngle = editor.Angle;

            // The editing state is reset before the undo group opens: mode back to normal, angle
            // 0, fit zoom on, and the same empty CropRect that CropCancelActor leaves.
            PictureStyler.CurViewModel.EditMode = eEditMode.Normal;
            PictureStyler.CurViewModel.Angle = Degree.Create(0);
            PictureStyler.CurViewModel.IsFitZoom = true;
            PictureStyler.CurViewModel.CropRect = OffsetRect.Create(0f, 0f, 0f, 0f);

            // Begin opens an undo group headed by a CropUndoItem, and End below closes it after
            // the crop action has executed. The zoom record and the crop therefore sit in one
            // group.
            PictureStyler.CurViewModel.UndoManager.Begin(DataLogic.CropUndoItem.Create());
            // Captures the zoom state from the view model and view holder before CropDocAction is
            // executed. The false argument is passed to Record as it stands.
            PictureStyler.CurViewModel.UndoManager.Record(ZoomUndoItem.Create(PictureStyler.CurViewModel, PictureStyler.ViewHolder), false);
            // The action gets the view model plus the rect and angle captured from the editor. The
            // two true flags are passed to Create as they stand.
            CropDocAction action = CropDocAction.Create(PictureStyler.CurViewModel, srcRect, srcAngle, true, true);
            Frame.ActionManager.Instance.Excute(action);

            // Reached once Excute returns. Its result is not checked, so the method returns true
            // whenever the crop got past the size check.
            PictureStyler.CurViewModel.UndoManager.End();

            return true;
        }

        #endregion
    }

    #endregion

    #region =====================================================================================================================

    /// <summary>
    /// Leaves rotate/crop mode without applying anything. The pending crop rect is discarded; the
    /// angle is reset when the mode goes back to normal.
    /// </summary>
    internal sealed class CropCancelActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        /// <summary>
        /// Factory for a stateless actor; every call builds a new instance.
        /// </summary>
        public static CropCancelActor Create()
        {
            return new CropCancelActor();
        }

        /// <summary>
        /// Outside rotate/crop mode this is a no-op that returns false.
        /// </summary>
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            if (PictureStyler.CurViewModel.EditMode != eEditMode.RotateCrop)
                return false;

            // Unlike CropActor, nothing is written to the undo history and neither angle nor zoom
            // is touched here; only the mode and the pending rect change.
            PictureStyler.CurViewModel.EditMode = eEditMode.Normal;
            PictureStyler.CurViewModel.CropRect = OffsetRect.Create(0f, 0f, 0f, 0f);

            return true;
        }

        #endregion
    }

    #endregion

    #region =====================================================================================================================

    /// <summary>
    /// Dispatcher for the effect list. It turns the selected PhotoListBoxItem's Id into an effect
    /// actor, runs that actor with an out-of-memory retry, then clears the list's selection.
    /// </summary>
    internal sealed class EffectActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        /// <summary>
        /// Precondition: element is the PhotoListBox whose pick triggered the run. When there is no
        /// view model, the method returns false and leaves the selection untouched; an empty
        /// selection or an unknown Id still returns true.
        /// </summary>
        protected override bool OnRun(object element)
        {
            var photoListBox = element as PhotoListBox;

            if (PictureStyler.CurViewModel == null)
                return false;

            // If nothing is selected, or the selection is not a PhotoListBoxItem, no effect runs,
            // but the selection is still cleared further down.
            var selectedItem = photoListBox.SelectedItem as PhotoListBoxItem;
            if (selectedItem != null)
            {
                PictureStylerActor actor = null;

                // Ids are matched as exact, case-sensitive strings, and some differ from the class
                // names: "Bilevel" picks BiLevelActor and "WhiteGlow" picks AddWhiteGlowActor. An
                // Id with no matching case leaves actor null, and nothing runs.
                switch (selectedItem.Id)
                {
                    // 자동색상조정
                    case "AutoWhiteBalance":
                        actor = new AutoWhiteBalanceActor();
                        break;

                    // 따뜻한톤
                    case "Warm":
                        actor = new WarmActor();
                        break;

                    // 차가운톤
                    case "Cold":
                        actor = new ColdActor();
                        break;

                    // 채도 들어내기
                    case "DecreaseSaturation":
                        actor = new DecreaseSaturationActor();
                        break;

                    // 채도 보강
                    case "IncreaseSaturation":
                        actor = new IncreaseSaturationActor();
                        break;

                    // 어둡게
                    case "Dark":
                        actor = new DarkActor();
                        break;

                    // 밝게
                    case "Bright":
                        actor = new BrightActor();
                        break;

                    // 대비 들어내기
                    case "DecreaseContrast":
                        actor = new DecreaseContrastActor();
                        break;

                    // 대비 보강
                    case "IncreaseContrast":
                        actor = new IncreaseContrastActor();
                        break;

                    // 세피아
                    case "Sepia":
                        actor = new SepiaActor();
                        break;

                    // 그레이스케일
                    case "Grayscale":
                        actor = new GrayscaleActor();
                        break;

                    // 흑백
                    case "Bilevel":
                        actor = new BiLevelActor();
                        break;

                    // 반전
                    case "Invert":
                        actor = new InvertActor();
                        break;

                    // 흐리게
                    case "Blur":
                        actor = new BlurActor();
                        break;

                    // 선명하게
                    case "Sharpen":
                        actor = new SharpenActor();
                        break;

                    // 빛 번짐 효과
                    case "WhiteGlow":
                        actor = new AddWhiteGlowActor();
                        break;

                    // 스크린라이트
                    case "ScreenWhiteGlow":
                        actor = new ScreenWhiteGlowActor();
                        break;

                    // 오버레이라이트
                    case "OverlayWhiteGlow":
                        actor = new OverlayWhiteGlowActor();
                        break;

                    // 소프트라이트
                    case "SoftLightenWhiteGlow":
                        actor = new SoftLightenWhiteGlowActor();
                        break;

                    // 만화
                    case "Poster":
                        actor = new PosterActor();
                        break;

                    // 모자이크
                    case "Mosaic":
                        actor = new MosaicActor();
                        break;

                    // 로모카메라
                    case "Romo":
                        actor = new RomoActor();
                        break;

                    // 수채화
                    case "Diffuse":
                        actor = new DiffuseActor();
                        break;

                    // 구형
                    case "Sphere":
                        actor = new SphereActor();
                        break;

                    // 물결(진폭큼)
                    case "Water":
                        actor = new WaterActor();
                        break;

                    // 대리석
                    case "Marble":
                        actor = new MarbleActor();
                        break;

                    // 물결(진폭작음)
                    case "Ripple":
                        actor = new RippleActor();
                        break;

                    // 물속효과
                    case "Swim":
                        actor = new SwimActor();
                        break;

                    // 양각화
                    case "Emboss":
                        actor = new EmbossActor();
                        break;

                    // 유화
                    case "Oil":
                        actor = new OilActor();
                        break;

                    // 뿌연효과
                    case "FilmGrain":
                        actor = new FilmGrainActor();
                        break;

                    // 펜효과1
                    case "Sketch":
                        actor = new SketchActor();
                        break;

                    // 펜효과2
                    case "ColorSketch":
                        actor = new ColorSketchActor();
                        break;

                    // 펜효과3
                    case "Line":
                        actor = new LineActor();
                        break;

                    // 펜효과4
                    case "Cross":
                        actor = new CrossActor();
                        break;

                    // 펜효과5
                    case "CrossHatch":
                        actor = new CrossHatchActor();
                        break;

                    // 펜효과6
                    case "Rect":
                        actor = new RectActor();
                        break;
                }

                if (actor != null)
                {
                    // Each OutOfMemoryException frees one undo entry and reruns the same actor
                    // instance. The loop ends on a run that returns normally or when the undo
                    // history is already empty. With 2 entries, up to three runs happen: the first
                    // two failures drop the count to 1 and then 0, and a third failure shows the
                    // warning and returns false.
                    while (true)
                    {
                        try
                        {
                            // The effect actors ignore the null argument. Run's bool result is not
                            // looked at, so only an exception changes the flow. Only
                            // OutOfMemoryException is caught; any other exception leaves both the
                            // loop and this method.
                            actor.Run(null);
                        }
                        catch (OutOfMemoryException)
                        {
                            // An empty undo history means there is nothing left to free, so the
                            // user is warned and the method gives up instead of retrying.
                            if (PictureStyler.CurViewModel.UndoManager.Collection.Count == 0)
                            {
                                AppDialog appDialog = new AppDialog(StringsManager.Instance.GetResourceString("IDS_Warning"), StringsManager.Instance.GetResourceString("IDS_AppDlg_09"), StringsManager.Instance.GetResourceString("IDS_Confirm"));
                                appDialog.ShowDialog();

                                // undo 에 쌓여 있으면 remove 프로세스 동안 메모리 해제 시도를 위해 강제 딜레이를 준 다음 
                                // garbage collector 사용을 위해
                                System.Threading.Thread.Sleep(500);
                                // Same pause-and-collect sequence as the retry path below, done
                                // once more before giving up.
                                System.GC.Collect();
                                System.GC.WaitForPendingFinalizers();

                                // Returns false without clearing the list's selection. Every other
                                // path after the view-model check does clear it.
                                return false;
                            }

                            // Drops the first entry of the undo collection, one per failure, so
                            // the memory it held can be reclaimed before the next attempt.
                            PictureStyler.CurViewModel.UndoManager.RemoveFirst();

                            // undo 에 쌓여 있으면 remove 프로세스 동안 메모리 해제 시도를 위해 강제 딜레이를 준 다음 
                            // garbage collector 사용을 위해
                            System.Threading.Thread.Sleep(500);                            
                            // Collect followed by WaitForPendingFinalizers lets finalizers of
                            // objects released by the removal finish before the effect is tried
                            // again.
                            System.GC.Collect();
                            System.GC.WaitForPendingFinalizers();
                            // Goes back to rerun the same actor and skips the break below.
                            continue;
                        }
                        // Reached only when actor.Run returned without throwing.
                        break;
                    }
                }
            }

            // Runs alike after a successful effect, an unknown Id and an empty selection.
            photoListBox.SelectedItem = null;

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 자동색상조정
    internal sealed class AutoWhiteBalanceActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        /// <summary>
        /// The element argument is never read, which is what lets EffectActor pass null. The action
        /// is built from the view model alone.
        /// </summary>
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            AutoWhiteBalanceAction action = AutoWhiteBalanceAction.Create(PictureStyler.CurViewModel);
            // Excute's result is discarded, so the method returns true once the action has been
            // handed over, whatever its outcome. Exceptions from it reach the caller, which is how
            // EffectActor sees OutOfMemoryException.
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 따뜻한톤
    internal sealed class WarmActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Same ColorTemperatureAction as ColdActor, with 5000 instead of 8000; this argument
            // is the only difference between the two actors.
            ColorTemperatureAction action = ColorTemperatureAction.Create(PictureStyler.CurViewModel, 5000);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 차가운톤
    internal sealed class ColdActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Passes 8000 where WarmActor passes 5000. Nothing else differs between them.
            ColorTemperatureAction action = ColorTemperatureAction.Create(PictureStyler.CurViewModel, 8000);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 채도 들어내기
    internal sealed class DecreaseSaturationActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Each run executes one fixed step of -0.1f, so three picks mean three separate
            // SaturationActions of -0.1f each.
            SaturationAction action = SaturationAction.Create(PictureStyler.CurViewModel, -0.1f);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 채도 보강
    internal sealed class IncreaseSaturationActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Mirror of DecreaseSaturationActor, with +0.1f in place of -0.1f.
            SaturationAction action = SaturationAction.Create(PictureStyler.CurViewModel, 0.1f);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 어둡게
    internal sealed class DarkActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Only the first of the two values is set, to -0.1f, and the second stays 0.
            // BrightActor uses +0.1f in the same slot, while the two contrast actors move the
            // second slot instead.
            BrightnessContrastAction action = BrightnessContrastAction.Create(PictureStyler.CurViewModel, -0.1f, 0f);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 밝게
    internal sealed class BrightActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // +0.1f in the first slot and 0 in the second, the sign-flipped counterpart of
            // DarkActor.
            BrightnessContrastAction action = BrightnessContrastAction.Create(PictureStyler.CurViewModel, 0.1f, 0f);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 대비 들어내기
    internal sealed class DecreaseContrastActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Here the first slot stays 0 and the second gets -0.1f, the reverse arrangement of
            // DarkActor.
            BrightnessContrastAction action = BrightnessContrastAction.Create(PictureStyler.CurViewModel, 0f, -0.1f);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 대비 보강
    internal sealed class IncreaseContrastActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // 0 and +0.1f: the same action as DecreaseContrastActor with the sign of the second
            // value flipped.
            BrightnessContrastAction action = BrightnessContrastAction.Create(PictureStyler.CurViewModel, 0f, 0.1f);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 세피아
    internal sealed class SepiaActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // The two colours handed to DuotoneAction are fixed Pixels.ToPixel constants, so every
            // run applies the same pair and nothing here depends on the image.
            DuotoneAction action = DuotoneAction.Create(PictureStyler.CurViewModel, Pixels.ToPixel(255, 0, 0, 0), Pixels.ToPixel(255, 245, 229, 208));

            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 그레이스케일
    internal sealed class GrayscaleActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // GrayscaleAction takes no settings beyond the view model.
            GrayscaleAction action = GrayscaleAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 흑백
    internal sealed class BiLevelActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Reached from EffectActor through the Id "Bilevel", whose spelling differs from this
            // class name.
            BiLevelAction action = BiLevelAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 반전
    internal sealed class InvertActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // No parameters beyond the view model; the same action shape as GrayscaleActor.
            InvertAction action = InvertAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 흐리게
    internal sealed class BlurActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // No strength argument is passed, so repeated picks each run an identical BlurAction.
            BlurAction action = BlurAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 선명하게
    internal sealed class SharpenActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Like BlurActor, nothing but the view model is passed, so each pick runs an identical
            // SharpenAction.
            SharpenAction action = SharpenAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 빛 번짐 효과
    internal sealed class AddWhiteGlowActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Four actors share WhiteGlowAction and differ only in the WhiteGlowEffector.eType
            // passed: Add here, then Screen, Overlay and SoftLighten in the next three.
            WhiteGlowAction action = WhiteGlowAction.Create(PictureStyler.CurViewModel, WhiteGlowEffector.eType.Add);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 스크린라이트
    internal sealed class ScreenWhiteGlowActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // eType.Screen; otherwise identical to AddWhiteGlowActor.
            WhiteGlowAction action = WhiteGlowAction.Create(PictureStyler.CurViewModel, WhiteGlowEffector.eType.Screen);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 오버레이라이트
    internal sealed class OverlayWhiteGlowActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // eType.Overlay; picked in EffectActor by the Id "OverlayWhiteGlow".
            WhiteGlowAction action = WhiteGlowAction.Create(PictureStyler.CurViewModel, WhiteGlowEffector.eType.Overlay);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 소프트라이트
    internal sealed class SoftLightenWhiteGlowActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // eType.SoftLighten, the last of the four glow variants; picked by the Id
            // "SoftLightenWhiteGlow".
            WhiteGlowAction action = WhiteGlowAction.Create(PictureStyler.CurViewModel, WhiteGlowEffector.eType.SoftLighten);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 만화
    internal sealed class PosterActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked in EffectActor by the Id "Poster"; the action receives only the view model.
            PosterAction action = PosterAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 모자이크
    internal sealed class MosaicActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Creates and executes one MosaicAction per run, with no size argument passed.
            MosaicAction action = MosaicAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 로모카메라
    internal sealed class RomoActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "Romo"; the view model is the only input to RomoAction.
            RomoAction action = RomoAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 수채화
    internal sealed class DiffuseActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "Diffuse"; DiffuseAction is created with the view model alone.
            DiffuseAction action = DiffuseAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 구형
    internal sealed class SphereActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Sphere, Water, Marble, Ripple and Swim all follow the same shape: guard, create with
            // the view model, execute.
            SphereAction action = SphereAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 물결(진폭큼)
    internal sealed class WaterActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // WaterActor and RippleActor each build their own action type here; neither passes an
            // amplitude or other setting.
            WaterAction action = WaterAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 대리석
    internal sealed class MarbleActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // No settings are passed, so every pick of "Marble" runs the same MarbleAction.
            MarbleAction action = MarbleAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 물결(진폭작음)
    internal sealed class RippleActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Built from the view model alone, like WaterAction above.
            RippleAction action = RippleAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 물속효과
    internal sealed class SwimActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "Swim"; as with the other one-shot effects, a missing view model is
            // the only path to false.
            SwimAction action = SwimAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 양각화
    internal sealed class EmbossActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // EmbossAction receives only the view model; the actor returns true once Excute
            // returns.
            EmbossAction action = EmbossAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 유화
    internal sealed class OilActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "Oil"; any exception from Excute goes straight to the caller.
            OilAction action = OilAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 뿌연효과
    internal sealed class FilmGrainActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // FilmGrainAction is built with no argument beyond the view model.
            FilmGrainAction action = FilmGrainAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 펜효과 1
    internal sealed class SketchActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // The six pen effects that follow (Sketch, ColorSketch, Line, Cross, CrossHatch, Rect)
            // each wrap their own action type in this same way.
            SketchAction action = SketchAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 펜효과 2
    internal sealed class ColorSketchActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "ColorSketch"; only the view model is passed.
            ColorSketchAction action = ColorSketchAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 펜효과 3
    internal sealed class LineActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "Line"; the action has no settings here.
            LineAction action = LineAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 펜효과 4
    internal sealed class CrossActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "Cross", which is separate from "CrossHatch" below; the switch
            // matches the full string exactly.
            CrossAction action = CrossAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 펜효과 5
    internal sealed class CrossHatchActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "CrossHatch"; built from the view model alone.
            CrossHatchAction action = CrossHatchAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion

    #region --------------------------------------------------------------------------------------------------------------------

    // 펜효과 6
    internal sealed class RectActor : PictureStylerActor
    {
        #region ----- Constructors -----

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // Picked by the Id "Rect", the last case in EffectActor's switch.
            RectAction action = RectAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }

        #endregion
    }

    #endregion
}
