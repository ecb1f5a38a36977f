/*
 * Provides an InputBinding limited to ShortcutGesture. The Gesture setter throws ArgumentException
 * for any other gesture type, and the getter returns null if the stored gesture is not a
 * ShortcutGesture.
 */
using System;
using System.Windows.Input;

namespace Talretec.Frame.Input
{
    public class ShortcutInputBinding : InputBinding
    {
        public ShortcutInputBinding(ICommand command, InputGesture gesture)
            : base(command, gesture)
        {
        }

        public override InputGesture Gesture
        {
            get
            {
                return base.Gesture as ShortcutGesture;
            }

            set
            {
                if (!(value is ShortcutGesture))
                { 
                    throw new ArgumentException();
                }

                base.Gesture = value;
            }
        }
    }
}
