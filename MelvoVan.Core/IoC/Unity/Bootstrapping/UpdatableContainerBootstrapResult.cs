/*
 * Bootstrap result that carries a Unity container, rejected when null at construction, so later
 * bootstrapping steps can register types in it.
 */
using MelvoVan.Core.Bootstrapping;
using System;
using Unity;

namespace MelvoVan.Core.IoC.Unity.Bootstrapping
{
	public class UpdatableContainerBootstrapResult : BootstrapResult
	{

		public IUnityContainer Container { get; private set; }

		public UpdatableContainerBootstrapResult(IUnityContainer container)
		{
			if (container == null)
				throw new ArgumentNullException(nameof(container), "Container must not be NULL.");

			this.Container = container;
		}
	}
}
