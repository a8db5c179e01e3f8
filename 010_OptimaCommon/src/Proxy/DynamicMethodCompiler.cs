using System;
using System.Reflection;

namespace Optima.Common.Proxy
{
	/// <summary>
	/// Builds access handlers over members found by reflection.
	/// </summary>
	public static class DynamicMethodCompiler
	{
		/// <summary>
		/// A getter of the field's value in a source object of the given type (a static field ignores the source).
		/// </summary>
		public static GetHandler CreateGetHandler(Type type, FieldInfo field)
		{
			if (field == null)
				throw new ArgumentNullException(nameof(field));
			return source => field.GetValue(source);
		}
	}
}
