/*
 * Gathers, for one target type, the reflection handles needed to emit a proxy for it. These are
 * the closed Optima.Common.Proxy.ProxyBase<T> over that type, its constructor and its
 * OnPropertyChanged, Item, NewProxy and GetRealItem members. They also include the target's public
 * properties, its public methods other than property accessors and excluded names, its interfaces,
 * the static object.Equals and the COMException type. The constructor resolves everything once,
 * and the getters hand out the cached values. The TypeBuilder is not created here and stays null
 * until SetTypeBuilder is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace DynamicProxies
{
    internal class ProxyTypeGenerator
    {
        /// <summary>
        /// Names filtered out of the proxied methods; the filter matches by name only, so every
        /// overload with one of these names is dropped, including ones the target type declares
        /// itself.
        /// </summary>
        [Localizable(false)]
        private readonly static IEnumerable<string> ExcludedMethodNames;
        private TypeBuilder _typeBuilder;
        private readonly Type _proxyBaseType;
        private readonly Type _type;
        private readonly Type _proxyInterfaceType;
        private readonly ConstructorInfo _proxyConstructor;
        private readonly MethodInfo _onPropertyChanged;
        private readonly PropertyInfo _item;
        private readonly MethodInfo _newProxy;
        private readonly MethodInfo _getRealItem;
        private readonly MethodInfo _equals;
        private readonly IEnumerable<PropertyInfo> _properties;
        private readonly IEnumerable<MethodInfo> _methods;
        private readonly Type _comExceptionType;
        private readonly IEnumerable<Type> _interfaces;
        public ProxyTypeGenerator(Type type)
        {
            _type = type;
            _proxyInterfaceType = typeof(Optima.Common.Proxy.IProxy);
            _proxyBaseType = typeof(Optima.Common.Proxy.ProxyBase<>).MakeGenericType(new Type[] { type });
            // Looks up the ProxyBase<T>(T, ProxyProviderBase) constructor; the Type property reads
            // _type and GetProxyBaseType reads _proxyBaseType, so both must already be assigned
            // above when this line runs.
            _proxyConstructor = this.GetProxyBaseType().GetConstructor(new Type[] { Type, typeof(Optima.Common.Proxy.ProxyProviderBase) });
            _onPropertyChanged = this.GetProxyBaseType().GetMethod("OnPropertyChanged", BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(string) }, null);
            _item = this.GetProxyBaseType().GetProperty("Item", BindingFlags.Public | BindingFlags.Instance);
            // NewProxy and GetRealItem are non-public instance members of the base type; they are
            // stored as found and closed over a concrete type later by NewProxy(Type) and
            // GetRealItem(Type).
            _newProxy = this.GetProxyBaseType().GetMethod("NewProxy", BindingFlags.NonPublic | BindingFlags.Instance);
            _getRealItem = this.GetProxyBaseType().GetMethod("GetRealItem", BindingFlags.NonPublic | BindingFlags.Instance);
            _properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
            // Getter and setter of every public property; GetGetMethod and GetSetMethod return
            // only public accessors, and null where there is none.
            var accessors = _properties.Select(p => p.GetGetMethod()).Union(_properties.Select(p => p.GetSetMethod()));
            // Deferred LINQ query, evaluated again on each enumeration of GetProxiedMethods;
            // Except also drops duplicates. Example: for a type with property Name, get_Name and
            // set_Name are removed while ordinary methods stay.
            _methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy).Except(accessors).Where(m => !ExcludedMethodNames.Contains(m.Name));
            // Public static object.Equals(object, object), the only public static Equals declared
            // on object, so the name lookup finds exactly one method.
            _equals = typeof(object).GetMethod("Equals", BindingFlags.Static | BindingFlags.Public);
            _comExceptionType = typeof(COMException);
            _interfaces = type.GetInterfaces();
        }
        public System.Collections.Generic.IEnumerable<System.Reflection.MethodInfo> GetProxiedMethods()
        {
            return this._methods;
        }
        public System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetProxiedProperties()
        {
            return this._properties;
        }
        /// <summary>
        /// Null until SetTypeBuilder has been called.
        /// </summary>
        public System.Reflection.Emit.TypeBuilder GetTypeBuilder()
        {
            return this._typeBuilder;
        }
        public void SetTypeBuilder(System.Reflection.Emit.TypeBuilder typeBuilder)
        {
            this._typeBuilder = typeBuilder;
        }
        public System.Type GetProxyBaseType()
        {
            return this._proxyBaseType;
        }
        public System.Type Type
        {
            get
            {
                return this._type;
            }
        }
        public System.Type GetProxyInterfaceType()
        {
            return this._proxyInterfaceType;
        }
        public System.Reflection.ConstructorInfo GetProxyConstructor()
        {
            return this._proxyConstructor;
        }
        public System.Reflection.MethodInfo OnPropertyChanged
        {
            get
            {
                return this._onPropertyChanged;
            }
        }
        public System.Reflection.PropertyInfo Item
        {
            get
            {
                return this._item;
            }
        }
        /// <summary>
        /// Builds a new closed MethodInfo on each call, e.g. NewProxy(typeof(X)) yields
        /// NewProxy&lt;X&gt;.
        /// </summary>
        public MethodInfo NewProxy(Type type)
        {
            return this._newProxy.MakeGenericMethod(new Type[] { type });
        }
        public MethodInfo GetRealItem(Type type)
        {
            return this._getRealItem.MakeGenericMethod(new Type[] { type });
        }
        /// <summary>
        /// Shares its name with object.Equals and hides it within this class; it returns the stored
        /// static method handle rather than comparing anything.
        /// </summary>
        public MethodInfo Equals
        {
            get
            {
                return this._equals;
            }
        }
        public System.Type GetComExceptionType()
        {
            return this._comExceptionType;
        }
        public System.Collections.Generic.IEnumerable<System.Type> GetInterfaces()
        {
            return this._interfaces;
        }
        /// <summary>
        /// Runs before the first instance is created, so ExcludedMethodNames is set before the
        /// constructor's filter reads it.
        /// </summary>
        static ProxyTypeGenerator()
        {
            ExcludedMethodNames = new List<string> { "GetType", "GetHashCode", "ToString", "Equals" };
        }
    }
}
