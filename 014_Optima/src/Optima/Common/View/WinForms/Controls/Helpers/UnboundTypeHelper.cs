/*
 * Maps a CLR type to a DevExpress unbound column type for grids, and converts that result to the
 * tree list's own enumeration.
 */
using System;
using DevExpress.Data;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.Helpers
{
	public static class UnboundTypeHelper
	{
		public static UnboundColumnType TypeToUnboundType(Type type)
		{
			// Nullable types are unwrapped first, so bool? maps the same as bool.
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type == typeof(bool))
			{
				return UnboundColumnType.Boolean;
			}
			if (type == typeof(DateTime))
			{
				return UnboundColumnType.DateTime;
			}
			if (type == typeof(string))
			{
				return UnboundColumnType.String;
			}
			if (type == typeof(decimal))
			{
				return UnboundColumnType.Decimal;
			}
			// Integer types are tested after the exact matches; any type not matched falls back to
			// Object.
			if (type.IsIntegerNumber())
			{
				return UnboundColumnType.Integer;
			}
			return UnboundColumnType.Object;
		}

        /// <summary>
        /// Goes through TypeToUnboundType, so only its six results reach this switch; any value
        /// outside the listed cases throws ArgumentOutOfRangeException.
        /// </summary>
        public static DevExpress.XtraTreeList.Data.UnboundColumnType TypeToTreelistUnboundType(Type type)
        {
            var unboundType = TypeToUnboundType(type);
            switch (unboundType)
            {
                case UnboundColumnType.Object:
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Object;
                case UnboundColumnType.Integer:
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
                case UnboundColumnType.Decimal:
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
                case UnboundColumnType.DateTime:
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.DateTime;
                case UnboundColumnType.String:
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.String;
                case UnboundColumnType.Boolean:
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
                case UnboundColumnType.Bound:
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Bound;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
