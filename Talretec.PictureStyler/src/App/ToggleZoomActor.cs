/*
 * Switches the current view between fit zoom and a zoom of 1. Leaving fit mode also sets Zoom to
 * 1, while entering it only sets IsFitZoom. Returns false when no document is open.
 */
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    internal sealed class ToggleZoomActor : PictureStylerActor
	{
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null) {
                return false;
            }
            if (PictureStyler.CurViewModel.IsFitZoom) {
                PictureStyler.CurViewModel.IsFitZoom = false;
                PictureStyler.CurViewModel.Zoom = 1.0f;
            }else {
                PictureStyler.CurViewModel.IsFitZoom = true;
            }
            return true;
        }
	}
}
