using CommonServiceLocator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace MelvoVan.Core.IoC.Unity
{
    /// <summary>
    /// This class acts as a service locator based on the Unity container library.
    /// </summary>
    public class UnityServiceLocatorAdapter : ServiceLocatorImplBase
    {
        readonly IUnityContainer _container;

        /// <summary>
        /// Constructor taking the underlying dependency injection container as an argument.
        /// </summary>
        public UnityServiceLocatorAdapter(IUnityContainer container)
        {
            if (container == null)
                throw new ArgumentNullException(nameof(container));

            this._container = container;
        }

        /// <summary>
        /// Resolve dependencies.
        /// <para>Called by the base class to perform the service location operation.</para>
        /// </summary>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A null key resolves the default registration; any other key resolves the named one.
            return (key != null) ? this._container.Resolve(serviceType, key) : this._container.Resolve(serviceType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Construct an IEnumerable<serviceType> because Unity can resolve an IEnumerable<>
            Type enumerableType = typeof(IEnumerable<>).MakeGenericType(serviceType);
            // Resolve all the instances of the service
            object instance = this._container.Resolve(enumerableType);
            // Cast the resolved service to an enumerable
            return ((IEnumerable)instance).Cast<object>();
        }
    }
}
