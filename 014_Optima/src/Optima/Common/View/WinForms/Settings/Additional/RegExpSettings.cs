/*
 * Stores an encoded regular-expression rule per text box or text area and reports the controls
 * whose text does not match it. Each value is a RegExpSettingsItem.Value string holding a name, a
 * pattern and a description, and an empty value means no rule. ControlsToValidate finds the
 * controls that have a rule, and Validate decodes each rule and tests the text.
 */
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.ViewResources;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Common;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class RegExpSettings : ICustomizationSettings, IValidable
    {
      
        #region private variables
        private Dictionary<string, string> settings;        
        #endregion        

        public RegExpSettings()
        {
			settings = new Dictionary<string, string>();
        }

        #region public properties
        public Dictionary<string, string> Settings 
        {
            get
            {
                return settings; 
            }
            set
            { 
                settings = value; 
            } 
        }
        #endregion

        #region ICustomizationSettings Members

        public string DefaultValue
        {
            get { return string.Empty; }
        }

        public CustomSettingId SettingId
        {
            get { return CustomSettingId.RexExp; }
        }

        public bool CanEdit(Control ctr)
        {
            return (ctr is OpTextBox || ctr is OpTextArea);
        }

        public bool Global
        {
            get { return false; }
        }
        #endregion

        #region IValidable Members
        /// <summary>
        /// One RegExpSettingsItem is reused for every control; assigning Value overwrites all three
        /// of its fields, so nothing carries over between iterations. Regex.IsMatch succeeds on a
        /// match anywhere in the text unless the pattern is anchored, and an empty pattern matches
        /// everything. A mismatch only counts when the control can be visible and is enabled, and
        /// the message is built from the control's description, the pattern and the rule's
        /// description.
        /// </summary>
        public IDictionary<Control, string> Validate(ICustomizableView CustomizableView)
        {
			IDictionary<Control, string> errors = new Dictionary<Control, string>();
			SettingsControlManager ctrMrg = new SettingsControlManager();
			string text;
			RegExpSettingsItem REItem = new RegExpSettingsItem();

			// filtrujemy tylko te ktore maja zdefiniowanie.
			foreach (Control control in ControlsToValidate(CustomizableView))
			{
				ctrMrg.SetControl(control);
				text = control.Text;

				REItem.Value = settings[control.Name];
				if (!Regex.IsMatch(text, REItem.Reg) && ctrMrg.CanBeVisible() && control.Enabled)
				{
					errors[control] = string.Format(RegExpSettingsResources.info, ctrMrg.Description, REItem.Reg, REItem.Desc);
				}
			}

			return errors;
        }

        /// <summary>
        /// Entries with an empty value are skipped; each other entry adds every control that the
        /// recursive Controls.Find returns for its key.
        /// </summary>
        public ICollection<Control> ControlsToValidate(ICustomizableView CustomizableView)
        {
            ICollection<Control> Controls = new List<Control>();
            foreach (KeyValuePair<string, string> kvp in this.Settings)
            {
                if (kvp.Value != string.Empty)
                {
                    // Filtrujemy tylko te, których wartość jest różna od 'bez zmian'
                    foreach (var ctr in CustomizableView.AsControl.Controls.Find(kvp.Key, true))
                    {
                        Controls.Add(ctr);
                    }                    
                }
            }

            return Controls;
        }

        #endregion
    }
}
