/*
 * Turns the view model's pending width and height scales into a real resize of the document. OnRun
 * passes the current view model's own scales to Resize. Resize caps the longer side at 2000 pixels
 * and refuses sizes that fail its size check with a message. It runs ResizeDocAction and a zoom
 * reset inside one undo group, then sets both scales back to 1.
 */
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Service;
using Talretec.PictureStyler.Util;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.App
{
    using ViewModel = Talretec.PictureStyler.Service.ViewModel;

	internal sealed class ResizeActor : PictureStylerActor
	{
        public static ResizeActor Create()
        {
            return new ResizeActor();
        }

        protected override bool OnRun(object element)
        {
            ViewModel viewModel = PictureStyler.CurViewModel;
            if (viewModel == null) {
                return false;
            }
            return Resize(viewModel, viewModel.WidthScale, viewModel.HeightScale);
        }

        public static bool Resize(ViewModel viewModel, float widthScale, float heightScale)
        {
            if (viewModel == null) {
                return false;
            }

            // Unit scales mean there is nothing to do, and false is returned.
            if (widthScale == 1.0f && heightScale == 1.0f) {
                return false;
            }
            float width = viewModel.DocWidth;
            float height = viewModel.DocHeight;

            int dpi = viewModel.LogicalUnit.Dpi;
            // px is 2000 pixels converted to the document's logical units at its dpi; the scaled
            // size is compared against it.
            int px = UnitConverter.PxToLogical(2000, dpi);
            float nextWidth = viewModel.DocWidth * widthScale;
            float nextHeight = viewModel.DocHeight * heightScale;
            if (px < nextWidth || px < nextHeight) {
                float rate;
                // rate brings the longer scaled side down to exactly px and keeps the proportions.
                // With px 2000 and a scaled size of 4000 by 3000, rate is 0.5 and both scales are
                // halved. A message then tells the user that the size was capped.
                if (nextWidth < nextHeight) {
                    rate = px / nextHeight;
                }else{
                    rate = px / nextWidth;
                }
                widthScale *= rate;
                heightScale *= rate;
                AppDialog disableMessage = new AppDialog(StringManager.GetString("IDS_Resize"), StringManager.GetString("IDS_AppDlg_13"), StringManager.GetString("IDS_Confirm"));
                disableMessage.ShowDialog();
            }
            int nWidth = MathUtil.Round(viewModel.DocWidth * widthScale);
            int nHeight = MathUtil.Round(viewModel.DocHeight * heightScale);

            if (nWidth < 10000 || nHeight < 10000) {
                AppDialog disableMessage = new AppDialog(StringManager.GetString("IDS_Resize"), StringManager.GetString("IDS_AppDlg_08"), StringManager.GetString("IDS_Confirm"));
                disableMessage.ShowDialog();
                return false;
            }

            // RemoveAllPrev is given the name of the undo item type that WidthActor and
            // HeightActor record. Begin and End then bracket the resize and the zoom reset so that
            // they undo together.
            viewModel.UndoManager.RemoveAllPrev("ResizeViewModelUndoItem");
            viewModel.UndoManager.Begin();

            ResizeDocAction action = ResizeDocAction.Create(viewModel, Size.Create(nWidth, nHeight), true, true);
            ActionManager.Instance.Excute(action);    
            viewModel.UndoManager.Record(ZoomUndoItem.Create(viewModel, PictureStyler.ViewHolder), false);
            viewModel.Zoom = 1.0f;

            viewModel.UndoManager.End();

            // FixedAspectRatio is switched off while both scales are reset to 1, then restored.
            // The rotate handler uses the same pattern when it swaps the scales.
            bool fix = viewModel.FixedAspectRatio;
            viewModel.FixedAspectRatio = false;
            viewModel.WidthScale = 1.0f;
            viewModel.HeightScale = 1.0f;
            viewModel.FixedAspectRatio = fix;

            return true;
        }

    }
}
