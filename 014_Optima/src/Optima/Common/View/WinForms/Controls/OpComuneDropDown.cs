/*
 * Drop-down of communes whose list depends on a linked county drop-down and, through it, on that
 * control's voivodeship drop-down. Assigning CountyDropDown subscribes to the county control's
 * events. On each county validation the list is reloaded from ConfigService.GetCommune, the text
 * is either filled with the single commune name or cleared when the county changed, and
 * CountyValidated is raised. A voivodeship change between two non-empty values reloads the list
 * and clears the text. The county's VoivodeshipAfterEditValueChanged is re-raised as this
 * control's own event.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.Services;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.Helpers;
using DevExpress.XtraEditors.Controller;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpComuneDropDown : OpDropDown
    {
        /// <summary>
        /// True when the GlobalnySlownikMiejscowosci setting is non-zero; only then may a county
        /// change fill in the commune automatically.
        /// </summary>
        private bool isPopupForWholeVoivodeship;
        private ConfigService ConfigService;

        private readonly string gminaText = CommonViewResources.Gmina;

        private OpCountyDropDown fCountyDropDown;

        /// <summary>
        /// Holds the county drop-down's text as last seen, set on assignment and after each
        /// validation, not this control's own text; a change away from a non-empty value clears the
        /// commune.
        /// </summary>
        private string oldComuneText = "";

        #region DPProperties

        /// <summary>
        /// Suppresses the automatic fill on the first county validation.
        /// </summary>
        private bool firstValidation = true;
        private string prevCountyText = string.Empty;



        [Category("County")]
        [Description("Powiązana kontrolka dropdownu z powiatem")]
        [DefaultValue(null)]
        public OpCountyDropDown CountyDropDown
        {
            get { return fCountyDropDown; }
            set
            {
                // Detaches the handlers from the previous county control first, so that control no
                // longer reloads or clears this one after it is replaced.
                if (fCountyDropDown != null)
                {
                    fCountyDropDown.Validated -= CountyDropDownValidated;
                    fCountyDropDown.VoivodeshipChangedFromNotEmptyToNotEmpty -= VoivodeshipDropDownValuechanged;
                    fCountyDropDown.VoivodeshipAfterEditValueChanged -= CountyDropDown_VoivodeshipAfterEditValueChanged;
                }

                fCountyDropDown = value;
                oldComuneText = fCountyDropDown?.Text;

                if (fCountyDropDown != null)
                {
                    fCountyDropDown.Validated += CountyDropDownValidated;
                    fCountyDropDown.VoivodeshipChangedFromNotEmptyToNotEmpty += VoivodeshipDropDownValuechanged;
                    fCountyDropDown.VoivodeshipAfterEditValueChanged += CountyDropDown_VoivodeshipAfterEditValueChanged;
                }
            }
        }
        #endregion

        #region Props

        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                return new System.Drawing.Size(200, base.DefaultSize.Height);
            }
        }

        [Category("Properties")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpComuneDropDownRepositoryItem Properties
        {
            get
            {
                return base.Properties as OpComuneDropDownRepositoryItem;
            }
        }

        public override string EditorTypeName
        {
            get { return "OpComuneDropDown"; }
        }

        #endregion

        #region Events

        private static readonly object CountyValidatedEvent = new object();
        private static readonly object VoivodeshipAfterEditValueChangedEvent = new object();

        /// <summary>
        /// Registers the custom repository item once per type, before the first instance is built.
        /// </summary>
        static OpComuneDropDown()
        {
            OpComuneDropDownRepositoryItem.Register();
        }

        public OpComuneDropDown()
        {
            if (!DesignModeCheck.DesignMode)
                isPopupForWholeVoivodeship = Convert.ToInt32(OptimaContext.Instance.ConfigAccess.GetValue("GlobalnySlownikMiejscowosci")) != 0;
            else
                isPopupForWholeVoivodeship = false;

            ConfigService = OptimaContext.Instance.ConfigService;
            ToolTip = gminaText;
        }

        /// <summary>
        /// Handlers are kept in the component's Events list under a static key, so each instance
        /// stores only the events that are actually subscribed.
        /// </summary>
        public event EventHandler CountyValidated
        {
            add { Events.AddHandler(CountyValidatedEvent, value); }
            remove { Events.RemoveHandler(CountyValidatedEvent, value); }
        }

        protected void RaiseCountyValidated()
        {
            var handler = Events[CountyValidatedEvent] as EventHandler;
            handler?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler VoivodeshipAfterEditValueChanged
        {
            add { Events.AddHandler(VoivodeshipAfterEditValueChangedEvent, value); }
            remove { Events.RemoveHandler(VoivodeshipAfterEditValueChangedEvent, value); }
        }

        protected void RaiseVoivodeshipAfterEditValueChanged()
        {
            var handler = Events[VoivodeshipAfterEditValueChangedEvent] as EventHandler;
            handler?.Invoke(this, EventArgs.Empty);
        }

        #endregion


        #region County Validation

        private void VoivodeshipDropDownValuechanged(object sender, EventArgs e)
        {
            SetDataSource();
            // Clearing after the reload drops a commune that belonged to the old voivodeship.
            Text = string.Empty;
        }

        private void CountyDropDownValidated(object sender, EventArgs e)
        {
            SetDataSource();

            var changeText = false;
            // Example: with the setting on, the county moves from empty to X on the second
            // validation, so TheOnlyComuneName is called with the voivodeship and X, and a
            // non-empty result becomes the text.
            if (!firstValidation && isPopupForWholeVoivodeship && CountyDropDown != null && !string.IsNullOrEmpty(CountyDropDown?.Text) && CountyDropDown?.Text != prevCountyText)
            {
                var value = OptimaContext.Instance.ConfigService.TheOnlyComuneName(CountyDropDown.VoivodeshipDropDown?.Text, CountyDropDown.Text);
                if (!string.IsNullOrEmpty(value))
                {
                    Text = value;
                    changeText = true;
                }
            }

            // Example: the county changes from A to B and no single commune is found.
            // oldComuneText A differs from B, so the text is cleared. Clearing the county to empty
            // keeps the text.
            if (!changeText && !string.IsNullOrEmpty(oldComuneText) && !string.IsNullOrEmpty(CountyDropDown?.Text) && CountyDropDown?.Text != oldComuneText)
                Text = string.Empty;

            // Raised after the text is settled but before the remembered county texts are updated.
            RaiseCountyValidated();

            prevCountyText = CountyDropDown?.Text;

            if (firstValidation)
                firstValidation = false;

            oldComuneText = CountyDropDown?.Text;
        }

        #endregion

        #region Setting DataSource

        private void SetDataSource()
        {
            // Null-conditional access passes null texts when no county or voivodeship control is
            // linked.
            DataSource = ConfigService.GetCommune(CountyDropDown?.VoivodeshipDropDown?.Text, CountyDropDown?.Text);
        }

        #endregion

        private void CountyDropDown_VoivodeshipAfterEditValueChanged(object sender, EventArgs e)
        {
            RaiseVoivodeshipAfterEditValueChanged();
        }
    }
}
