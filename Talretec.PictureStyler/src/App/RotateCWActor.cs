/*
 * Rotates the current picture a quarter turn clockwise by running RotateClockwiseActor with
 * clockwise set to true.
 */
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    internal sealed class RotateCWActor : Actor
    {
        public override bool Run(object element)
        {
            Actor actor = RotateClockwiseActor.Create(true);
            return actor.Run(null);
        }

	}
}
