/*
 * Request that gets the actor for its command from FrameManager's actor mapper and runs it on the
 * stored element.
 */
using System.Windows;
using System.Windows.Controls;


namespace Talretec.Frame.Handler
{
    public class ActorRequest : Request
    {
        private string command;
        private object element;

        public ActorRequest(string command, object element)
        {
            this.command = command;
            this.element = element;
        }

        public override bool Do()
        {
            Actor actor = FrameManager.Instance.Actors.GetAt(command);
            // A command that is empty, unregistered or has no resolvable actor type yields false
            // instead of throwing.
            if (actor == null)
                return false;

            return actor.Run(element);
        }
    }
}
