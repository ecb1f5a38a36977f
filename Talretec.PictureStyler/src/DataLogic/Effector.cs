/*
 * Two effect contracts: CreateEffector returns new Pixels, while Effector changes the given Pixels
 * in place.
 */
using Talretec.Type;

namespace Talretec.PictureStyler.DataLogic
{
    interface CreateEffector
    {
        Pixels Create(Pixels pixels);
    }

    interface Effector
    {
        void Apply(Pixels pixels);
    }
}
