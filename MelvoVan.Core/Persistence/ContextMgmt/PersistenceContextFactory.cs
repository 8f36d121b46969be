using System;
using Unity;

namespace MelvoVan.Core.Persistence.ContextMgmt
{
	/// <summary>
	/// This class provides a method for creating persistence contexts.
	/// </summary>
	public class PersistenceContextFactory : IPersistenceContextFactory
	{

		/// <summary>
		/// Stored container; every Create call resolves from it, so the lifetime of each context
		/// follows its container registration.
		/// </summary>
		readonly IUnityContainer _unityContainer;

		/// <summary>
		/// Creates a persistence context factory.
		/// <para>Parameters:</para>
		/// <para><c>context</c> ... A component container. Allows the factory to provide instances of persistence
		/// contexts specific to the platform the library is running on. This decouples implementation from the platform
		/// the class is running on.</para>
		/// </summary>
		public PersistenceContextFactory(IUnityContainer context)
		{
			if (context == null)
				throw new ArgumentNullException(nameof(context), "Component context must not be NULL.");

			this._unityContainer = context;
		}

		/// <summary>
		/// Creates a new persistence context instance.
		/// </summary>
		public IPersistenceContext Create()
		{
			return this._unityContainer.Resolve<IPersistenceContext>();
		}

	}
}
