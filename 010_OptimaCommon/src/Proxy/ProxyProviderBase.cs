/*
 * Wraps objects in proxy types generated by ProxyTypeEmitter, creating each proxy type once per
 * concrete runtime type and caching it. Proxy instances are built with the wrapped object and this
 * provider as constructor arguments. Disposing the provider disposes the emitter.
 */
using System;
using System.Collections.Generic;
using Optima.Core.Abstractions;
using log4net;

namespace Optima.Common.Proxy
{
    public abstract class ProxyProviderBase : IDisposable
    {
        private readonly ProxyTypeEmitter _proxyAssembly;

        private readonly Dictionary<Type, Type> _proxyTypesCache;

        protected ProxyProviderBase(IApplicationInfo applicationInfo)
        {
            _proxyTypesCache = new Dictionary<Type, Type>();

            _proxyAssembly = new ProxyTypeEmitter(applicationInfo);
        }

        public object NewProxy(object o)
        {
            if (o == null)
            {
                return null;
            }

            // An object that already implements IProxy is returned as is, so proxies are not
            // wrapped again.
            if (o is IProxy)
            {
                return o;
            }

            try
            {
                var objectType = o.GetType();
                Type proxyType;
                // The cache is keyed by runtime type, not T, so NewProxy<T> calls with different
                // declared types share one proxy type for the same class.
                if (!_proxyTypesCache.TryGetValue(objectType, out proxyType))
                {
                    proxyType = _proxyAssembly.CreateProxyType(objectType);
                    _proxyTypesCache.Add(objectType, proxyType);
                }

                return Activator.CreateInstance(proxyType, o, this);
            }
            catch (TypeLoadException ex)
            {
                var logger = LogManager.GetLogger(GetType());
                logger.Error(ex.ToString());
                // When type generation or construction fails, the error is logged and the original
                // object is returned instead of an exception.
                return o;
            }
            catch (ArgumentException ex)
            {
                var logger = LogManager.GetLogger(GetType());
                logger.Error(ex.ToString());
                return o;
            }
            catch (MissingMethodException ex)
            {
                var logger = LogManager.GetLogger(GetType());
                logger.Error(ex.ToString());
                return o;
            }
        }

        public T NewProxy<T>(T o)
        {
            return (T)NewProxy((object)o);
        }

        public void Dispose()
        {
            _proxyAssembly.Dispose();
        }
    }
}
