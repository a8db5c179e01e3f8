/*
 * Type converter that lets designer code serialization recreate a DynamicVariableSource from an
 * InstanceDescriptor pointing at its four-argument constructor. For other targets it falls back to
 * expandable-object behaviour in property grids.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public class DynamicVariableSourceConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor)
                || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                // These types must match the four-argument constructor exactly. Otherwise
                // GetConstructor returns null.
                Type[] types = new Type[] { typeof(IDynamicVariableSourceFactory), typeof(INamedValue), typeof(string), typeof(DynamicVariableValueType) };
                ConstructorInfo ci = typeof(DynamicVariableSource).GetConstructor(types);

                DynamicVariableSource variableSource = (DynamicVariableSource)value;
                // The resolved Name and Type are passed, so defaults the factory gave at
                // serialization time are written out as fixed values.
                object[] args = new object[]
                                {
                                    variableSource.Factory,
                                    variableSource.Parent,
                                    variableSource.Name,
                                    variableSource.Type
                                };

                return new InstanceDescriptor(ci, args);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
