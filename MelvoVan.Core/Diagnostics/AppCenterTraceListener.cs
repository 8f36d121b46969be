/*
 * Forwards trace calls to App Center Analytics as events whose names start with an [INFO], [ERROR]
 * or [WARN] prefix. The format overloads do not fill in the format string. Each argument instead
 * becomes an event property keyed by its runtime type name.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;

namespace MelvoVan.Core.Diagnostics
{
    /// <summary>
    /// Trace listener implementation that collects telemetry data and analytics information via Microsoft App Center.
    /// </summary>
    public class AppCenterTraceListener : ITraceListener
    {
        public void TraceInformation(string message)
        {
            Analytics.TrackEvent($"[INFO] {message}", null);
        }

        public void TraceInformation(string format, params object[] args)
        {
            // Arguments of the same runtime type share one key, so for ("{0} {1}", 3, 4) the only
            // property sent is System.Int32 = 4.
            Dictionary<string, string> customVariables = new Dictionary<string, string>();

            foreach (var arg in args)
            {
                customVariables[arg.GetType().ToString()] = arg.ToString();
            }
            
            Analytics.TrackEvent($"[INFO] {format}", customVariables);
        }

        public void TraceError(string message)
        {
            Analytics.TrackEvent($"[ERROR] {message}", null);
        }

        public void TraceError(Exception e)
        {
            // The event name holds only the stack trace, not the exception type or message.
            Analytics.TrackEvent($"[ERROR] {e.StackTrace}");
        }

        public void TraceError(string format, params object[] args)
        {
            Dictionary<string, string> customVariables = new Dictionary<string, string>();

            foreach (var arg in args)
            {
                customVariables[arg.GetType().ToString()] = arg.ToString();
            }

            Analytics.TrackEvent($"[ERROR] {format}", customVariables);
        }

        public void TraceWarning(string message)
        {
            Analytics.TrackEvent($"[WARN] {message}", null);
        }

        public void TraceWarning(string format, params object[] args)
        {
            Dictionary<string, string> customVariables = new Dictionary<string, string>();

            foreach (var arg in args)
            {
                customVariables[arg.GetType().ToString()] = arg.ToString();
            }

            Analytics.TrackEvent($"[WARN] {format}", customVariables);
        }
    }
}
