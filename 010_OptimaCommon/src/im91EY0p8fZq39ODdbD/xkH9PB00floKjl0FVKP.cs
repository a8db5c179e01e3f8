using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using DynamicProxies;

namespace im91EY0p8fZq39ODdbD
{
	/// <summary>
	/// The proxy type generator (DynamicProxies.ProxyTypeGenerator) under the names ProxyTypeEmitter calls.
	/// </summary>
	internal class xkH9PB00floKjl0FVKP : ProxyTypeGenerator
	{
		public xkH9PB00floKjl0FVKP(Type type) : base(type)
		{
		}

		public IEnumerable<PropertyInfo> PxF0NDoxml() => GetProxiedProperties();

		public IEnumerable<MethodInfo> kBW0u1IZfq() => GetProxiedMethods();

		public TypeBuilder vG90kT6Ql6() => GetTypeBuilder();

		public void m3j0Vqck5w(TypeBuilder typeBuilder) => SetTypeBuilder(typeBuilder);

		public Type AyG0x0UhKP() => GetProxyBaseType();

		public Type[] JZX0LchD1G() => GetInterfaces().ToArray();

		public ConstructorInfo T6R0J1MFCV() => GetProxyConstructor();

		public Type GKL08wEqTw() => GetComExceptionType();
	}
}
