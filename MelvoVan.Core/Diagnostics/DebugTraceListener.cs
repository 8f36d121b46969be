using System;

namespace MelvoVan.Core.Diagnostics
{
	public class DebugTraceListener : ITraceListener
	{
        #region ITraceListener implementation
        public void TraceInformation(string message)
		{
#if DEBUG && DEBUG_VERBOSE
			Console.WriteLine("[INFO] " + message);
#endif
		}
		public void TraceInformation(string format, params object[] args)
		{
#if DEBUG && DEBUG_VERBOSE
			Console.WriteLine("[INFO] " + string.Format(format, args));
#endif
		}

		public void TraceError(string message)
		{
#if DEBUG
			Console.WriteLine("[ERROR] " + message);
#endif
		}
		public void TraceError(string format, params object[] args)
		{
#if DEBUG
			Console.WriteLine("[ERROR] " + string.Format(format, args));
#endif
		}

		public void TraceWarning(string message)
		{
#if DEBUG
			Console.WriteLine("[WARN] " + message);
#endif
		}
		public void TraceWarning(string format, params object[] args)
		{
#if DEBUG
			Console.WriteLine("[WARN] " + string.Format(format, args));
#endif
		}

		public void TraceError(Exception e)
		{
        }
        #endregion ITraceListener implementation
    }
}
