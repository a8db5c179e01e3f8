/*
 * Drives the enabled, read-only or visible state of registered controls from a Boolean editor's
 * value. Each control is held in the base class's Values with a StateOnChecked mode. ApplyStates
 * maps the editor's BooleanValue through GetState and applies the result to each control. It runs
 * when the editor's value changes, when IsActive changes and after EndInit, but does nothing while
 * inactive or in design mode. Dispose detaches the handler added in the constructor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BooleanEditing;
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms;

using ControlOrderComparer = ControlSorting.ControlOrderComparer;
using OpTabPage = Optima.Common.View.WinForms.Controls.OpTabPage;
using StateOnChecked = Optima.Common.View.WinForms.Controls.Infrastructure.StateOnChecked;
using Optima.Common.View.WinForms.Common;
namespace ControlStateBinding
{
    internal class ControlStateExtender : ExtenderProviderSerializationDecisionMakingStrategy<Control, StateOnChecked>
    {
        private readonly IBooleanValueEditor editor;
        private bool isActive;

        public ControlStateExtender(IBooleanValueEditor editor)
            : base(StateOnChecked.Default, false)
        {
            // Off by default, so the editor's own read-only or disabled state does not force
            // Enabled targets off.
            ManageStates = false;
            this.editor = editor;
            // Subscribed here and removed in Dispose, so every value change reapplies states while
            // active.
            editor.EditValueChanged += OnEditValueChanged;
        }

        public override void Dispose()
        {
            base.Dispose();
            editor.EditValueChanged -= OnEditValueChanged;
        }

        private void OnEditValueChanged(object sender, EventArgs e)
        {
            ApplyStates();
        }

        public bool ManageStates { get; set; }

        public bool IsActive
        {
            get
            {
                return isActive;
            }

            set
            {
                // Setting the same value does nothing; switching off leaves the controls as they
                // were last set.
                if (isActive != value)
                {
                    isActive = value;
                    ApplyStates();
                }
            }
        }

        public void ApplyStates()
        {
            if (!IsActive || DesignModeCheck.DesignMode)
            {
                return;
            }

            var useState = editor.BooleanValue;
            // Controls are visited in ControlOrderComparer order rather than dictionary order.
            foreach (var item in Values.OrderBy(pair => pair.Key, new ControlOrderComparer()))
            {
                var state = GetState(useState, item.Value);
                // With ManageStates on, a read-only or disabled editor turns a true state false
                // for Enabled and Editable targets, so an Enabled target ends up disabled.
                if (ManageStates)
                {
                    var isREadOnly = (editor as Control)?.IsReadOnly() == true || (editor as Control)?.Enabled == false;
                    if (item.Value == StateOnChecked.Enabled || item.Value == StateOnChecked.Editable)
                    {
                        if (state && isREadOnly)
                        {
                            state = false;
                        }
                    }
                }

                switch (item.Value)
                {
                    case StateOnChecked.Enabled:
                    case StateOnChecked.Disabled:
                        // Tab pages get PageEnabled rather than the Enabled property.
                        if (item.Key is OpTabPage)
                        {
                            ((OpTabPage)item.Key).PageEnabled = state;
                        }
                        else
                        {
                            item.Key.Enabled = state;
                        }

                        break;

                    case StateOnChecked.Editable:
                    case StateOnChecked.ReadOnly:
                        // A read-only or disabled editor keeps Editable and ReadOnly targets locked, even
                        // when ManageStates is off.
                        var isREadOnlySub = (editor as Control)?.IsReadOnly() == true || (editor as Control)?.Enabled == false;
                        if (!state && isREadOnlySub)
                        {
                            state = true;
                        }

                        item.Key.LockRecursive(state);
                        break;

                    case StateOnChecked.Visible:
                    case StateOnChecked.Hidden:
                        item.Key.SetPageOrControlVisible(state);
                        break;
                }
            }
        }

        /// <summary>
        /// Enabled, ReadOnly and Visible follow the value, and Disabled, Editable and Hidden invert
        /// it. For example, a checked editor (true) gives a Disabled target false, so it is
        /// disabled, and an Editable target false, so it is not locked. Any other mode yields true.
        /// </summary>
        private static bool GetState(bool value, StateOnChecked stateOnChecked)
        {
            switch (stateOnChecked)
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

        /// <summary>
        /// True only while active, and only for controls other than the editor itself.
        /// </summary>
        public bool IsOtherControl(object target)
        {
            return IsActive && target is Control && target != editor;
        }

        public override void EndInit()
        {
            base.EndInit();
            // States are applied once base initialization has finished.
            ApplyStates();
        }
    }
}
