namespace Talretec.PictureStyler.App
{
    /// <summary>
    /// Column indexes of the buttons in the first grid of the bottom app bar (window.xml,
    /// BottomAppBar). ViewHolder.HideAppBarButton hides a button by giving its column zero width,
    /// so each value must match the column of that button in window.xml.
    /// </summary>
    internal enum eAppBarButton
    {
        /// <summary>
        /// The add-pictures button (AddDocDlg). Its updator hides it in "pe" link mode, where the
        /// pictures come from the calling program.
        /// </summary>
        SendStyledPicture = 0,

        /// <summary>
        /// The export-to-show button, kept only in "hshow" link mode.
        /// </summary>
        ExportToShow = 13
    }
}
