/*
 * Bootstrap result that carries a configuration manager. The constructor rejects null, so the
 * property is never null afterwards.
 */
using MelvoVan.Core.Bootstrapping;
using System;

namespace MelvoVan.Core.ConfigurationMgmt.Bootstrapping
{
	public class BootstrapResultWithConfigurationManager : BootstrapResult
	{
		public IAppConfigurationManager ConfigurationManager { get; private set; }

		public BootstrapResultWithConfigurationManager(IAppConfigurationManager appConfigurationManager)
		{
			if (appConfigurationManager == null)
				throw new ArgumentNullException(nameof(appConfigurationManager), "Configuration manager must not be NULL.");

			this.ConfigurationManager = appConfigurationManager;
		}
	}
}
