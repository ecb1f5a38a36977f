/*
 * Abstract actor whose Run receives an element and reports success as a bool.
 */
namespace Talretec.Frame
{
    public abstract class Actor
    {
        public abstract  bool Run(object element);
    }
}
