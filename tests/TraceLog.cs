/*
 * Captures trace output in memory: the constructor adds the instance to Trace.TraceListeners, each
 * trace call appends a line tagged with its level to Lines, and Dispose removes it, so a using
 * block bounds the capture.
 */
using System;
using System.Collections.Generic;
using MelvoVan.Core.Diagnostics;

namespace MelvoVan.Tests
{
    /// <summary>
    /// A trace listener that keeps each line; registered while it lives.
    /// </summary>
    public sealed class TraceLog : ITraceListener, IDisposable
    {
        /// <summary>
        /// Entries stay in call order, so tests can check the order of messages.
        /// </summary>
        public readonly List<string> Lines = new List<string>();

        public TraceLog() => Trace.TraceListeners.Add(this);

        public void Dispose() => Trace.TraceListeners.Remove(this);

        public void TraceInformation(string message) => Lines.Add("[INFO] " + message);

        /// <summary>
        /// string.Format runs before the line is added, so a bad format string throws here.
        /// </summary>
        public void TraceInformation(string format, params object[] args) => Lines.Add("[INFO] " + string.Format(format, args));

        public void TraceError(string message) => Lines.Add("[ERROR] " + message);

        /// <summary>
        /// Only the exception's Message is kept, not its type or stack trace.
        /// </summary>
        public void TraceError(Exception e) => Lines.Add("[ERROR] " + e.Message);

        public void TraceError(string format, params object[] args) => Lines.Add("[ERROR] " + string.Format(format, args));

        public void TraceWarning(string message) => Lines.Add("[WARN] " + message);

        public void TraceWarning(string format, params object[] args) => Lines.Add("[WARN] " + string.Format(format, args));
    }
}
