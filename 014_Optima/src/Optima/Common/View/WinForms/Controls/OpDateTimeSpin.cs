/*
 * An editor that holds a DateTime and is stepped by its spin buttons or by the Left and Right
 * arrow keys. The step size and unit come from Properties.IntervalValue and IntervalKind. Value
 * maps DateTime.MinValue to a null EditValue and back, so MinValue means empty. Every DateTime
 * written to EditValue, from code, binding or a spin, is clamped to Properties.MinValue/MaxValue
 * and then passed through Properties.TruncateToInterval. A spin that would overflow DateTime pins
 * the value to the end in that direction.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.Enums;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpDateTimeSpin : OpButtonEdit
    {
        static OpDateTimeSpin()
        {
            // Registers the repository item once per type, before any instance exists.
            OpDateTimeSpinRepositoryItem.Register();
        }


        public OpDateTimeSpin()
        {
            Width = 150;
        }


        public override string EditorTypeName => "OpDateSpin";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Properties")]
        public new OpDateTimeSpinRepositoryItem Properties => base.Properties as OpDateTimeSpinRepositoryItem;

        protected override void OnLoaded()
        {
            // At runtime only, an editor loaded without a value starts at the current time. Design
            // mode leaves it empty, so no time gets serialized.
            if (!DesignModeCheck.DesignMode)
            {
                if (EditValue == null)
                {
                    Value = DateTime.Now;
                }
            }
            
            base.OnLoaded();
        }

        [Category("Data")]
        [Description("Wartość edytora jako DateTime")]
        [Bindable(true)]
        public DateTime Value
        {
            // Null or any non-DateTime EditValue reads as MinValue, the empty marker.
            get => EditValue is DateTime dt ? dt : DateTime.MinValue;
            // Writing MinValue clears the editor instead of storing that date.
            set => EditValue = value == DateTime.MinValue ? null : (object)value;
        }

        /// <summary>
        /// Found by the designer by name: the value is serialized only when it is not empty.
        /// </summary>
        private bool ShouldSerializeValue()
        {
            return Value != DateTime.MinValue;
        }

        /// <summary>
        /// Lets the designer's Reset restore the empty state.
        /// </summary>
        private void ResetValue()
        {
            Value = DateTime.MinValue;
        }

        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                var edit = value;
                if (edit is DateTime dateTime)
                {
                    // Example: with Properties.MinValue 2000-01-01, writing 1990-05-05 stores
                    // 2000-01-01, before truncation.
                    if (dateTime < this.Properties.MinValue)
                    {
                        dateTime = this.Properties.MinValue;
                    }
                    else if (dateTime > this.Properties.MaxValue)
                    {
                        dateTime = this.Properties.MaxValue;
                    }

                    // The stored value is whatever TruncateToInterval returns for the clamped
                    // date.
                    edit = this.Properties.TruncateToInterval(dateTime);
                }

                // Null and non-DateTime values pass through without clamping.
                base.EditValue = edit;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text { get => base.Text; set => base.Text = value; }

        protected override void OnSpin(SpinEventArgs e)
        {
            base.OnSpin(e);

            if (e.Handled)
                return;

            // Spinning down applies the same interval negated.
            int intervalValue = e.IsSpinUp ? this.Properties.IntervalValue : -this.Properties.IntervalValue;

            try
            {
                switch (this.Properties.IntervalKind)
                {
                    case DateTimeInterval.Second:
                        // An empty editor reads as MinValue, so spinning starts from there and the
                        // result is then clamped by the EditValue setter.
                        Value = Value.AddSeconds(intervalValue);
                        break;
                    case DateTimeInterval.Minute:
                        Value = Value.AddMinutes(intervalValue);
                        break;
                    case DateTimeInterval.Hour:
                        Value = Value.AddHours(intervalValue);
                        break;
                    case DateTimeInterval.Day:
                        Value = Value.AddDays(intervalValue);
                        break;
                    case DateTimeInterval.Month:
                        Value = Value.AddMonths(intervalValue);
                        break;
                    case DateTimeInterval.Year:
                        Value = Value.AddYears(intervalValue);
                        break;
                    default:
                        // An unrecognized IntervalKind throws into the catch below and takes the
                        // same pinning path as an overflow.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // Example: spinning down by one day from MinValue overflows and sets MinValue,
                // which empties the editor. Overflowing upward sets MaxValue, which the EditValue
                // setter clamps to Properties.MaxValue.
                Value = e.IsSpinUp ? DateTime.MaxValue : DateTime.MinValue;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Lets other code in the assembly spin without a key or button event.
        /// </summary>
        internal bool SpinByDirection(bool up) => DoSpin(up);

        /// <summary>
        /// Left and Right spin down and up unless an earlier handler already consumed the key.
        /// </summary>
        protected override void OnEditorKeyDown(KeyEventArgs e)
        {
            base.OnEditorKeyDown(e);

            if (e.Handled)
                return;

            if (e.KeyCode == Keys.Left)
            {
                DoSpin(false);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                DoSpin(true);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Also catches the arrows at the dialog-key stage, before they can move focus to another
        /// control. This is the same spin as in OnEditorKeyDown.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Left)
            {
                DoSpin(false);
                return true;
            }
            if (keyData == Keys.Right)
            {
                DoSpin(true);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
