/*
 * Maps a DevExpress DefaultBoolean to bool: True and False map directly, and any other value, such
 * as Default, yields the caller's defaultValue.
 */
using DevExpress.Utils;

namespace Optima.Common.View.WinForms.Common
{
    public static class DefaultBooleanExtensions
    {
        public static bool ToBool(this DefaultBoolean value, bool defaultValue)
        {
            switch (value)
            {
                case DefaultBoolean.True:
                    return true;
                case DefaultBoolean.False:
                    return false;
            }
            return defaultValue;
        }
    }
}
