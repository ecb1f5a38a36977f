/*
 * Rotates the current picture a quarter turn counter-clockwise by running RotateClockwiseActor
 * with clockwise set to false.
 */
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    internal sealed class RotateCCWActor : Actor
    {
        public override bool Run(object element)
        {
            Actor actor = RotateClockwiseActor.Create(false);
            return actor.Run(null);
        }

	}
}
