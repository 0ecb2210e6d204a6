// Stand-in for the InfoWorld tracing library: messages go to System.Diagnostics.Trace.
using System.Diagnostics;

namespace InfoWorld.Tracing
{
    /// <summary>
    /// Traces messages.
    /// </summary>
    public static class Tracer
    {
        public static void TraceMessage(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
