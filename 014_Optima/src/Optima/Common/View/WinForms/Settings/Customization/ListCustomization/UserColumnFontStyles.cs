/*
 * Flags for user column font styles, combined with bitwise OR. For example, Bold|Underline is
 * 1+4=5, and Regular is 0.
 */
using System;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [Flags]
    [System.ComponentModel.TypeConverter(typeof(UserColumnFontStylesConverter))]
    public enum UserColumnFontStyles
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }
}
