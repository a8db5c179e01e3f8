/*
 * Repository item behind the OpDateTimeSpin editor, which steps a date left or right by a
 * configurable amount and unit. The static constructor registers the editor with the DevExpress
 * editor registry, and each instance replaces the default buttons with one spin button on each
 * side. A click on either button is forwarded to the owner editor's SpinByDirection. Changing
 * IntervalKind immediately truncates the owner's current value to the new unit. The MinValue and
 * MaxValue setters keep the range ordered by moving the opposite bound when needed.
 */
using System;
using System.ComponentModel;
using Optima.Common.Enums;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Przechowuje informacje na temat kontrolek dat wyboru przedziału czasu.
    /// </summary>
    public class OpDateTimeSpinRepositoryItem : OpButtonEditRepositoryItem
    {
        #region Fields

        /// <summary>
        /// Default of 1 matches the DefaultValue(1) attribute on IntervalValue, so the designer
        /// does not serialize it.
        /// </summary>
        private int intervalValue = 1;
        /// <summary>
        /// Month is the default that ShouldSerializeIntervalKind and ResetIntervalKind compare
        /// against, so all three must stay in step.
        /// </summary>
        private DateTimeInterval intervalKind = DateTimeInterval.Month;
        private DateTime minValue = DateTime.MinValue;
        private DateTime maxValue = DateTime.MaxValue;

        #endregion

        #region Static constructor

        /// <summary>
        /// Runs before the first instance is created or any static member is used, so the
        /// "OpDateSpin" editor is registered before a grid or designer needs it.
        /// </summary>
        static OpDateTimeSpinRepositoryItem()
        {
            Register();
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Rejestruje edytor w menedżerze edytorów
        /// </summary>
        public static void Register()
        {
            // Pairs the name "OpDateSpin" with the OpDateTimeSpin edit class and this repository
            // item, reusing the button-edit view info, painter, image index and accessibility
            // class.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                "OpDateSpin", typeof(OpDateTimeSpin), typeof(OpDateTimeSpinRepositoryItem),
                typeof(OpButtonEditViewInfo), new OpButtonEditPainter(), true, EditImageIndexes.ButtonEdit,
                typeof(DevExpress.Accessibility.ButtonEditAccessible)));
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Tworzy obiekt i ustawia przyciski kontrolki.
        /// </summary>
        public OpDateTimeSpinRepositoryItem()
        {
            Appearance.BackColor = System.Drawing.Color.Transparent;
            Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            // With the text editor hidden, the value is only shown as formatted text and is
            // changed through the spin buttons.
            TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // Removes the base button edit's default button so only the two spin buttons added
            // below remain.
            Buttons.Clear();
            Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.SpinLeft) { IsLeft = true });
            Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.SpinRight));
        }

        #endregion
        #region Properties

        ///<summary>
        /// Właściwość ukrywająca właściwość OwnerEdit
        ///</summary>
        [Browsable(false)]
        public OpDateTimeSpin OwnerEdit { get { return base.OwnerEdit as OpDateTimeSpin; } }

        /// <summary>
        /// Typ edycji danych w kontrolce
        /// </summary>
        [DefaultValue(DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor)]
        public override DevExpress.XtraEditors.Controls.TextEditStyles TextEditStyle
        {
            // Overridden only so the DefaultValue attribute matches the HideTextEditor value set
            // in the constructor.
            get { return base.TextEditStyle; }
            set { base.TextEditStyle = value; }
        }

        /// <summary>
        /// Zwraca wystąpienie zaimplementowanej klasy
        /// </summary>
        protected override FormatInfo CreateDisplayFormat()
        {
            return new OpDateSpinFormatInfo();
        }

        /// <summary>
        /// Wartość, o jaką zostanie zmniejszona lub zwiększona wartość kontrolki po wciśnięciu przycisku strzałki
        /// </summary>
        [DefaultValue(1)]
        [Description("Wartość, o jaką zostanie zmniejszona lub zwiększona wartość kontrolki po wciśnięciu przycisku strzałki")]
        public int IntervalValue { get { return intervalValue; } set { intervalValue = value; } }

        /// <summary>
        /// Rodzaj interwału, o jaki zostanie zmniejszona lub zwiększona wartość kontrolki po wciśnięciu przycisku strzałki
        /// </summary>
        [Description("Rodzaj interwału, o jaki zostanie zmniejszona lub zwiększona wartość kontrolki po wciśnięciu przycisku strzałki")]
        public DateTimeInterval IntervalKind
        {
            get { return intervalKind; }
            set
            {
                // Returning early avoids reassigning the owner's value when the unit has not
                // changed.
                if (value == intervalKind) return;
                intervalKind = value;
                // Skipped when the item is not attached to an editor or the editor holds no value.
                if (OwnerEdit?.EditValue != null)
                {
                    // For example, switching to Month turns a value of the 15th at 14:30:45 into
                    // the 1st of the same month at midnight.
                    OwnerEdit.Value = TruncateToInterval(OwnerEdit.Value);
                }
            }
        }

        /// <summary>
        /// Obcina datę do dokładności wybranego rodzaju interwału
        /// </summary>
        internal DateTime TruncateToInterval(DateTime value)
        {
            // Each case rebuilds the date with every field smaller than the unit set to its
            // minimum, and milliseconds are always dropped. The new DateTime has Unspecified kind,
            // and an enum value not listed here throws.
            switch (IntervalKind)
            {
                case DateTimeInterval.Second : return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
                case DateTimeInterval.Minute: return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
                case DateTimeInterval.Hour: return new DateTime(value.Year, value.Month, value.Day, value.Hour, 0, 0);
                case DateTimeInterval.Day: return new DateTime(value.Year, value.Month, value.Day);
                case DateTimeInterval.Month: return new DateTime(value.Year, value.Month, 1);
                case DateTimeInterval.Year: return new DateTime(value.Year, 1, 1);
                default: throw new ArgumentOutOfRangeException();
            }
        }

        private bool ShouldSerializeIntervalKind()
        {
            return IntervalKind != DateTimeInterval.Month;
        }

        private void ResetIntervalKind()
        {
            // Goes through the setter, so an attached editor's value is truncated to Month as
            // well.
            IntervalKind = DateTimeInterval.Month;
        }

        /// <summary>
        /// Minimalna wartość kontrolki
        /// </summary>
        [Description("Minimalna wartość kontrolki")]
        public DateTime MinValue
        {
            get { return minValue; }
            set
            {
                minValue = value;
                // Setting a minimum above the maximum raises the maximum to match; for a range
                // 1..10, setting MinValue to 15 gives 15..15. The nested MaxValue setter then
                // finds MinValue equal to the maximum, so the recursion stops there.
                if (MaxValue < minValue)
                {
                    MaxValue = minValue;
                }
            }
        }

        private bool ShouldSerializeMinValue()
        {
            // Only a minimum above DateTime.MinValue is written by the designer.
            return MinValue > DateTime.MinValue;
        }

        private void ResetMinValue()
        {
            MinValue = DateTime.MinValue;
        }

        /// <summary>
        /// Maksymalna wartość kontrolki
        /// </summary>
        [Description("Maksymalna wartość kontrolki")]
        public DateTime MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                // Mirror of the MinValue rule: a maximum below the minimum lowers the minimum to
                // match.
                if (MinValue > maxValue)
                {
                    MinValue = maxValue;
                }
            }
        }

        private bool ShouldSerializeMaxValue()
        {
            // Only a maximum below DateTime.MaxValue is written by the designer.
            return MaxValue < DateTime.MaxValue;
        }

        private void ResetMaxValue()
        {
            MaxValue = DateTime.MaxValue;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Zdarzenie kliknięcia w przycisk
        /// </summary>
        protected override void RaiseButtonClick(DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The base call raises the ButtonClick handlers first, then the value is spun. Buttons
            // of any other kind only raise the event.
            base.RaiseButtonClick(e);
            switch (e.Button.Kind)
            {
                case DevExpress.XtraEditors.Controls.ButtonPredefines.SpinRight:
                    OwnerEdit?.SpinByDirection(true);
                    break;
                case DevExpress.XtraEditors.Controls.ButtonPredefines.SpinLeft:
                    OwnerEdit?.SpinByDirection(false);
                    break;
            }
        }
        #endregion
    }
}
