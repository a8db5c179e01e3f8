/*
 * Keeps a static registry of default values keyed by type, with one dictionary per closed generic
 * pair of TBaseType and TValue.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class DefaultRegistrationInfo<TBaseType, TValue> {
		static readonly Dictionary<Type, Func<TValue>> info;
		public static void Register(Type type, TValue defaultValue) {
			// The lambda captures the value, so every lookup returns that same instance.
			info[type] = () => defaultValue;
		}
		public static void Register<TConvertibleValue>(Type type, Func<TConvertibleValue> defaultValue) where TConvertibleValue : IConvertible {
			// The conversion runs on each lookup, not at registration, so the factory is called
			// anew every time.
			info[type] = () => (TValue)defaultValue().ToType(typeof(TValue), null);
		}
		static DefaultRegistrationInfo() {
			info = new Dictionary<Type, Func<TValue>>();
		}
		public TValue GetDefaultValue(TBaseType obj) {
			if(obj == null)
				return default(TValue);
			// Passing a Type looks up that type itself; passing any other object looks up its
			// runtime type.
			Type objType = obj is Type ? (obj as Type) : obj.GetType();
			if(info.ContainsKey(objType))
				return info[objType]();
			Type baseType = objType.BaseType;
			while(baseType != typeof(TBaseType) && baseType != null) {
				if(info.ContainsKey(baseType))
					break;
				baseType = baseType.BaseType;
			}
			if(baseType != null && info.ContainsKey(baseType)) {
				Func<TValue> defaultValueFunc = info[baseType];
				info[objType] = defaultValueFunc;
				return defaultValueFunc();
			}
			return default(TValue);
		}
	}
}
