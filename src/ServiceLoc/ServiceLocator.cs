/*
 * Keeps one process-wide registry of services keyed by type, where each service is registered and
 * resolved under the same static type.
 */
using System;
using System.Collections.Generic;

namespace TeltaRel.ServiceLoc
{
    public sealed class ServiceLocator
    {
        private readonly IDictionary<Type, Lazy<object>> services = new Dictionary<Type, Lazy<object>>();
        private static readonly object obj = new object();
        private static ServiceLocator instance;

        public static ServiceLocator Instance
        {
            get
            {
                // The lock ensures only one instance is created even if several threads read
                // Instance first.
                lock (obj)
                {
                    if (instance == null)
                    {
                        instance = new ServiceLocator();
                    }
                }
                return instance;
            }
        }

        public void Register<T>(T service)
        {
            // Registering the same type again replaces the earlier entry, and registering under a
            // concrete class won't satisfy a Resolve of its interface.
            services[typeof(T)] = new Lazy<object>(() => service);
        }

        public T Resolve<T>()
        {
            // When nothing is registered under exactly typeof(T), the caller gets default(T),
            // which is null for reference types.
            T ret = default(T);
            Lazy<object> data;
            if (services.TryGetValue(typeof(T), out data))
            {
                ret = (T)data.Value;
            }
            return ret;
        }
    }
}
