/*
 * Extends WPF's RoutedUICommand so a command also carries the UIElement it belongs to. The element
 * is fixed at construction and exposed read-only through Element.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Talretec.Frame.Input
{
    public sealed class ActorUICommand : RoutedUICommand
    {
        private readonly UIElement element;
        public UIElement Element
        {
            get { return element; }
        }

        /// <summary>
        /// Private, so every instance is built through a constructor that takes an element.
        /// </summary>
        private ActorUICommand() { }

        public ActorUICommand(UIElement elem, string text, string name, Type ownerType)
            : base(text, name, ownerType)
        {
            element = elem;
        }

        public ActorUICommand(UIElement elem, string text, string name, Type ownerType, InputGestureCollection inputGestures)
            : base(text, name, ownerType, inputGestures)
        {
            element = elem;
        }
    }
}
