/*
 * Holds a maximum text length per control name for text boxes and text areas, and checks each
 * control's text against it. The value "M" is the default and means no limit; any other value must
 * be an integer string. ControlsToValidate picks the controls that have a limit, and Validate
 * returns an error message for each one whose text is too long.
 */
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Customization;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class MaxLenSettings : ICustomizationSettings, IValidable
    {
        

        #region private variables
        private Dictionary<string, string> settings;
        #endregion    

        public MaxLenSettings()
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
            get { return "M"; }
        }

        public CustomSettingId SettingId
        {
            get { return CustomSettingId.MaxLen; }
        }

        public bool CanEdit(Control ctr)
        {
            return ctr is OpTextBox || ctr is OpTextArea;
        }

        public bool Global
        {
            get { return false; }
        }
        #endregion

        #region IValidable Members


        /// <summary>
        /// Returns an empty dictionary when no text exceeds its limit. Example: a setting of "10"
        /// and 12 characters of text on a control that can be visible and is enabled produces the
        /// MaxLenSettings_Required message with the control's quoted description and 10; the same
        /// text on a disabled control produces no error. A stored value that is not an integer
        /// makes int.Parse throw.
        /// </summary>
        public IDictionary<Control, string> Validate(ICustomizableView customizableView)
        {
            IDictionary<Control, string> errors = new Dictionary<Control, string>();
            SettingsControlManager sCtrMgr = new SettingsControlManager();

            int maxLen;
            // filtrujemy tylko te ktore maja zdefiniowanie.
            foreach (var control in ControlsToValidate(customizableView))
            {
                // The control came from ControlsToValidate, which found it by this key.
                maxLen = int.Parse(settings[control.Name]);
                sCtrMgr.SetControl(control);
                if (control.Text.Length > maxLen && sCtrMgr.CanBeVisible() && control.Enabled)
                {
                    errors[control] = string.Format(Properties.Resources.MaxLenSettings_Required, sCtrMgr.DescriptionWithQuotationMarks, maxLen);
                }
            }

            return errors;
        }

        /// <summary>
        /// Controls.Find searches the view recursively by name, so one key can add several controls
        /// when names repeat in nested containers. Entries equal to "M" add none.
        /// </summary>
        public ICollection<Control> ControlsToValidate(ICustomizableView customizableView)
        {
            ICollection<Control> controls = new List<Control>();
            foreach (KeyValuePair<string, string> kvp in settings)
            {
                if (kvp.Value != "M")
                {
                    // Filtrujemy tylko te, których wartość jest różna od 'bez zmian'
                    foreach (var ctr in customizableView.AsControl.Controls.Find(kvp.Key, true))
                    {
                        controls.Add(ctr);
                    }
                }

            }

            return controls;
        }

        #endregion
    }
}
