using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace DynamicProxies
{
	/// <summary>
	/// The proxy type generator (DynamicProxies.ProxyTypeGenerator) under the names ProxyTypeEmitter calls.
	/// </summary>
	internal class ProxyTypeGeneratorAdapter : ProxyTypeGenerator
	{
		public ProxyTypeGeneratorAdapter(Type type) : base(type)
		{
		}

		public IEnumerable<PropertyInfo> ProxiedProperties() => GetProxiedProperties();

		public IEnumerable<MethodInfo> ProxiedMethods() => GetProxiedMethods();

		public TypeBuilder ProxyTypeBuilder() => GetTypeBuilder();

		public void AssignTypeBuilder(TypeBuilder typeBuilder) => SetTypeBuilder(typeBuilder);

		public Type ProxyBaseType() => GetProxyBaseType();

		public Type[] InterfaceTypes() => GetInterfaces().ToArray();

		public ConstructorInfo ProxyConstructor() => GetProxyConstructor();

		public Type ComExceptionType() => GetComExceptionType();
	}
}
