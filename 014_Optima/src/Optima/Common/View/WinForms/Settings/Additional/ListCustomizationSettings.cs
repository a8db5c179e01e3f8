// ListCustomizationSettings: missing from the first commit; written from AdditionalSettings and
// AdditionalSettDesignView (GetListCustomizationInfo(procedureId, contextId, sublistName),
// SaveListCustomizationInfo(info)) and from ICustomizableView.ApplyListCustomizationSettings(info).
// Each list's user columns and tables are kept as ListCustomizationInfo XML, keyed by the list.
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class ListCustomizationSettings : ICustomizationSettings, IApplicable
    {
        private Dictionary<string, string> _dict;
        public Dictionary<string, string> Settings { get => _dict; set => _dict = value; }
        public string DefaultValue => string.Empty;
        public CustomSettingId SettingId => CustomSettingId.ListCustomization;
        public bool CanEdit(Control control)
        {
            // Entries are keyed by list, not by control.
            return false;
        }
        public bool Global => false;

        public ListCustomizationSettings()
        {
            _dict = new Dictionary<string, string>();
        }

        /// <summary>
        /// The stored customization of the list, or an empty one. A stored one that cannot be read
        /// comes back external (IsExternal), which the list views report instead of applying.
        /// </summary>
        public ListCustomizationInfo GetListCustomizationInfo(int procedureId, int? contextId, string sublistName)
        {
            string xml;
            if (_dict.TryGetValue(Key(procedureId, contextId, sublistName), out xml) && !string.IsNullOrEmpty(xml))
            {
                try
                {
                    return ListCustomizationInfo.FromXml(xml);
                }
                catch (ListCustomizationInfoFormatException)
                {
                    return ListCustomizationInfo.CreateWithOptionalContext(contextId, sublistName ?? string.Empty);
                }
            }
            if (!string.IsNullOrEmpty(sublistName))
            {
                return ListCustomizationInfo.CreateInstance(procedureId, sublistName);
            }
            return contextId.HasValue
                ? ListCustomizationInfo.CreateInstance(procedureId, contextId.Value)
                : ListCustomizationInfo.CreateInstance(procedureId);
        }

        public void SaveListCustomizationInfo(ListCustomizationInfo info)
        {
            _dict[Key(info.ProcedureId, info.GetActualContextId(), info.SublistName)] = info.ToXml();
        }

        public void Apply(ICustomizableView customizableView)
        {
            customizableView.ApplyListCustomizationSettings(
                GetListCustomizationInfo((int)customizableView.ProcedureId, null, string.Empty));
        }

        private static string Key(int procedureId, int? contextId, string sublistName)
        {
            string key = procedureId.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(sublistName))
            {
                return key + "/" + sublistName;
            }
            return contextId.HasValue ? key + ":" + contextId.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : key;
        }
    }
}
