/*
 * Single dispatch point that runs any Request and returns its result.
 */
using Talretec.Frame.UxXmlLoader;

namespace Talretec.Frame.Handler
{
    public static class RequestHandler
    {
        public  static bool Handle(Request request)
        {
            return request.Do();
        }
    }
}
