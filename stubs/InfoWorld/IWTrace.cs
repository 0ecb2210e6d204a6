// Stand-in for the InfoWorld tracing library: method entry and exit go to System.Diagnostics.Trace
// when the "IWTrace" switch of the configuration is on.
using System;
using System.Diagnostics;
using System.Reflection;

namespace InfoWorld.Tracing
{
    /// <summary>
    /// Traces method entry and exit.
    /// </summary>
    public static class IWTrace
    {
        private static readonly BooleanSwitch Switch = new BooleanSwitch("IWTrace", "Method entry and exit");

        public static bool IsEntryEnabled { get { return Switch.Enabled; } }

        public static bool IsExitEnabled { get { return Switch.Enabled; } }

        public static void Entry(MethodBase method, DateTime enterTime)
        {
            Trace.WriteLine("Entry " + method.DeclaringType.Name + "." + method.Name);
        }

        public static void Exit(MethodBase method, DateTime exitTime, DateTime enterTime)
        {
            Trace.WriteLine("Exit " + method.DeclaringType.Name + "." + method.Name + " after " + (exitTime - enterTime).TotalMilliseconds + " ms");
        }
    }
}
