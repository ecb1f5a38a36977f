/*
 * Closes the metadata sub-panel by passing an explicit false state, unlike SwitchMetadataPanel,
 * which calls the one-argument form; Run always returns false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.Frame;

namespace Talretec.AlbumMaker.App
{
    internal class CloseMetadataPanel : Actor
    {
        #region Override methods
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.SwitchAppBarSubPanelState("MetadataPanel", false);

            return false;
        }
        #endregion
    }
}
