/*
 * Declares one parameterless operation that reports success as a bool.
 */
namespace Talretec.Frame
{
    public interface IAction
    {
        bool Execute();
    }
}
