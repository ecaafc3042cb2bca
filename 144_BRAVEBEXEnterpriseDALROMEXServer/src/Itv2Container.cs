/*
 * Holds instances keyed first by type and then by an integer identifier, and hands them back
 * through Resolve.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    internal class Itv2Container
    {
        private readonly ConcurrentDictionary<Type, Dictionary<int, object>> _instanceContainer = new ConcurrentDictionary<Type, Dictionary<int, object>>();

        internal T Resolve<T>(int identifier = 0) where T : class
        {
            Dictionary<int, object> _identifiedInstance;
            object _instance;
            
            // Both lookups must hit; a missing type or identifier, or an object not castable to T,
            // yields null.
            if (_instanceContainer.TryGetValue(typeof(T), out _identifiedInstance) && _identifiedInstance.TryGetValue(identifier, out _instance))
            {
                return _instance as T;
            }
            
            return default(T);
        }
    }
}
