/*
 * Lists counties for whatever the linked VoivodeshipDropDown shows, and keeps that list in step
 * with it. Assigning VoivodeshipDropDown moves the AfterEditValueChanged subscription from the old
 * control to the new one. Each change there reloads DataSource from ConfigService.GetCounties
 * using the linked control's text. If the linked text moved from one non-empty value to a
 * different non-empty value, the selected county is cleared and
 * VoivodeshipChangedFromNotEmptyToNotEmpty is raised. VoivodeshipAfterEditValueChanged is then
 * raised on every change. _previousVoivodeshipValue holds the last text seen, so each change is
 * judged against it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpCountyDropDown : OpDropDown
    {
        /// <summary>
        /// Taken once from the OptimaContext singleton in the constructor and used for every county
        /// lookup.
        /// </summary>
        private ConfigService _configService;
        /// <summary>
        /// Shown as the tooltip, so the empty control still says what it holds.
        /// </summary>
        private readonly string emptyValueText = CommonViewResources.Powiat;
        private OpVoivodeshipDropDown _voivodeshipDropDown;
        /// <summary>
        /// Starts empty, so a first change from nothing to a value never clears the county.
        /// </summary>
        private string _previousVoivodeshipValue = "";
        /// <summary>
        /// Keys for the component's Events list: one static object per event, shared by all
        /// instances, while each instance keeps its own handler list.
        /// </summary>
        private static readonly object VoivodeshipChangedFromNotEmptyToNotEmptyEventKey = new object();
        private static readonly object VoivodeshipAfterEditValueChangedEventKey        = new object();

        public override string EditorTypeName
            => "OpCountyDropDown";

        static OpCountyDropDown()
        {
            // Runs once per type before the first instance, so the repository item is registered
            // before any editor is built.
            OpCountyDropDownRepositoryItem.Register();
        }

        public OpCountyDropDown()
        {
            _configService = OptimaContext.Instance.ConfigService;
            ToolTip = emptyValueText;
        }

        protected override System.Drawing.Size DefaultSize
            => new System.Drawing.Size(125, base.DefaultSize.Height);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Properties")]
        public new OpCountyDropDownRepositoryItem Properties
            => base.Properties as OpCountyDropDownRepositoryItem;

        private void InitDataSource()
        {
            // With no linked dropdown, null is passed to GetCounties. This class fills DataSource
            // only from the linked control's change handler.
            DataSource = _configService.GetCounties(VoivodeshipDropDown?.Text);
        }

        [Category("Voivodeship")]
        [DefaultValue(null)]
        [Description("Powiązana kontrolka dropdownu z województwem")]
        public OpVoivodeshipDropDown VoivodeshipDropDown
        {
            get => _voivodeshipDropDown;
            set
            {
                // Detach from the previous control first, so it no longer drives this list and
                // reassigning the same control does not subscribe twice.
                if (_voivodeshipDropDown != null)
                {
                    _voivodeshipDropDown.AfterEditValueChanged -= VoivodeshipDropDown_AfterEditValueChanged;
                }

                _voivodeshipDropDown = value;
                // Snapshot taken at link time, so the first change is compared with the value the
                // control had when it was linked.
                _previousVoivodeshipValue = _voivodeshipDropDown?.Text;

                if (_voivodeshipDropDown != null)
                {
                    _voivodeshipDropDown.AfterEditValueChanged += VoivodeshipDropDown_AfterEditValueChanged;
                }
            }
        }

        private void VoivodeshipDropDown_AfterEditValueChanged(object sender, EventArgs e)
        {
            InitDataSource();

            // Example: "A" to "B" clears Text and raises the event; "" to "B" or "A" to "" leaves
            // the county as it is.
            if (!string.IsNullOrEmpty(_previousVoivodeshipValue) && !string.IsNullOrEmpty(VoivodeshipDropDown?.Text) &&
                VoivodeshipDropDown?.Text != _previousVoivodeshipValue)
            {
                Text = "";
                this.RaiseVoivodeshipChangedFromNotEmptyToNotEmpty();
            }

            this.RaiseVoivodeshipAfterEditValueChanged();

            // Updated only after both events, so the next change is compared with this one.
            _previousVoivodeshipValue = VoivodeshipDropDown?.Text;
        }

        public event EventHandler VoivodeshipChangedFromNotEmptyToNotEmpty
        {
            add => Events.AddHandler(VoivodeshipChangedFromNotEmptyToNotEmptyEventKey, value);
            remove => Events.RemoveHandler(VoivodeshipChangedFromNotEmptyToNotEmptyEventKey, value);
        }

        protected void RaiseVoivodeshipChangedFromNotEmptyToNotEmpty()
        {
            // The lookup returns null when nobody subscribed, hence the null-conditional invoke.
            var handler = (EventHandler)Events[VoivodeshipChangedFromNotEmptyToNotEmptyEventKey];
            handler?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler VoivodeshipAfterEditValueChanged
        {
            add => Events.AddHandler(VoivodeshipAfterEditValueChangedEventKey, value);
            remove => Events.RemoveHandler(VoivodeshipAfterEditValueChangedEventKey, value);
        }

        protected void RaiseVoivodeshipAfterEditValueChanged()
        {
            var handler = (EventHandler)Events[VoivodeshipAfterEditValueChangedEventKey];
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
