/*
 * Actor whose Run does nothing with its element and returns false.
 */
using System.Windows;

using Talretec.Frame;
using Talretec.Control;
using Talretec.AlbumMaker.View;
using Talretec.AlbumMaker.DataLogic;

namespace Talretec.AlbumMaker.App
{
    class Title : Actor
    {
        public override bool Run(object element)
        {
            return false;
        }
    }
}
