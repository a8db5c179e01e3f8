/*
 * Holds the per-column options for a DevExpress grid column. It extends the base column options
 * with these settings: custom-summary sourcing, custom cell images, disable and force-enable
 * switches for each summary type, group summaries, placement when sorting ascending, and export as
 * text. Most boolean setters return early when the value is unchanged; otherwise they store it and
 * call OnChanged, which reaches subscribers of the Changed event. MoveToLastRowWhenAscSorting,
 * MaxCustomImageWidth and ExportAsText only store their value and raise nothing.
 * DisableAllSummaries has no field: it is computed from the six per-type disable flags. Assign
 * copies every setting from another instance inside a BeginUpdate/EndUpdate bracket.
 */
using System.ComponentModel;
using System.Diagnostics;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Columns;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Column
{
    public class OpOptionsColumn : OptionsColumn
    {
        #region fields

        /// <summary>
        /// Each backing field starts false in the constructor. The constructor values match the
        /// DefaultValue attributes, so the designer writes out only values that differ from them.
        /// </summary>
        private bool useDataProviderCustomSummary;
        private bool allowCustomImage;
        private bool disableGroupSummaries;
        private bool disableAverageSummary;
        /// <summary>
        /// There is one disable flag per summary type: average, count, max, min, none and sum.
        /// DisableAllSummaries reads and writes all six together.
        /// </summary>
        private bool disableCountSummary;
        private bool disableMaxSummary;
        private bool disableMinSummary;
        private bool disableNoneSummary;
        private bool disableSumSummary;
        /// <summary>
        /// Each force-enable flag is stored independently of the matching disable flag. Setting one
        /// never clears the other, so both can be true at once.
        /// </summary>
        private bool forceEnableAverageSummary;
        private bool forceEnableCountSummary;
        private bool forceEnableMaxSummary;
        private bool forceEnableMinSummary;
        private bool forceEnableNoneSummary;
        private bool forceEnableSumSummary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DefaultBoolean moveToLastRowWhenAscSorting;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int maxCustomImageWidth;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool exportAsText;

        #endregion

        /// <summary>
        /// Every field is set explicitly so the instance starts at the values its DefaultValue
        /// attributes declare. AllowEdit is turned off here, to match the DefaultValue(false) on
        /// its redeclaration below.
        /// </summary>
        public OpOptionsColumn()
        {
            useDataProviderCustomSummary = false;
            allowCustomImage = false;
            disableGroupSummaries = false;
            disableAverageSummary = false;
            disableCountSummary = false;
            disableMaxSummary = false;
            disableMinSummary = false;
            disableNoneSummary = false;
            disableSumSummary = false;
            forceEnableAverageSummary = false;
            forceEnableCountSummary = false;
            forceEnableMaxSummary = false;
            forceEnableMinSummary = false;
            forceEnableNoneSummary = false;
            forceEnableSumSummary = false;
            maxCustomImageWidth = 16;
            exportAsText = false;
            AllowEdit = false;
            MoveToLastRowWhenAscSorting = DefaultBoolean.Default;
        }

        /// <summary>
        /// Forwards subscriptions to the base ChangedCore event. Handlers attached here receive the
        /// OnChanged calls made by the notifying setters.
        /// </summary>
        public event BaseOptionChangedEventHandler Changed
        {
            add => ChangedCore += value;
            remove => ChangedCore -= value;
        }

        /// <summary>
        /// AllowEdit is redeclared with new only to attach these attributes; the value is still
        /// kept by the base class. The DefaultValue(false) matches the constructor, so a column
        /// with editing off is not serialized as a change.
        /// </summary>
        [XtraSerializableProperty]
        [DefaultValue(false)]
        [Description("Gets or sets whether end-users are allowed to invoke editors for the column's cells.")]
        public new bool AllowEdit
        {
            get => base.AllowEdit;
            set => base.AllowEdit = value;
        }

        [DefaultValue(false)]
        [Description("Określa, czy w przypadku podsumowań typu Custom, mają być używane podsumowania obliczane przez DataProvider")]
        public bool UseDataProviderCustomSummary
        {
            get => useDataProviderCustomSummary;
            set
            {
                // The early return keeps OnChanged from firing when nothing changes. Once past
                // this check, the old bool must be the opposite of the new one, so !value is
                // passed as the old value. For example, going false to true calls OnChanged with
                // old false and new true.
                if (UseDataProviderCustomSummary == value)
                    return;
                useDataProviderCustomSummary = value;
                OnChanged("UseDataProviderCustomSummary", !value, value);
            }
        }

        [DefaultValue(false)]
        [Description("Określa, czy w kolumnie może być pokazywana ikonka ze zdarzenia CustomCellImage.")]
        public bool AllowCustomImage
        {
            get => allowCustomImage;
            set
            {
                if (AllowCustomImage == value)
                    return;
                allowCustomImage = value;
                OnChanged("AllowCustomImage", !value, value);
            }
        }

        /// <summary>
        /// This setter has no equality check and no OnChanged call, so changing it raises no
        /// Changed event.
        /// </summary>
        [DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean MoveToLastRowWhenAscSorting
        {
            get => moveToLastRowWhenAscSorting;
            set => moveToLastRowWhenAscSorting = value;
        }

        [DefaultValue(16)]
        [Description("Maksymalna szerokość ikonki ze zdarzenia CustomCellImage. Kolumna uwzględni tą wartość przy autodopasowaniu swojego rozmiaru.")]
        public int MaxCustomImageWidth
        {
            get => maxCustomImageWidth;
            set => maxCustomImageWidth = value;
        }

        [DefaultValue(false)]
        [Category("Summaries")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy zablokować podsumowania dla grup?")]
        public bool DisableGroupSummaries
        {
            get => disableGroupSummaries;
            set
            {
                if (DisableGroupSummaries == value)
                    return;
                disableGroupSummaries = value;
                OnChanged("DisableGroupSummaries", !value, value);
            }
        }

        /// <summary>
        /// This is true only when all six per-type flags are true; any mix reads as false.
        /// DisableGroupSummaries is not part of it. It is hidden from designer serialization
        /// because the six flags it is built from are serialized on their own.
        /// </summary>
        [Description("Czy zablokować wszystkie podsumowania?")]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Summaries")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public bool DisableAllSummaries
        {
            get => DisableAverageSummary && DisableCountSummary && DisableMaxSummary && DisableMinSummary &&
                   DisableNoneSummary && DisableSumSummary;
            // Each assignment goes through a notifying setter. Setting the value therefore raises
            // one OnChanged for each flag that actually changes: from zero up to six.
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
        /// The disable and force-enable properties below all follow the same compare, store and
        /// notify pattern as UseDataProviderCustomSummary.
        /// </summary>
        [Category("Summaries")]
        [DefaultValue(false)]
        [Description("Czy zablokować podsumowanie \"Średnia\"?")]
        [RefreshProperties(RefreshProperties.All)]
        public bool DisableAverageSummary
        {
            get => disableAverageSummary;
            set
            {
                if (DisableAverageSummary == value)
                    return;
                disableAverageSummary = value;
                OnChanged("DisableAverageSummary", !value, value);
            }
        }

        [Description("Czy zablokować podsumowanie \"Licznik\"?")]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Summaries")]
        [DefaultValue(false)]
        public bool DisableCountSummary
        {
            get => disableCountSummary;
            set
            {
                if (DisableCountSummary == value)
                    return;
                disableCountSummary = value;
                OnChanged("DisableCountSummary", !value, value);
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy zablokować podsumowanie \"Max\"?")]
        [DefaultValue(false)]
        [Category("Summaries")]
        public bool DisableMaxSummary
        {
            get => disableMaxSummary;
            set
            {
                if (DisableMaxSummary == value)
                    return;
                disableMaxSummary = value;
                OnChanged("DisableMaxSummary", !value, value);
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Category("Summaries")]
        [Description("Czy zablokować podsumowanie \"Min\"?")]
        [DefaultValue(false)]
        public bool DisableMinSummary
        {
            get => disableMinSummary;
            set
            {
                if (DisableMinSummary == value)
                    return;
                disableMinSummary = value;
                OnChanged("DisableMinSummary", !value, value);
            }
        }

        [Category("Summaries")]
        [DefaultValue(false)]
        [Description("Czy zablokować podsumowanie \"brak\"?")]
        [RefreshProperties(RefreshProperties.All)]
        public bool DisableNoneSummary
        {
            get => disableNoneSummary;
            set
            {
                if (DisableNoneSummary == value)
                    return;
                disableNoneSummary = value;
                OnChanged("DisableNoneSummary", !value, value);
            }
        }

        [Category("Summaries")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        [Description("Czy zablokować podsumowanie \"Suma\"?")]
        public bool DisableSumSummary
        {
            get => disableSumSummary;
            set
            {
                if (DisableSumSummary == value)
                    return;
                disableSumSummary = value;
                OnChanged("DisableSumSummary", !value, value);
            }
        }

        /// <summary>
        /// This is a plain setter like MaxCustomImageWidth, so toggling it raises no Changed event.
        /// </summary>
        [DefaultValue(false)]
        [Description("Określa, czy przy eksporcie kolumny (np. do xls) zamiast wartości powinien być brany DisplayText.")]
        public bool ExportAsText
        {
            get => exportAsText;
            set => exportAsText = value;
        }

        [Category("Summaries")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Czy wymuszać aktywność podsumowania \"Średnia\"?")]
        [DefaultValue(false)]
        public bool ForceEnableAverageSummary
        {
            get => forceEnableAverageSummary;
            set
            {
                if (ForceEnableAverageSummary == value)
                    return;
                forceEnableAverageSummary = value;
                OnChanged("ForceEnableAverageSummary", !value, value);
            }
        }

        [Description("Czy wymuszać aktywność podsumowania \"Licznik\"?")]
        [Category("Summaries")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        public bool ForceEnableCountSummary
        {
            get => forceEnableCountSummary;
            set
            {
                if (ForceEnableCountSummary == value)
                    return;
                forceEnableCountSummary = value;
                OnChanged("ForceEnableCountSummary", !value, value);
            }
        }

        [Description("Czy wymuszać aktywność podsumowania \"Max\"?")]
        [Category("Summaries")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        public bool ForceEnableMaxSummary
        {
            get => forceEnableMaxSummary;
            set
            {
                if (ForceEnableMaxSummary == value)
                    return;
                forceEnableMaxSummary = value;
                OnChanged("ForceEnableMaxSummary", !value, value);
            }
        }

        [DefaultValue(false)]
        [Description("Czy wymuszać aktywność podsumowania \"Min\"?")]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Summaries")]
        public bool ForceEnableMinSummary
        {
            get => forceEnableMinSummary;
            set
            {
                if (ForceEnableMinSummary == value)
                    return;
                forceEnableMinSummary = value;
                OnChanged("ForceEnableMinSummary", !value, value);
            }
        }

        [DefaultValue(false)]
        [Description("Czy wymuszać aktywność podsumowania \"brak\"?")]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Summaries")]
        public bool ForceEnableNoneSummary
        {
            get => forceEnableNoneSummary;
            set
            {
                if (ForceEnableNoneSummary == value)
                    return;
                forceEnableNoneSummary = value;
                OnChanged("ForceEnableNoneSummary", !value, value);
            }
        }

        [DefaultValue(false)]
        [Description("Czy wymuszać aktywność podsumowania \"Suma\"?")]
        [Category("Summaries")]
        [RefreshProperties(RefreshProperties.All)]
        public bool ForceEnableSumSummary
        {
            get => forceEnableSumSummary;
            set
            {
                if (ForceEnableSumSummary == value)
                    return;
                forceEnableSumSummary = value;
                OnChanged("ForceEnableSumSummary", !value, value);
            }
        }

        #region override methods

        /// <summary>
        /// base.Assign runs first to copy the inherited column options. The source is then cast
        /// with as, so a source that is not an OpOptionsColumn copies only the base settings and
        /// leaves this class's flags unchanged. The try/finally makes sure EndUpdate runs even if
        /// copying throws, so the update bracket is always closed.
        /// </summary>
        public override void Assign(BaseOptions options)
        {
            BeginUpdate();
            try
            {
                base.Assign(options);
                var source = options as OpOptionsColumn;
                if (source != null)
                {
                    // The notifying flags are written straight to their fields, so the copy raises
                    // no per-property OnChanged calls. The three values assigned through
                    // properties have non-notifying setters, so they raise none either.
                    useDataProviderCustomSummary = source.UseDataProviderCustomSummary;
                    allowCustomImage = source.AllowCustomImage;
                    disableGroupSummaries = source.DisableGroupSummaries;
                    MaxCustomImageWidth  = source.MaxCustomImageWidth;
                    disableAverageSummary = source.DisableAverageSummary;
                    disableCountSummary = source.DisableCountSummary;
                    disableMaxSummary = source.DisableMaxSummary;
                    disableMinSummary = source.DisableMinSummary;
                    disableNoneSummary = source.DisableNoneSummary;
                    disableSumSummary = source.DisableSumSummary;
                    ExportAsText = source.ExportAsText;
                    forceEnableAverageSummary = source.ForceEnableAverageSummary;
                    forceEnableCountSummary = source.ForceEnableCountSummary;
                    forceEnableMaxSummary = source.ForceEnableMaxSummary;
                    forceEnableMinSummary = source.ForceEnableMinSummary;
                    forceEnableNoneSummary = source.ForceEnableNoneSummary;
                    forceEnableSumSummary = source.ForceEnableSumSummary;
                    MoveToLastRowWhenAscSorting = source.MoveToLastRowWhenAscSorting;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        #endregion
    }
}
