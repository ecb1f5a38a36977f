/*
 * Sets a UI element's enabled state from the current view model's undo manager: disabled with no
 * view model, otherwise enabled exactly when undo is possible.
 */
using System.Windows;
using Talretec.Frame;

namespace Talretec.PictureStyler.App
{
	class UndoUpdator : Updator
	{
		public override void Update(object element)
		{
			UIElement uiElement = element as UIElement;
			if (PictureStyler.CurViewModel == null)
			{
				uiElement.IsEnabled = false;
				return;
			}

			uiElement.IsEnabled = PictureStyler.CurViewModel.UndoManager.IsEnableUndo;
		}
	}
}
