/*
 * Actor that steps the shared AlbumMakerView back to the previous page in its history and returns
 * true.
 */
using Talretec.Frame;
using Talretec.AlbumMaker.View;
using Talretec.AlbumMaker.App;

namespace Talretec.AlbumMaker.App
{
    class PrevPage : Actor
    {
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.MovePrevPage();
            return true;
        }
    }
}
