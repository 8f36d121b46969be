/*
 * Declares a logging sink with information, warning and error levels. Each level takes a plain
 * message or a format string with arguments, and errors also accept an exception.
 */
using System;

namespace MelvoVan.Core.Diagnostics
{
    public interface ITraceListener
    {
        void TraceInformation(string message);

        void TraceInformation(string format, params object[] args);

        void TraceError(string message);

        void TraceError(Exception e);

        void TraceError(string format, params object[] args);

        void TraceWarning(string message);

        void TraceWarning(string format, params object[] args);
    }
}
