/*
 * Gates every actor: while PictureStyler.ActorLock is set, Run returns false and the subclass's
 * OnRun is never called.
 */
using System;
using System.Windows;
using Talretec.Type;

namespace Talretec.PictureStyler.App
{
    internal abstract class PictureStylerActor : Talretec.Frame.Actor
    {
        protected abstract bool OnRun(Object element);

        public override bool Run(Object element)
        {
            if (PictureStyler.ActorLock)
            {
                return false;
            }
            return OnRun(element);
        }
    }
}
