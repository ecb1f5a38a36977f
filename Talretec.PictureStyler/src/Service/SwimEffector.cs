/*
 * Stores six swim parameters as given and runs Swim with them on the Pixels in place. A new Swim
 * is built on each Apply.
 */
using System;
using Talretec.Presenter.ImageEffect;
using Talretec.Type;
using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
    internal sealed class SwimEffector : Effector
    {
        private float time;
        private float degree;
        private float scale = 200f;
        private float stretch = 1f;
        private float amount = 20f;
        private float turbulence = 1f;

        /// <summary>
        /// The constructor assigns all six fields from its arguments, so the held values are
        /// exactly those passed to Create, with no clamping.
        /// </summary>
        private SwimEffector(float scale, float stretch, float amount, float turbulence, 
            float time, float degree)
        {
            this.scale = scale;
            this.stretch = stretch;
            this.amount = amount;
            this.turbulence = turbulence;
            this.time = time;
            this.degree = degree;
        }

        public static SwimEffector Create(float scale, float stretch, float amount, float turbulence,
                                        float time, float degree)
        {
            return new SwimEffector(scale, stretch, amount, turbulence, time, degree);
        }
        
        /// <summary>
        /// 생성된 이펙터(Effect Action)를 실행하는 메서드
        /// </summary>
        public void Apply(Talretec.Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            // Arguments go to Swim in constructor order: scale, stretch, amount, turbulence, time,
            // degree.
            Swim.Create(scale, stretch, amount, turbulence, time, degree).Apply(pixels);
        }
    }
}
