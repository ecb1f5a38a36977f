namespace Talretec.Frame.Handler
{
    /// <summary>
    /// 모든 Request담당클래스들의 부모
    /// </summary>
    public abstract class Request
    {
        /// <summary>
        /// Carries out the request; the result is false when nothing could be done.
        /// </summary>
        public abstract bool Do();
    }
}
