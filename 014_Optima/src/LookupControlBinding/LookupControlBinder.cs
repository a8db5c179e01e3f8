/*
 * Copies the settings for a lookup type onto editor controls by property name, and leaves the
 * control untouched for LookupType.None. The plain lookup control gets only the registry's visible
 * property names, the grid lookup gets all of them, and a button gets the lookup title as its
 * Text. Values come from LookupRegistry and are applied through PropertySetter, so names and
 * values are matched at run time.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using LookupConfig;
using PropertyHelpers;
using Optima.Common.View.WinForms.Lookups;

namespace LookupControlBinding
{
    [Localizable(false)]
    internal class LookupControlBinder
    {
        public static void ApplyLookupProperties(OpLookupControl control, LookupType lookupType)
        {
            if (lookupType == LookupType.None)
                return;
            // Only the visible subset is applied here, unlike ApplyGridLookupProperties, which
            // applies every property name.
            foreach (string propertyName in LookupRegistry.GetVisiblePropertyNames())
                PropertySetter.SetPropertyValue(control, propertyName, LookupRegistry.GetLookupValue(lookupType, propertyName));
        }

        public static void ApplyGridLookupProperties(OpGridLookupControl control, LookupType lookupType)
        {
            if (lookupType == LookupType.None)
                return;
            foreach (string propertyName in LookupRegistry.GetAllPropertyNames())
                PropertySetter.SetPropertyValue(control, propertyName, LookupRegistry.GetLookupValue(lookupType, propertyName));
        }

        public static void ApplyButtonText(BaseButton button, LookupType lookupType)
        {
            if (lookupType == LookupType.None)
                return;
            PropertySetter.SetPropertyValue(button, "Text", LookupRegistry.GetLookupTitle(lookupType));
        }
    }
}
