using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.Linq;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ControlStateBinding
{
    /// <summary>
    /// Changes the registered controls whenever the checkbox value changes: it enables, locks or
    /// shows them according to each control's StateOnChecked setting.
    /// </summary>
    internal class CheckedStateControlStrategy : ExtenderProviderSerializationDecisionMakingStrategy<Control, StateOnChecked>
    {
        private readonly d5Wn94WHFIUX9JNPettb.Sy9CkKWHaqmJOTPo7Gwm checkBox;
        private bool conditionMet;

        /// <summary>
        /// Subscribes to the checkbox here; Dispose removes the subscription.
        /// </summary>
        public CheckedStateControlStrategy(d5Wn94WHFIUX9JNPettb.Sy9CkKWHaqmJOTPo7Gwm checkBox)
            : base(StateOnChecked.Default, false)
        {
            this.isActive = false;
            this.checkBox = checkBox;
            checkBox.EditValueChanged += new EventHandler(this.OnEditValueChanged);
        }

		public bool GetIsActive() => isActive;

		public void SetIsActive(bool value) => isActive = value;

		public bool GetConditionMet()
        {
            return this.conditionMet;
        }

        /// <summary>
        /// Setting the condition to a new value re-applies state at once. Setting the same value
        /// does nothing.
        /// </summary>
        public void SetConditionMet(bool value)
        {
            if (this.conditionMet != value)
            {
                this.conditionMet = value;
                this.ApplyState();
            }
        }

        public void ApplyState()
        {
            // Nothing happens until the condition is met, and nothing happens in design mode.
            if (this.GetConditionMet() && !Optima.Common.View.WinForms.DesignModeCheck.DesignMode)
            {
                bool booleanValue = this.checkBox.BooleanValue;
                foreach (KeyValuePair<Control, StateOnChecked> keyValuePair in this.Values.OrderBy((KeyValuePair<Control, StateOnChecked> c) => c.Key, new NxRwmoWpHCtem8EqLZZE.orlKfiWpR5P5HXEjfjyj()))
                {
                    bool flag = CheckedStateControlStrategy.GetTargetState(booleanValue, keyValuePair.Value);
                    // When active, a target that would be enabled or editable stays off if the
                    // checkbox itself is read-only or disabled.
                    if (this.GetIsActive() && (keyValuePair.Value == StateOnChecked.Enabled || keyValuePair.Value == StateOnChecked.Editable) && flag & ((this.checkBox as Control) != null && (((this.checkBox as Control).IsReadOnly() || !(this.checkBox as Control).Enabled))))
                    {
                        flag = false;
                    }
                    switch (keyValuePair.Value)
                    {
                        case StateOnChecked.Enabled:
                        case StateOnChecked.Disabled:
                            {
                                Control key;
                                // A tab page is switched with PageEnabled instead of Enabled.
                                if ((key = keyValuePair.Key) is OpTabPage)
                                {
                                    (key as OpTabPage).PageEnabled = flag;
                                    continue;
                                }
                                key.Enabled = flag;
                                continue;
                            }
                        case StateOnChecked.Editable:
                        case StateOnChecked.ReadOnly:
                            // An editable or read-only target is unlocked only while the checkbox
                            // itself is editable and enabled.
                            flag |= (this.checkBox as Control) != null && ((this.checkBox as Control).IsReadOnly() || !(this.checkBox as Control).Enabled);
                            keyValuePair.Key.LockRecursive(flag);
                            continue;
                        case StateOnChecked.Visible:
                        case StateOnChecked.Hidden:
                            Optima.Common.View.WinForms.Common.ControlExtensions.SetPageOrControlVisible(keyValuePair.Key, flag);
                            continue;
                        default:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Example: checkbox true gives Enabled → true and Disabled → false. Unknown states give
        /// true.
        /// </summary>
        private static bool GetTargetState(bool value, StateOnChecked state)
        {
            switch (state)
            {
                case StateOnChecked.Enabled:
                case StateOnChecked.ReadOnly:
                case StateOnChecked.Visible:
                    return value;
                case StateOnChecked.Disabled:
                case StateOnChecked.Editable:
                case StateOnChecked.Hidden:
                    return !value;
                default:
                    return true;
            }
        }

        public bool IsOtherControl(object value)
        {
            return this.GetConditionMet() && value is Control && value != this.checkBox;
        }

        /// <summary>
        /// State is applied once initialization ends, so saved settings take effect on load.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            this.ApplyState();
        }

        public override void Dispose()
        {
            base.Dispose();
            this.checkBox.EditValueChanged -= new EventHandler(this.OnEditValueChanged);
        }

        private void OnEditValueChanged(object sender, EventArgs e)
        {
            this.ApplyState();
        }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isActive;
    }
}
