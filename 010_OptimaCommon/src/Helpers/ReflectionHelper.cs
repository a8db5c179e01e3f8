using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// Reads and writes members by name, public or not (properties, fields, methods), as the program's code reaches
	/// into objects it does not own. A property name may be a path ("Kontrahent.Nazwa").
	/// </summary>
	public static class ReflectionHelper
	{
		private const BindingFlags InstanceFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		private const BindingFlags StaticFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

		public static object GetProperty(this object obj, string propertyName)
		{
			foreach (string name in propertyName.Split('.'))
			{
				if (obj == null)
					return null;
				obj = GetPropertyInfo(obj.GetType(), name).GetValue(obj, null);
			}
			return obj;
		}

		/// <summary>Reads the property as type declares it (e.g. a base type's non-public property) on obj.</summary>
		public static object GetProperty(Type type, object obj, string propertyName)
		{
			return GetPropertyInfo(type, propertyName).GetValue(obj, null);
		}

		public static void SetProperty(this object obj, string propertyName, object value)
		{
			int dot = propertyName.LastIndexOf('.');
			if (dot >= 0)
			{
				obj = obj.GetProperty(propertyName.Substring(0, dot));
				propertyName = propertyName.Substring(dot + 1);
			}
			GetPropertyInfo(obj.GetType(), propertyName).SetValue(obj, value, null);
		}

		public static Type GetPropertyType(this object obj, string propertyName)
		{
			int dot = propertyName.LastIndexOf('.');
			if (dot >= 0)
			{
				obj = obj.GetProperty(propertyName.Substring(0, dot));
				propertyName = propertyName.Substring(dot + 1);
			}
			return GetPropertyInfo(obj.GetType(), propertyName).PropertyType;
		}

		/// <summary>The value the expression reads from target.</summary>
		public static object GetProperty(Expression<Func<object, object>> expression, object target)
		{
			return expression.Compile()(target);
		}

		/// <summary>Assigns the member the expression reads (x => x.A.B) on target.</summary>
		public static void SetProperty(Expression<Func<object, object>> expression, object target, object value)
		{
			Expression body = expression.Body;
			if (body is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
				body = unary.Operand;
			var member = body as MemberExpression ?? throw new ArgumentException("The expression does not read a member.", nameof(expression));
			object owner = Expression.Lambda<Func<object, object>>(Expression.Convert(member.Expression, typeof(object)), expression.Parameters).Compile()(target);
			if (member.Member is PropertyInfo property)
				property.SetValue(owner, value, null);
			else
				((FieldInfo)member.Member).SetValue(owner, value);
		}

		public static FieldInfo GetFieldInfo(Type type, string fieldName)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(fieldName, InstanceFlags | BindingFlags.DeclaredOnly);
				if (field != null)
					return field;
			}
			throw new MissingFieldException(type.FullName, fieldName);
		}

		public static object GetField(Type type, object obj, string fieldName)
		{
			return GetFieldInfo(type, fieldName).GetValue(obj);
		}

		public static object GetField(object obj, string fieldName)
		{
			return GetField(obj.GetType(), obj, fieldName);
		}

		public static void SetField(Type type, object obj, string fieldName, object value)
		{
			GetFieldInfo(type, fieldName).SetValue(obj, value);
		}

		public static void SetField(object obj, string fieldName, object value)
		{
			SetField(obj.GetType(), obj, fieldName, value);
		}

		public static object GetStaticField(Type type, string fieldName)
		{
			return GetStaticFieldInfo(type, fieldName).GetValue(null);
		}

		public static void SetStaticField(Type type, string fieldName, object value)
		{
			GetStaticFieldInfo(type, fieldName).SetValue(null, value);
		}

		/// <summary>The method of that name (and those parameter types, when given).</summary>
		public static MethodInfo GetMethodInfo(Type type, string methodName, params Type[] parameterTypes)
		{
			MethodInfo method = parameterTypes == null || parameterTypes.Length == 0
				? type.GetMethod(methodName, InstanceFlags | BindingFlags.Static)
				: type.GetMethod(methodName, InstanceFlags | BindingFlags.Static, null, parameterTypes, null);
			return method ?? throw new MissingMethodException(type.FullName, methodName);
		}

		public static object InvokeMethod(object obj, string methodName, params object[] args)
		{
			return obj.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod | InstanceFlags, null, obj, args);
		}

		/// <summary>Calls the method as type declares it (e.g. a base type's private method) on obj.</summary>
		public static object InvokeMethod(Type type, object obj, string methodName, params object[] args)
		{
			return type.InvokeMember(methodName, BindingFlags.InvokeMethod | InstanceFlags, null, obj, args);
		}

		/// <summary>
		/// Calls the explicit implementation of interfaceType's method on obj (declared by type). methodName is the
		/// interface method's name, plain or as an explicit implementation names it (interface full name + "." + name,
		/// what MethodBase.GetCurrentMethod().Name gives inside one).
		/// </summary>
		public static object InvokeExplicitMethod(Type type, Type interfaceType, object obj, string methodName, object[] args)
		{
			InterfaceMapping map = type.GetInterfaceMap(interfaceType);
			for (int i = 0; i < map.InterfaceMethods.Length; i++)
			{
				string name = map.InterfaceMethods[i].Name;
				if (name == methodName || interfaceType.FullName + "." + name == methodName)
					return map.TargetMethods[i].Invoke(obj, args);
			}
			throw new MissingMethodException(interfaceType.FullName, methodName);
		}

		private static PropertyInfo GetPropertyInfo(Type type, string propertyName)
		{
			return type.GetProperty(propertyName, InstanceFlags) ?? throw new MissingMemberException(type.FullName, propertyName);
		}

		private static FieldInfo GetStaticFieldInfo(Type type, string fieldName)
		{
			return type.GetField(fieldName, StaticFlags) ?? throw new MissingFieldException(type.FullName, fieldName);
		}
	}
}
