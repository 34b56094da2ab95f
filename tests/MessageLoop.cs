using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Valmelin.Tests
{
    /// <summary>
    /// Runs the windows' message loop from a test, as Application.Run would.
    /// </summary>
    internal static class MessageLoop
    {
        /// <summary>
        /// Runs the message loop until the condition holds or the time is up; returns the condition.
        /// </summary>
        public static bool Until(Func<bool> condition, int timeoutMilliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < timeoutMilliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
            return condition();
        }

        public static void Run(int milliseconds)
        {
            Until(() => false, milliseconds);
        }
    }
}
