/*
 * A grayscale picture effect with no settings; its Type alone identifies it.
 */
using System;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 회색조
    /// </summary>
    public sealed class Grayscale : Effect
    {
        public eEffectType Type { get { return eEffectType.grayscl; } }

        private Grayscale() { }
        public static Grayscale Create()
        {
            return new Grayscale();
        }
    }
}
