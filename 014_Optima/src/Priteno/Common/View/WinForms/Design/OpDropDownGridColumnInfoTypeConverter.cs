/*
 * Lets the designer serialize a drop-down column description as code by turning it into a
 * constructor call, while still allowing it to be expanded in the property grid.
 */
using Priteno.Common.View.WinForms.Controls;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpMultiColumnDropDownColumnInfo = Optima.Common.View.WinForms.Controls.OpMultiColumnDropDownColumnInfo;
namespace Priteno.Common.View.WinForms.Design
{
    public class OpDropDownGridColumnInfoTypeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting InstanceDescriptor support is what makes the code serializer ask for one
            // instead of writing individual property assignments.
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                // The order of these parameter types must match the argument order in the array
                // built below, or the lookup finds no constructor.
                Type[] gridColumnConstructorArgs = new Type[] { typeof(string), typeof(string), typeof(int), typeof(DevExpress.Utils.FormatType), typeof(string), typeof(bool), typeof(DevExpress.Utils.HorzAlignment), typeof(DevExpress.Data.ColumnSortOrder) };
                ConstructorInfo ci = typeof(OpMultiColumnDropDownColumnInfo).GetConstructor(gridColumnConstructorArgs);
                // A value of any other type makes this cast throw InvalidCastException.
                var gridColumnInfo = ((OpMultiColumnDropDownColumnInfo)value);
                // The encoded field name and format string are passed, not the plain ones, so
                // generated code rebuilds the column from those values.
                object[] objs = new object[] { gridColumnInfo.FieldNameEncoded, gridColumnInfo.Caption, gridColumnInfo.Width, gridColumnInfo.FormatType, gridColumnInfo.FormatStringEncoded, gridColumnInfo.Visible, gridColumnInfo.Alignment, gridColumnInfo.SortOrder };
                return new InstanceDescriptor(ci, objs);
            }
            else
            {
                // Other targets, such as string, use the expandable-object behaviour of the base
                // class.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
