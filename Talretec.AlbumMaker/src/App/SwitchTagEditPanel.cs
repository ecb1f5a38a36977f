/*
 * Calls the view's one-argument SwitchAppBarSubPanelState with the tag edit panel name, passing no
 * explicit state; Run always returns true.
 */
using System.Windows;
using System.Windows.Controls;

using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.Frame;

namespace Talretec.AlbumMaker.App
{
    internal class SwitchTagEditPanel : Actor
    {
        #region Override methods
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.SwitchAppBarSubPanelState("TagEditPanel");

            return true;
        }
        #endregion
    }
}
