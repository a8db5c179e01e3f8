/*
 * Type converter that shows each UserColumnFontStyles value as a localized name taken from
 * UserColumnFontStylesConverterResources when converting to string. Every other conversion is left
 * to the EnumConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Optima.Common.View.WinForms.ViewResources;

using UserColumnFontStylesConverterResources = Priteno.Common.View.WinForms.ViewResources.UserColumnFontStylesConverterResources;
namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public class UserColumnFontStylesConverter : EnumConverter
    {
        public UserColumnFontStylesConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The nullable cast yields no value for null or for an object of another type. Those
            // cases fall through to the base conversion, as do values outside the five cases
            // below.
            var setting = value as UserColumnFontStyles?;

            if (setting.HasValue && destinationType == typeof(string))
            {
                switch (setting.Value)
                {
                    case UserColumnFontStyles.Regular:
                        return UserColumnFontStylesConverterResources.Regular;
                    case UserColumnFontStyles.Bold:
                        return UserColumnFontStylesConverterResources.Bold;
                    case UserColumnFontStyles.Italic:
                        return UserColumnFontStylesConverterResources.Italic;
                    case UserColumnFontStyles.Underline:
                        return UserColumnFontStylesConverterResources.Underline;
                    case UserColumnFontStyles.Strikeout:
                        return UserColumnFontStylesConverterResources.Strikeout;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
