/*
 * Bootstrapping step that registers the debug and App Center listeners with the static Trace
 * dispatcher and returns the same result for chaining.
 */
using MelvoVan.Core.ConfigurationMgmt.Bootstrapping;
using System;

namespace MelvoVan.Core.Diagnostics.Bootstrapping
{
	public static class TracingBootstrapper
	{
		public static BootstrapResultWithConfigurationManager ForTracing(this BootstrapResultWithConfigurationManager result)
		{
			if (result == null)
				throw new ArgumentNullException(nameof(result), "Bootstrap result must not be NULL.");

			// Initialize tracing - always enable when booting
			Trace.TraceListeners.Add(new DebugTraceListener());
			Trace.TraceListeners.Add(new AppCenterTraceListener());
			return result;
		}
	}
}
