/*
 * Serializable per-view entry for operator settings XML. The view id is stored in the base class's
 * operator id slot, so it is written as the Id attribute.
 */
using System.Xml.Serialization;
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
    public class AdditionalSettingsForOperatorMiddleMan : AdditionalSettingsMiddleMan
    {
        public AdditionalSettingsForOperatorMiddleMan()
        {
        }

        public AdditionalSettingsForOperatorMiddleMan(ViewId viewId, AdditionalSettings additionalSettings)
            : base((int)viewId, additionalSettings)
        {
        }
    }
}
