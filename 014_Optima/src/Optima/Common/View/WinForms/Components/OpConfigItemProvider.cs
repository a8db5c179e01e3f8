/*
 * Extends edit controls at design time with three properties: a configuration key, a date control
 * and a period-start control, each kept per control in its own serialization strategy. At run time
 * LoadConfigSettings goes through every control that has a date control. For each it reads the
 * value stored under its key for the period covering that date, fills the control and its
 * period-start control, and subscribes to date and value changes. Later value changes mark the
 * control as edited and move its period start to the current date, and changing a date control
 * reloads every control bound to it. SaveConfigSettings writes back only the edited controls, so
 * it depends on LoadConfigSettings having run first.
 */
#region using
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
#endregion
namespace Optima.Common.View.WinForms.Components
{
    /// <summary>
    /// Each ProvideProperty pairs with the Get/Set methods of the same name below; the designer
    /// also finds the ShouldSerialize and Reset methods by that name.
    /// </summary>
    [ProvideProperty("ConfigItemPeriodDate", typeof(Control))]
    [ProvideProperty("ConfigItemDate", typeof(Control))]
    [ProvideProperty("ConfigItemKey", typeof(Control))]
    public class OpConfigItemProvider : Component, IExtenderProvider, ISupportInitialize
    {
        /// <summary>
        /// Each strategy holds one value per control in its Values map, with empty string or null
        /// as the default given here. The loading and saving code index these maps by the same
        /// control, so a control present in one is expected in the others it is looked up in.
        /// </summary>
        readonly ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, string> configItemKeyDS =
            new ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, string>(string.Empty, false);
        readonly ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, IConfigItemDate> configItemDateDS =
            new ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, IConfigItemDate>((IConfigItemDate)null, false);
        readonly ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, IConfigItemPeriodDate> configItemPeriodDateDS =
            new ExtenderProviderSerializationDecisionMakingStrategy<IEditValueControl, IConfigItemPeriodDate>((IConfigItemPeriodDate)null, false);

        /// <summary>
        /// Only IEditValueControl instances get the properties; the Get/Set methods still cast with
        /// as, so any other control reaches the strategies as null.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is IEditValueControl;
        }

        /// <summary>
        /// Forwarded to all three strategies, so designer-generated code that sets these properties
        /// between BeginInit and EndInit is bracketed the same way for each.
        /// </summary>
        public void BeginInit()
        {
            this.configItemKeyDS.BeginInit();
            this.configItemDateDS.BeginInit();
            this.configItemPeriodDateDS.BeginInit();
        }

        public void EndInit()
        {
            this.configItemKeyDS.EndInit();
            this.configItemDateDS.EndInit();
            this.configItemPeriodDateDS.EndInit();
        }

        [Category("ConfigItem"), 
        DisplayName("ConfigItemKey"), 
        Description("Klucz, pod którym EditValue jest zapamiętywane w konfiguracji")]
        public string GetConfigItemKey(Control control)
        {
            return this.configItemKeyDS.GetValue(control as IEditValueControl);
        }

        public void SetConfigItemKey(Control control, string key)
        {
            this.configItemKeyDS.SetValue(control as IEditValueControl, key);
        }

        [Category("ConfigItem"),
        DisplayName("ConfigItemDate"), 
        Description("Kontrolka określająca datę ustawienia")]
        public IConfigItemDate GetConfigItemDate(Control control)
        {
            return this.configItemDateDS.GetValue(control as IEditValueControl);
        }

        public void SetConfigItemDate(Control control, IConfigItemDate key)
        {
            this.configItemDateDS.SetValue(control as IEditValueControl, key);
        }

        [Category("ConfigItem"),
        DisplayName("ConfigItemPeriodDate"), 
        Description("Kontrolka prezentująca początek okresu ustawienia")]
        public IConfigItemPeriodDate GetConfigItemPeriodDate(Control control)
        {
            return this.configItemPeriodDateDS.GetValue(control as IEditValueControl);
        }

        public void SetConfigItemPeriodDate(Control control, IConfigItemPeriodDate key)
        {
            this.configItemPeriodDateDS.SetValue(control as IEditValueControl, key);
        }

        #region monitorowanie zmian
        /// <summary>
        /// Starts false and becomes true at the end of LoadConfigSettings; ConfigItemDateChanged
        /// clears it around each reload. A value change counts as an edit only when this is true
        /// and loadingSettings is false.
        /// </summary>
        bool presetWholeApp;
        /// <summary>
        /// Set while LoadConfigSettings runs, so values it loads are not recorded as edits.
        /// </summary>
        bool loadingSettings;
        /// <summary>
        /// Sentinel period start meaning nothing is stored for the key; CustomDisplayText shows it
        /// as blank.
        /// </summary>
        DateTime NullDateTimeKey = new DateTime(1900, 1, 1, 0, 0, 0, 0);
        /// <summary>
        /// Kept from LoadConfigSettings for the reloads that date changes trigger later.
        /// </summary>
        ConfigAccess cfgAccess;
        /// <summary>
        /// Several edit controls can share one date or period control; these lists make sure each
        /// gets its handlers only once.
        /// </summary>
        readonly List<IConfigItemDate> cfgItemDates = new List<IConfigItemDate>();
        readonly List<IConfigItemPeriodDate> cfgItemPeriodDates = new List<IConfigItemPeriodDate>();

        /// <summary>
        /// lista controlek do sledzenia
        /// </summary>
        public IEnumerable<IEditValueControl> TrackChangesControls
        {
            get { return configItemKeyDS.Values.Keys; }
        }

        /// <summary>
        /// zwraca listę kontrolkek do edycji miesiaca i daty
        /// jest używane gdy automatycznie jest zmieniony miesiac w programie
        /// i wtedy trzeba zmienic tez datę
        /// </summary>
        public IEnumerable<IConfigItemDate> MonthEdits
        {
            get
            {
                // Shared date controls would repeat, so duplicates are dropped, keeping first-seen
                // order.
                List<IConfigItemDate> monthEdits = new List<IConfigItemDate>();
                foreach (IConfigItemDate v in configItemDateDS.Values.Values)
                    if (!monthEdits.Contains(v)) 
                        monthEdits.Add(v);
                return monthEdits;
            }
        }
        /// <summary>
        /// lista kontrolek o zmienionej edycji
        /// </summary>
        List<IEditValueControl> lastEditedControls = new List<IEditValueControl>();


        public void LoadConfigSettings(ConfigAccess configAccess)
        {
            loadingSettings = true;
            cfgAccess = configAccess;
            foreach (IConfigItemPeriodDate v in configItemPeriodDateDS.Values.Values)
            {
                // Period-start controls only display a value, so they are made read-only here.
                v.ReadOnly = true;
                if (!cfgItemPeriodDates.Contains(v))
                {
                    cfgItemPeriodDates.Add(v);
                    v.CustomDisplayText += new CustomDisplayTextEventHandler(CustomDisplayText);
                }
            }
            foreach (KeyValuePair<IEditValueControl, IConfigItemDate> v in configItemDateDS.Values)
            {
                IEditValueControl control = v.Key;
                IConfigItemDate configItemDate = v.Value;
                if (!cfgItemDates.Contains(configItemDate))
                {
                    cfgItemDates.Add(configItemDate);
                    configItemDate.DateChanged += ConfigItemDateChanged;
                }
                // Attached before loading, so setting EditValue in LoadContextControl already runs
                // ConfigItemValueChanged.
                control.EditValueChanged += ConfigItemValueChanged;
                LoadContextControl(control, configItemDate, configAccess);
            }
            presetWholeApp = true;
            loadingSettings = false;
            // Only changes made after this point are saved.
            lastEditedControls.Clear();
        }

        public void SaveConfigSettings(ConfigAccess configAccess)
        {
            // Writes the current EditValue under the control's key, dated with its date control's
            // Date; controls not edited since the last load are skipped.
            foreach (KeyValuePair<IEditValueControl, string> v in configItemKeyDS.Values)
            {
                if (lastEditedControls.Contains(v.Key))
                {
                    configAccess.SetDefaultValueNewKey(v.Value,
                        configItemDateDS.Values[v.Key].Date,
                        v.Key.EditValue);
                }
            }
        }
        /// <summary>
        /// wywolywana gdy cos sie zmieni w czasie ladowania ustawien
        /// </summary>
        internal event EventHandler SettingsLoaded;
        
        protected virtual void OnSettingsLoaded(EventArgs e)
        {
            if (SettingsLoaded != null)
                SettingsLoaded(this, e);
        }

        /// <summary>
        /// Finds the period start for the key at the date control's date, then the default value
        /// stored from that start. A stored value is shown with its period start and raises
        /// SettingsLoaded. Otherwise the key's value list at that period decides: if it has entries
        /// the period start is still shown; if it is empty the sentinel date blanks the period
        /// control.
        /// </summary>
        void LoadContextControl(IEditValueControl control, IConfigItemDate configItemDate, ConfigAccess cfgAccess)
        {
            string key = configItemKeyDS.Values[control];
            DateTime from = cfgAccess.GetPeriodFrom(key, configItemDate.Date);
            object v = cfgAccess.GetDefaultValue(key, from);
            IConfigItemPeriodDate configItemPeriodDate = configItemPeriodDateDS.Values[control];
            if (v != null)
            {
                configItemPeriodDate.DateTime = from;
                control.EditValue = v;
                OnSettingsLoaded(EventArgs.Empty);
            }
            else
            {
                CDNKONFIGLib.CfgValues cs = cfgAccess.GetKey(key, from).Values;
                if (cs.Count > 0)
                {
                    if (cs[string.Empty].Type == 11)
                        // kontrola checkbox i znacznkika o zerowa wartość
                        control.EditValue = 0;
                    configItemPeriodDate.DateTime = from;
                }
                else
                {
                    configItemPeriodDate.DateTime = NullDateTimeKey;
                }
            }
        }


        /// <summary>
        /// Reloads every edit control bound to the changed date control. presetWholeApp is cleared
        /// during the reload so it is not counted as an edit, and restored afterwards.
        /// </summary>
        void ConfigItemDateChanged(object sender, EventArgs e)
        {
            IConfigItemDate configItemDate = sender as IConfigItemDate;

            foreach (KeyValuePair<IEditValueControl, IConfigItemDate> v in configItemDateDS.Values)
            {
                if (configItemDate == v.Value)
                {
                    presetWholeApp = false;
                    LoadContextControl(v.Key, v.Value, cfgAccess);
                    presetWholeApp = true;
                }
            }
        }

        /// <summary>
        /// When the change is an edit, the control is queued for SaveConfigSettings and its period
        /// start moves to its date control's Date.
        /// </summary>
        private void ConfigItemValueChanged(object sender, EventArgs e)
        {
            IEditValueControl control = sender as IEditValueControl;
            IConfigItemPeriodDate configItemPeriodDate = configItemPeriodDateDS.Values[control];
            if (presetWholeApp)
            {
                if (loadingSettings)
                    configItemPeriodDate.DateTime = configItemPeriodDateDS.Values[control].DateTime;
                else
                {
                    if (!lastEditedControls.Contains(control))
                        lastEditedControls.Add(control);
                    configItemPeriodDate.DateTime = configItemDateDS.Values[control].Date;
                }
            }
            else if (configItemPeriodDate.DateTime == NullDateTimeKey)
            {
                configItemPeriodDate.DateTime = configItemPeriodDateDS.Values[control].DateTime;
            }
        }

        void CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Expects the period control's value to be a DateTime, since it is cast directly.
            if ((DateTime) e.Value == NullDateTimeKey)
                e.DisplayText = string.Empty;
        }

        /// <summary>
        /// The strategies are disposed only on explicit disposal, after the base Component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                configItemKeyDS.Dispose();
                configItemDateDS.Dispose();
                configItemPeriodDateDS.Dispose();
            }
        }
        #endregion

        #region shouldSerialize
        /// <summary>
        /// Returns false for other controls so the designer writes nothing for them; the Reset
        /// methods below likewise ignore such controls.
        /// </summary>
        bool ShouldSerializeConfigItemKey(Control control)
        {
            IEditValueControl c = control as IEditValueControl;
            if (c != null)
                return this.configItemKeyDS.ShouldSerializeValue(c);
            else
                return false;
        }

        bool ShouldSerializeConfigItemDate(Control control)
        {
            IEditValueControl c = control as IEditValueControl;
            if (c != null)
                return this.configItemDateDS.ShouldSerializeValue(c);
            else
                return false;
        }

        bool ShouldSerializeConfigItemPeriodDate(Control control)
        {
            IEditValueControl c = control as IEditValueControl;
            if (c != null)
                return this.configItemPeriodDateDS.ShouldSerializeValue(c);
            else
                return false;
        }

        void ResetConfigItemKey(Control control)
        {
            IEditValueControl c = control as IEditValueControl;
            if (c != null)
                this.configItemKeyDS.ResetValue(c);
        }

        void ResetConfigItemDate(Control control)
        {
            IEditValueControl c = control as IEditValueControl;
            if (c != null)
                this.configItemDateDS.ResetValue(c);
        }

        void ResetConfigItemPeriodDate(Control control)
        {
            IEditValueControl c = control as IEditValueControl;
            if (c != null)
                this.configItemPeriodDateDS.ResetValue(c);
        }
        #endregion
    }
}
