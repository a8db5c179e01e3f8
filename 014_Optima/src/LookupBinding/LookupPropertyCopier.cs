using Optima.Core;
using Optima.Common.View.WinForms.Lookups;
using System.ComponentModel;
using LookupDefaultValues;

namespace LookupBinding
{
    internal class LookupPropertyCopier
    {
        /// <summary>
        /// Ustala wartoœci w³aœciwoœci podanego <see cref="OpLookupInPlace"/>, odpowiednie dla <paramref name="lookupType"/>.
        /// </summary>
        /// <param name="sender"><see cref="OpLookupInPlace"/>, dla którego ustawiane s¹ w³aœciwoœci</param>
        /// <param name="lookupType"><see cref="LookupType"/>, w zale¿noœci od którego ustala w³aœciwoœci <paramref name="sender"/></param>
        public static void CopyLookupValues(OpLookupInPlace sender, LookupType lookupType)
        {
            // Default leaves the editor's current property values unchanged; only other lookup
            // kinds get defaults copied in.
            if (lookupType != LookupType.Default)
            {

                foreach (string propertyName in LookupPropertyDefaults.GetPropertyNames())
                {
                    SetPropertyValue(sender, propertyName, LookupPropertyDefaults.GetDefaultValue(lookupType, propertyName));
                }

            }
        }

        private static void SetPropertyValue(OpLookupInPlace sender, string propertyName, object value)
        {
            // Looks the property up by name at run time, so every name from GetPropertyNames must
            // exist on OpLookupInPlace; an unknown name gives a null descriptor and SetValue
            // throws.
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(sender)[propertyName];
            propertyDescriptor.SetValue(sender, value);
        }
    }
}
