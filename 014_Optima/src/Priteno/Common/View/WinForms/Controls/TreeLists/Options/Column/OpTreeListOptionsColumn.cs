/*
 * Configures a DevExpress tree-list column with six summary kinds that can each be disabled, a
 * runtime-only customization switch, and read-only cells by default. Each DisableXxxSummary setter
 * stores its flag only when the value changes, then raises OnChanged with the old and new value,
 * so listeners get one notification per real change. DisableAllSummaries stores nothing of its
 * own. Its getter combines the six flags and its setter passes the value to each individual
 * setter. AllowCustomization can only narrow AllowMoveToCustomizationForm, and only outside the
 * designer.
 */
using DevExpress.XtraTreeList.Columns;
using Priteno.Common.View.WinForms.ViewResources;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Options.Column
{
    public class OpTreeListOptionsColumn : TreeListOptionsColumn
    {
        private bool _disableAverageSummary;
        private bool _disableCountSummary;
        private bool _disableMaxSummary;
        private bool _disableMinSummary;
        private bool _disableNoneSummary;
        private bool _disableSumSummary;
        private bool _allowCustomization;
        /// <summary>
        /// A new column starts with every summary kind enabled and customization allowed. AllowEdit
        /// is switched off here, and its DefaultValue(false) matches, so the designer writes it out
        /// only when it is changed to true.
        /// </summary>
        public OpTreeListOptionsColumn()
        {
            _disableAverageSummary = false;
            _disableCountSummary = false;
            _disableMaxSummary = false;
            _disableMinSummary = false;
            _disableNoneSummary = false;
            _disableSumSummary = false;
            _allowCustomization = true;
            AllowEdit = false;
        }

        /// <summary>
        /// Overridden only to declare false as the default, matching the constructor; get and set
        /// pass straight through to the base.
        /// </summary>
        [DefaultValue(false)]
        [Description("Gets or sets whether end-users can invoke editors for the column's cells. ")]
        public override bool AllowEdit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return base.AllowEdit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.AllowEdit = value;
            }
        }

        /// <summary>
        /// The getter is true only when all six flags are true. The property is hidden from
        /// designer serialization, so the six individual flags hold the persisted state. The setter
        /// goes through each individual setter, so one OnChanged fires per flag that actually
        /// changes: if only Max and Sum were disabled, setting true raises four notifications.
        /// </summary>
        [Category("Summaries")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        [Description("Czy zablokować wszystkie podsumowania?")]
        public bool DisableAllSummaries
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DisableAverageSummary && DisableCountSummary && DisableMaxSummary &&
                       DisableMinSummary && DisableNoneSummary && DisableSumSummary;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DisableAverageSummary = value;
                DisableCountSummary = value;
                DisableMaxSummary = value;
                DisableMinSummary = value;
                DisableNoneSummary = value;
                DisableSumSummary = value;
            }
        }

        /// <summary>
        /// All six flags follow the same pattern: compare, store, notify. Because of the early
        /// return on an equal value, the old value passed to OnChanged is always !value.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy zablokować podsumowanie \"Średnia\"?")]
        [DefaultValue(false)]
        [Category("Summaries")]
        public bool DisableAverageSummary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _disableAverageSummary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (DisableAverageSummary == value)
                    return;

                _disableAverageSummary = value;
                OnChanged(nameof(DisableAverageSummary), !value, value);
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy zablokować podsumowanie \"Licznik\"?")]
        [DefaultValue(false)]
        [Category("Summaries")]
        public bool DisableCountSummary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _disableCountSummary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (DisableCountSummary == value)
                    return;

                _disableCountSummary = value;
                OnChanged(nameof(DisableCountSummary), !value, value);

            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy zablokować podsumowanie \"Max\"?")]
        [DefaultValue(false)]
        [Category("Summaries")]
        public bool DisableMaxSummary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _disableMaxSummary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (DisableMaxSummary == value)
                    return;

                _disableMaxSummary = value;
                OnChanged(nameof(DisableMaxSummary), !value, value);
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy zablokować podsumowanie \"Min\"?")]
        [DefaultValue(false)]
        [Category("Summaries")]
        public bool DisableMinSummary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _disableMinSummary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (DisableMinSummary == value)
                    return;

                _disableMinSummary = value;
                OnChanged(nameof(DisableMinSummary), !value, value);
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy zablokować podsumowanie \"brak\"?")]
        [DefaultValue(false)]
        [Category("Summaries")]
        public bool DisableNoneSummary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _disableNoneSummary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (DisableNoneSummary == value)
                    return;

                _disableNoneSummary = value;
                OnChanged(nameof(DisableNoneSummary), !value, value);
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy zablokować podsumowanie \"Suma\"?")]
        [DefaultValue(false)]
        [Category("Summaries")]
        public bool DisableSumSummary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _disableSumSummary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (DisableSumSummary == value)
                    return;

                _disableSumSummary = value;
                OnChanged(nameof(DisableSumSummary), !value, value);
            }
        }

        /// <summary>
        /// Outside design mode, the base value is ANDed with AllowCustomization. With base true and
        /// AllowCustomization false, the result is false at runtime, while the designer still shows
        /// true. The setter writes only the base value, so AllowCustomization stays independent of
        /// it.
        /// </summary>
        public override bool AllowMoveToCustomizationForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var v = base.AllowMoveToCustomizationForm;
                if (!DesignModeCheck.DesignMode)
                {
                    v = v & AllowCustomization;
                }
                return v;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { base.AllowMoveToCustomizationForm = value; }
        }

        /// <summary>
        /// A plain flag with no change notification. Here it is read only by the
        /// AllowMoveToCustomizationForm getter, so changing it affects that property on its next
        /// read.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowCustomization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowCustomization; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _allowCustomization = value; }
        }
    }
}
