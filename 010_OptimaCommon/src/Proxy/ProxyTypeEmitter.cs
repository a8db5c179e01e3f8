/*
 * Builds proxy classes at run time in a run-only dynamic assembly. Each class derives from the
 * base type the generator supplies, implements its interfaces, and forwards every proxied property
 * and method to the wrapped Item. CreateProxyType runs the steps in a fixed order: the type
 * builder must exist before the constructor and members are added, and CreateType comes last.
 * Values whose type is a proxiable interface are wrapped again through NewProxy and, for
 * properties, cached in a private field. Setters skip the write when the current value equals the
 * new one, and raise OnPropertyChanged after writing.
 */
using Optima.Common.Proxy;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Optima.Common.Helpers;

namespace Optima.Common.Proxy
{
    internal class ProxyTypeEmitter : IDisposable
    {
		private readonly Optima.Common.IApplicationInfo _applicationInfo;
		private AssemblyBuilder _assemblyBuilder;
		private ModuleBuilder _moduleBuilder;
		private static readonly string DynamicAssemblyName = "Common.DynamicAssembly";
		private static readonly string DynamicAssemblyFileName = DynamicAssemblyName + ".dll";
		/// <summary>
		/// A type whose interfaces meet this list is forwarded as it is and never wrapped as a
		/// child proxy, so enumerators, collections and recordsets reach callers directly.
		/// </summary>
		private static readonly Type[] ExcludedInterfaces = new Type[]
		{
			typeof(IEnumerator),
			typeof(IEnumerable),
			typeof(CDNBase.ICollection),
			typeof(CDNLib.IEnumerator),
			typeof(ADODB.Recordset)
		};


		public ProxyTypeEmitter(Optima.Common.IApplicationInfo applicationInfo)
		{
			this._applicationInfo = applicationInfo;
		}

		/// <summary>
		/// Creates the assembly and module once, and every later proxy type is defined in this same
		/// module. DefineType rejects a name already present there, so each type Name can be
		/// emitted only once per emitter.
		/// </summary>
		private void EnsureModule()
		{
			if (_assemblyBuilder == null)
			{
                _assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(DynamicAssemblyName), AssemblyBuilderAccess.Run);
                _moduleBuilder = _assemblyBuilder.DefineDynamicModule(DynamicAssemblyName);
            }
        }

        private string GetAssemblyPath()
		{
			if (_applicationInfo != null)
			{
				return Path.Combine(_applicationInfo.StartupPath, DynamicAssemblyFileName);
			}
			return DynamicAssemblyFileName;
		}

		public Type CreateProxyType(Type type)
		{
			EnsureModule();
			type = NormalizeType(type);
			DynamicProxies.ProxyTypeGenerator proxy = new DynamicProxies.ProxyTypeGenerator(type);
			DefineProxyType(proxy);
			DefineProxyConstructor(proxy);
			proxy.GetProxiedProperties().ForEach(property => DefineProxyProperty(property, proxy));
			proxy.GetProxiedMethods().ForEach(method => DefineProxyMethod(method, proxy));
			return proxy.GetTypeBuilder().CreateType();
		}

		private Type NormalizeType(Type type)
		{
			// A type with this name is built from the IEnumerator interface instead.
			if (type.Name == "EnumeratorViewOfEnumVariant")
			{
				return typeof(IEnumerator);
			}
			return type;
		}

		private void DefineProxyType(DynamicProxies.ProxyTypeGenerator proxy)
		{
			proxy.SetTypeBuilder(_moduleBuilder.DefineType(proxy.Type.Name + "__proxy", TypeAttributes.Public, proxy.GetProxyBaseType()));
			Type[] array = proxy.GetInterfaces().ToArray();
			foreach(var type in array)
			{
				proxy.GetTypeBuilder().AddInterfaceImplementation(type);
			}
			
			// When the wrapped type is an interface, the proxy implements it directly and can be
			// used wherever that interface is expected.
			if (proxy.Type.IsInterface)
			{
				proxy.GetTypeBuilder().AddInterfaceImplementation(proxy.Type);
			}
		}

		private void DefineProxyConstructor(DynamicProxies.ProxyTypeGenerator proxy)
		{
			ConstructorBuilder constructorBuilder = proxy.GetTypeBuilder().DefineConstructor(
				 MethodAttributes.Public,
				 CallingConventions.Standard,
				 proxy.GetProxyConstructor().GetParameterTypes());
			var il = constructorBuilder.GetILGenerator();

			// Passes this and arguments 1 and 2 unchanged to the base constructor, so that
			// constructor must take exactly two parameters.
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Ldarg_2);
			il.Emit(OpCodes.Call, proxy.GetProxyConstructor());
			il.Emit(OpCodes.Ret);
		}

		private void DefineProxyProperty(PropertyInfo property, DynamicProxies.ProxyTypeGenerator proxy)
		{
			// Accessors are looked up by name on the wrapped type. Each new method keeps their
			// attributes minus Abstract so that it can have a body, and DefineOverrides then binds
			// it to matching interface members.
			MethodInfo getMethod = proxy.Type.GetProperty(property.Name).GetGetMethod();
			bool getMethodExists = getMethod != null;
			MethodInfo setMethod = proxy.Type.GetProperty(property.Name).GetSetMethod();
			bool setMethodExists = setMethod != null;
			PropertyBuilder prop = null;
			Type[] getParams = null;
			MethodBuilder getMethodAdvanced = null;
			ILGenerator ilGetter = null;
			if (getMethodExists)
			{
				getParams = getMethod.GetParameterTypes();
				getMethodAdvanced = proxy.GetTypeBuilder().DefineMethod(getMethod.Name, getMethod.Attributes & (~MethodAttributes.Abstract), getMethod.ReturnType, getParams);
				DefineOverrides(getMethodAdvanced, getParams, proxy);
				ilGetter = getMethodAdvanced.GetILGenerator();

				prop = proxy.GetTypeBuilder().DefineProperty(property.Name, System.Reflection.PropertyAttributes.None, getMethod.ReturnType, getParams);
			}
			Type[] setParams = null;
			MethodBuilder setMethodAdvanced = null;
			ILGenerator ilSetter = null;
			if (setMethodExists)
			{
				setParams = setMethod.GetParameterTypes();
				setMethodAdvanced = proxy.GetTypeBuilder().DefineMethod(setMethod.Name, setMethod.Attributes & ~MethodAttributes.Abstract, setMethod.ReturnType, setParams.ToArray());
				DefineOverrides(setMethodAdvanced, setParams, proxy);
				ilSetter = setMethodAdvanced.GetILGenerator();
				if (prop == null)
				{
					prop = proxy.GetTypeBuilder().DefineProperty(property.Name, System.Reflection.PropertyAttributes.None, setMethod.ReturnType, setParams);
				}
			}
			// The getter returns its cache field so that a proxied setter writes the same field;
			// for a write-only property the setter defines its own.
			if (IsProxiableProperty(property))
			{
				FieldInfo field = null;
				if (getMethodExists)
				{
					field = EmitProxiedGetter(ilGetter, getMethod, property, proxy);
				}
				if (setMethodExists)
				{
					EmitProxiedSetter(ilSetter, setMethod, getMethod, field, property, proxy);
				}
			}
			else
			{
				if (getMethodExists)
				{
					EmitGetter(ilGetter, getMethod, proxy);
				}
				if (setMethodExists)
				{
					EmitSetter(ilSetter, setMethod, getMethod, property, proxy);
				}
			}
			if (getMethodExists)
			{
				prop.SetGetMethod(getMethodAdvanced);
			}
			if (setMethodExists)
			{
				prop.SetSetMethod(setMethodAdvanced);
			}
		}

		private static void EmitProxiedSetter(ILGenerator il, MethodInfo setMethod, MethodInfo getMethod, FieldInfo field, PropertyInfo property, DynamicProxies.ProxyTypeGenerator proxy)
		{
			if (field == null)
			{
				field = proxy.GetTypeBuilder().DefineField(GetFieldName(setMethod), property.PropertyType, FieldAttributes.Private);
			}
			MethodInfo method = getMethod ?? setMethod;
			MethodInfo itemGetMethod = proxy.Item.GetGetMethod();
			Label endLabel = il.DefineLabel();
			Label label = il.DefineLabel();
			Label notEqualLabel = il.DefineLabel();

			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			// The incoming value is unwrapped first, so the inner object is never handed a proxy
			// and the comparison below works on the real object.
			il.EmitCall(OpCodes.Call, proxy.GetRealItem(property.PropertyType), null);
			il.Emit(OpCodes.Starg_S, (byte)1);
			// Reads the current value, unwraps it and compares it with the new one. If they are
			// equal, control leaves straight to the return, skipping the write, the re-wrap and
			// the notification. A COM exception while reading is caught and dropped, and the write
			// goes ahead as if the values differed.
			if (getMethod != null)
			{
				var exceptionBlock = il.BeginExceptionBlock();
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldarg_0);
				EmitArguments(itemGetMethod, proxy, il);
				il.EmitCall(OpCodes.Call, itemGetMethod, null);
				EmitArguments(method, proxy, il);
				il.EmitCall(OpCodes.Callvirt, method, null);
				il.EmitCall(OpCodes.Call, proxy.GetRealItem(method.ReturnType), null);
				il.Emit(OpCodes.Ldarg_1);
				il.EmitCall(OpCodes.Call, proxy.Equals, null);
				il.Emit(OpCodes.Brfalse_S, notEqualLabel);
				il.Emit(OpCodes.Leave_S, label);
				il.MarkLabel(notEqualLabel);
				il.Emit(OpCodes.Leave_S, endLabel);
				il.BeginCatchBlock(proxy.GetComExceptionType());
				il.Emit(OpCodes.Pop);
			
				il.Emit(OpCodes.Leave_S, endLabel);
				il.EndExceptionBlock();
			}
			// The cache is cleared before the write and then refilled with a new child proxy of
			// the written value, registered under the property name. PropertyChanged is raised
			// only after that.
			il.MarkLabel(endLabel);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldnull);
			il.Emit(OpCodes.Stfld, field);
			il.Emit(OpCodes.Ldarg_0);
			il.EmitCall(OpCodes.Call, itemGetMethod, null);
			EmitArguments(setMethod, proxy, il);
			il.EmitCall(OpCodes.Callvirt, setMethod, null);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Ldstr, property.Name);
			il.EmitCall(OpCodes.Call, proxy.NewProxy(property.PropertyType), null);
			il.Emit(OpCodes.Stfld, field);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldstr, property.Name);
			il.EmitCall(OpCodes.Call, proxy.OnPropertyChanged, null);
			il.MarkLabel(label);
			il.Emit(OpCodes.Ret);
		}

		private static void EmitSetter(ILGenerator il, MethodInfo setMethod, MethodInfo getMethod, PropertyInfo property, DynamicProxies.ProxyTypeGenerator proxy)
		{
			Label label = il.DefineLabel();
			Label label2 = il.DefineLabel();
			Label label3 = il.DefineLabel();
			MethodInfo method = getMethod ?? setMethod;
			MethodInfo itemGetMethod = proxy.Item.GetGetMethod();
			// A write-only property has no current value to compare, so it is always written.
			if (getMethod != null)
			{
				var exceptionBlock = il.BeginExceptionBlock();
				il.Emit(OpCodes.Ldarg_0);
				il.EmitCall(OpCodes.Call, itemGetMethod, null);
				EmitArguments(method, proxy, il);
				il.EmitCall(OpCodes.Callvirt, method, null);
				// Value types are boxed on both sides so that they can be passed as objects to the
				// Equals helper. Example: if the helper reports a current 5 and a new 5 as equal,
				// control leaves to label2, and neither the set nor PropertyChanged runs.
				if (method.ReturnType.IsValueType)
				{
					il.Emit(OpCodes.Box, method.ReturnType);
				}
				il.Emit(OpCodes.Ldarg_1);
				if (method.ReturnType.IsValueType)
				{
					il.Emit(OpCodes.Box, method.ReturnType);
				}
				il.EmitCall(OpCodes.Call, proxy.Equals, null);
				il.Emit(OpCodes.Brfalse_S, label3);
				il.Emit(OpCodes.Leave_S, label2);
				il.MarkLabel(label3);
				il.Emit(OpCodes.Leave_S, label);
				il.BeginCatchBlock(proxy.GetComExceptionType());
				il.Emit(OpCodes.Pop);
				il.Emit(OpCodes.Leave_S, label);
				il.EndExceptionBlock();
			}
			il.MarkLabel(label);
			il.Emit(OpCodes.Ldarg_0);
			il.EmitCall(OpCodes.Call, itemGetMethod, null);
			EmitArguments(setMethod, proxy, il);
			il.EmitCall(OpCodes.Callvirt, setMethod, null);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldstr, property.Name);
			il.EmitCall(OpCodes.Call, proxy.OnPropertyChanged, null);
			il.MarkLabel(label2);
			il.Emit(OpCodes.Ret);
		}

		private static void EmitGetter(ILGenerator il, MethodInfo getMethod, DynamicProxies.ProxyTypeGenerator proxy)
		{
			il.Emit(OpCodes.Ldarg_0);
			il.EmitCall(OpCodes.Call, proxy.Item.GetGetMethod(), null);
			EmitArguments(getMethod, proxy, il);
			il.EmitCall(OpCodes.Callvirt, getMethod, null);
			il.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// Caches the wrapped child in a private field and rebuilds it only when the item's value
		/// has changed. The cached proxy is unwrapped and compared by reference with a fresh read.
		/// Example: on first access the field is null and unwrapping gives null, so a non-null item
		/// value fails the comparison, and NewProxy wraps it under the property name and stores it.
		/// A null item value matches, and null is returned.
		/// </summary>
		private static FieldBuilder EmitProxiedGetter(ILGenerator il, MethodInfo getMethod, PropertyInfo property, DynamicProxies.ProxyTypeGenerator proxy)
		{
			FieldBuilder fieldBuilder = proxy.GetTypeBuilder().DefineField(GetFieldName(getMethod), getMethod.ReturnType, FieldAttributes.Private);
			Label label = il.DefineLabel();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, fieldBuilder);
			il.EmitCall(OpCodes.Call, proxy.GetRealItem(property.PropertyType), null);
			il.Emit(OpCodes.Ldarg_0);
			il.EmitCall(OpCodes.Call, proxy.Item.GetGetMethod(), null);
			EmitArguments(getMethod, proxy, il);
			il.EmitCall(OpCodes.Callvirt, getMethod, null);
			il.Emit(OpCodes.Beq_S, label);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_0);
			il.EmitCall(OpCodes.Call, proxy.Item.GetGetMethod(), null);
			EmitArguments(getMethod, proxy, il);
			il.EmitCall(OpCodes.Callvirt, getMethod, null);
			il.Emit(OpCodes.Ldstr, property.Name);
			il.EmitCall(OpCodes.Call, proxy.NewProxy(getMethod.ReturnType), null);
			il.Emit(OpCodes.Stfld, fieldBuilder);
			il.MarkLabel(label);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, fieldBuilder);
			il.Emit(OpCodes.Ret);
			return fieldBuilder;
		}

		private static string GetFieldName(MethodInfo method)
		{
			// Strips the accessor prefix and lowercases, so get_Customer and set_Customer both
			// give customer. The setter defines its own field only when no getter made one, so the
			// name is never defined twice.
			return method.Name.Replace("get_", string.Empty).Replace("set_", string.Empty).ToLower();
		}

		private void DefineProxyMethod(MethodInfo method, DynamicProxies.ProxyTypeGenerator proxy)
		{
			// When the return type is proxiable, this is pushed before the forwarded call so that
			// NewProxy can wrap the result under the method's name. Each call replaces the child
			// previously registered under that name.
			bool flag = IsProxiable(method.ReturnType);
			Type[] parameterTypes = method.GetParameterTypes();
			// The target is found by name alone on the wrapped type, among public instance methods
			// including inherited ones.
			MethodInfo targetMethod = proxy.Type.GetMethod(method.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
			MethodBuilder methodBuilder = proxy.GetTypeBuilder().DefineMethod(
				 method.Name,
				 method.Attributes & ~MethodAttributes.Abstract,
				 method.ReturnType,
				 parameterTypes);
			DefineOverrides(methodBuilder, parameterTypes, proxy);
			ILGenerator iLGenerator = methodBuilder.GetILGenerator();
			if (flag)
			{
				iLGenerator.Emit(OpCodes.Ldarg_0);
			}
			iLGenerator.Emit(OpCodes.Ldarg_0);
			iLGenerator.EmitCall(OpCodes.Call, proxy.Item.GetGetMethod(), null);
			EmitArguments(method, proxy, iLGenerator);
			iLGenerator.EmitCall(OpCodes.Callvirt, targetMethod, null);
			if (flag)
			{
				iLGenerator.Emit(OpCodes.Ldstr, method.Name);
				iLGenerator.EmitCall(OpCodes.Call, proxy.NewProxy(method.ReturnType), null);
			}
			iLGenerator.Emit(OpCodes.Ret);
		}

		private static void EmitArguments(MethodInfo method, DynamicProxies.ProxyTypeGenerator proxy, ILGenerator il)
		{
			// Argument 0 is this, so parameters load from index 1. Each interface-typed argument
			// goes through the GetRealItem helper, with this as its first argument, so the inner
			// object receives the unwrapped object and not a proxy.
			Type[] parameterTypes = method.GetParameterTypes();
			int num = method.GetParameters().Length;
			for (byte index = 1; index <= num; index++)
			{
				bool isInterface = parameterTypes[index - 1].IsInterface;
				if (isInterface)
				{
					il.Emit(OpCodes.Ldarg_0);
				}
				il.Emit(OpCodes.Ldarg_S, index);
				if (isInterface)
				{
					il.EmitCall(OpCodes.Call, proxy.GetRealItem(parameterTypes[index - 1]), null);
				}
			}
		}

		/// <summary>
		/// For each interface from the generator, a public instance method with the same name and
		/// parameter types is explicitly mapped to the new method; interfaces with no match get no
		/// mapping.
		/// </summary>
		private void DefineOverrides(MethodBuilder methodBuilder, Type[] parameterTypes, DynamicProxies.ProxyTypeGenerator proxy)
		{
			Type[] array = proxy.GetInterfaces().ToArray();
			for (int i = 0; i < array.Length; i++)
			{
				Type type = array[i];
				MethodInfo method = type.GetMethod(methodBuilder.Name, BindingFlags.Instance | BindingFlags.Public, null, parameterTypes, null);
				if (method != null)
				{
					proxy.GetTypeBuilder().DefineMethodOverride(methodBuilder, method);
				}
			}
		}

		/// <summary>
		/// Only interface types qualify. Any interface that GetAllInterfaces reports and that is in
		/// ExcludedInterfaces disqualifies the type, and class or value types are always forwarded
		/// unwrapped.
		/// </summary>
		private bool IsProxiable(Type type)
		{
			return type.IsInterface && type.GetAllInterfaces().Intersect(ExcludedInterfaces).Count() == 0;
		}

		private bool IsProxiableProperty(PropertyInfo property)
		{
			return IsProxiable(property.PropertyType);
		}

		public void Dispose()
		{
		}
	}
}
