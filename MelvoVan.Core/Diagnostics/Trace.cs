using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelvoVan.Core.Diagnostics
{
	/// <summary>
	/// Static fan-out to all registered listeners. With no listeners, every call does nothing.
	/// </summary>
	public static class Trace
	{
		/// <summary>
		/// An initially empty list of objects implementing the <see cref="ITraceListener"/> interface.
		/// <para>Those objects are registered while bootstrapping tracing.</para>
		/// </summary>
		public static readonly List<ITraceListener> TraceListeners = new List<ITraceListener>();

		public static void TraceInformation(string message) 
		{
			InvokeForAllListeners(l => l.TraceInformation(message));
		}
		public static void TraceInformation(string format, params object[] args)
		{
			InvokeForAllListeners(l => l.TraceInformation(format, args));
		}

		public static void TraceError(string message)
		{
			InvokeForAllListeners(l => l.TraceError(message));
		}

        public static void TraceError(Exception e)
        {
            InvokeForAllListeners(l => l.TraceError(e));
        }

        public static void TraceError(string format, params object[] args)
		{
			InvokeForAllListeners(l => l.TraceError(format, args));
		}

		public static void TraceWarning(string message)
		{
			InvokeForAllListeners(l => l.TraceWarning(message));
		}
		public static void TraceWarning(string format, params object[] args)
		{
			InvokeForAllListeners(l => l.TraceWarning(format, args));
		}

		/// <summary>
		/// Listeners run in registration order, and an exception from one stops the rest.
		/// </summary>
		private static void InvokeForAllListeners(Action<ITraceListener> action)
		{
			// The list is not synchronized; adding a listener while tracing runs can break the
			// enumeration.
			foreach (ITraceListener listener in TraceListeners)
			{
				action(listener);
			}
		}

		/// <summary>
		/// Trace any exceptions that occur during an action execution.
		/// <para>Parameters:</para>
		/// <para><c>action</c>: Action to execute and trace.</para>
		/// <para>memberName: Name of the member involved in the action. Caller member attribute is used to improve traceability</para>
		/// </summary>
		public static void ExecutionOf(Action action, [CallerMemberName]string memberName = "")
		{
			TraceInformation("Entering " + memberName + "...");
			try
			{
				action();
                TraceInformation("OK. Leaving " + memberName + "...");
			}
			catch (Exception e)
			{
				TraceError("FAILED. Exiting " + memberName + ". Reason: " + e);
				// Rethrow keeps the original stack trace after the failure has been traced.
				throw;
			}
		}
		/// <summary>
		/// Trace any exceptions that occur during the execution of a function.
		/// <para>Parameters:</para>
		/// <para><paramref name="func"/>: Function to execute and trace.</para>
		/// <para><paramref name="memberName"/>: Name of the member involved in the function execution. Caller member attribute is used to improve traceability</para>
		/// </summary>
		public static T ExecutionOf<T>(Func<T> func, [CallerMemberName] string memberName= "")
		{
			TraceInformation("Entering " + memberName + "...");
			try
			{
				T erg = func();
				TraceInformation("OK. Leaving " + memberName + "...");
				return erg;
			}
			catch (Exception e)
			{
				TraceError("FAILED. Exiting " + memberName + ". Reason: " + e);
				throw;
			}
		}
	}
}
