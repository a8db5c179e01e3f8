/*
 * A composite control that edits a numeric range with two spin editors, one for the lower bound
 * and one for the higher bound, which share Min, Max and Increment. Both spins feed the same
 * handlers. After an edit or on validation, the control checks whether the higher value has fallen
 * below the lower one and, through the cancellable AdjustingBounds event, lets handlers choose
 * which editor is corrected and to what. On validation it then writes the HigherBound and
 * LowerBound data bindings back inside NoBindingScope, where the bound setters are suppressed. It
 * also formats the range as an SQL fragment, persists both bounds as settings, and passes
 * read-only and error state to the inner editors.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Inner;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Design;
using Priteno.Common.View.WinForms.Design.Designers;
using Priteno.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Settings.View;
using Priteno.Common.View.WinForms.ViewResources;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using AdjustingDecimalBoundEventArgs = Optima.Common.View.WinForms.Controls.AdjustingDecimalBoundEventArgs;
using Bound = Optima.Common.View.WinForms.Controls.Bound;
using ControlSettingPersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode;
using IControlSettings = Optima.Common.View.WinForms.Settings.View.IControlSettings;
using IErrorControl = Optima.Common.View.WinForms.Controls.IErrorControl;
using IPersistDefaultSettings = Optima.Common.View.WinForms.Settings.View.IPersistDefaultSettings;
using IReadOnlySupport = Optima.Common.View.WinForms.Controls.IReadOnlySupport;
using OpInnerFlowLayoutPanel = Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel;
using OpInnerLabel = Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel;
using OpInnerSpin = Optima.Common.View.WinForms.Controls.Inner.OpInnerSpin;
using OpRangeEditDesigner = Optima.Common.View.WinForms.Design.Designers.OpRangeEditDesigner;
using OpUserControl = Optima.Common.View.WinForms.OpUserControl;
using RangeLabelAppereance = Optima.Common.View.WinForms.Controls.Infrastructure.RangeLabelAppereance;
namespace Priteno.Common.View.WinForms.Controls
{
    /// <summary>
    /// Reprezentuje kontrolę ze zdefiniowanym ograniczonym zakresem liczb
    /// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(OpRangeEditDesigner))]
    public class OpRangeEdit : OpUserControl, IReadOnlySupport, IErrorControl, IPersistDefaultSettings
    {
        /// <summary>
        /// Backing flag for ReadOnly; the setter copies it into both spins.
        /// </summary>
        private bool readOnly;

        /// <summary>
        /// Flags that control the label text; GetComplianceLabelAppereance applies WithoutColon and
        /// UpperCase.
        /// </summary>
        private RangeLabelAppereance rangeLabelAppereance = RangeLabelAppereance.Default;

        /// <summary>
        /// When set, a zero in the higher spin counts as unbounded, which stops bound correction.
        /// </summary>
        private bool treat0AsPositiveInfinity;

        /// <summary>
        /// When set, a zero in the lower spin counts as unbounded, which stops bound correction.
        /// </summary>
        private bool treat0AsNegativeInfinity;

        /// <summary>
        /// Cleared only inside NoBindingScope; while it is false, the LowerBound and HigherBound
        /// setters do nothing, so any bound assignment made during the binding write-back is
        /// dropped.
        /// </summary>
        private bool shouldUpdateBounds = true;

        /// <summary>
        /// Keys into the component's Events list; each key identifies the handlers of one custom
        /// event, so no delegate field is needed per event.
        /// </summary>
        private static readonly object EventBoundsChanged = new object();

        private static readonly object EventAdjustingBounds = new object();

        private static readonly object EventReadOnlyChanged = new object();

        /// <summary>
        /// A default value for the upper bound of the range
        /// </summary>
        public static readonly decimal DefaultMax = 1000000000;

        /// <summary>
        /// InitializeComponent must run first because it creates the spins configured below. The
        /// higher spin starts at DefaultMax and the lower spin at 0, with matching design defaults.
        /// ResetMax and ResetHigherBound then set Max and HigherBound to DefaultMax;
        /// shouldUpdateBounds is still true at this point, so the HigherBound assignment takes
        /// effect.
        /// </summary>
        public OpRangeEdit()
        {
            InitializeComponent();
            uxToSpin.SerializedValue = DefaultMax;
            uxToSpin.Properties.DefaultMaxValue2 = DefaultMax;
            uxToSpin.Properties.DefaultMinValue = 0;
            uxFromSpin.SerializedValue = 0;
            uxFromSpin.Properties.DefaultMaxValue2 = DefaultMax;
            uxFromSpin.Properties.DefaultMinValue = 0;
            ResetMax();
            ResetHigherBound();
        }

        /// <summary>
        /// Odstęp od kolejnych kontrolek
        /// </summary>
        protected override Padding DefaultMargin
        {
            // 2 pixels on the left and right, 1 pixel on the top and bottom.
            get { return new Padding(2, 1, 2, 1); }
        }

        /// <summary>
        /// Figured when the bounds have changed
        /// </summary>
        [Category("Range")]
        [Description("Zmiana zakresu")]
        public event EventHandler<EventArgs> BoundsChanged
        {
            add { Events.AddHandler(EventBoundsChanged, value); }
            remove { Events.RemoveHandler(EventBoundsChanged, value); }
        }

        /// <summary>
        /// Raises the bounds changed event.
        /// </summary>
        protected virtual void OnBoundsChanged()
        {
            // Handlers are looked up in the shared Events list; if none are attached, nothing
            // happens.
            var handler = (EventHandler<EventArgs>)Events[EventBoundsChanged];
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Zdarzenie zostaje wywołane, gdy ma zostać wykonane skorygowanie zakresu z powodu niepoprawności
        /// </summary>
        [Category("Range")]
        [Description("Zdarzenie korygowania zakresu dat gdy jest on niepoprawny")]
        public event EventHandler<AdjustingDecimalBoundEventArgs> AdjustingBounds
        {
            add { Events.AddHandler(EventAdjustingBounds, value); }
            remove { Events.RemoveHandler(EventAdjustingBounds, value); }
        }

        /// <summary>
        /// Raises the adjusting bounds event.
        /// </summary>
        /// <param name="args">The <see cref="Priteno.Common.View.WinForms.Controls.AdjustingDecimalBoundEventArgs"/> instance containing the event data.</param>
        protected virtual void OnAdjustingBounds(AdjustingDecimalBoundEventArgs args)
        {
            // Handlers may set Cancel or change the adjusting bound on args; AdjustBounds reads
            // both back after this returns.
            var handler = (EventHandler<AdjustingDecimalBoundEventArgs>)Events[EventAdjustingBounds];
            if (handler != null)
                handler(this, args);
        }

        /// <summary>
        /// SQL Condition for this control
        /// </summary>
        [Localizable(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public string SQLCondition
        {
            get
            {
                // Values are printed with the invariant culture in "G" format, so the decimal
                // separator is always a dot. For FromSpin 5 and ToSpin 10.5 the result is "
                // BETWEEN 5 AND 10.5"; when both are 7 it is " = 7". The text starts with a space
                // and contains no column name.
                if (FromSpin.Value != ToSpin.Value)
                    return string.Format(" BETWEEN {0} AND {1}", FromSpin.Value.ToString("G", CultureInfo.InvariantCulture), ToSpin.Value.ToString("G", CultureInfo.InvariantCulture));
                else
                    return string.Format(" = {0}", FromSpin.Value.ToString("G", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Wybiera sposób wyświetlenia labeli
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Description("Zarządza wyglądem labeli")]
        [DefaultValue(RangeLabelAppereance.Default)]
        [Editor(typeof(FlagEnumUiEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public RangeLabelAppereance LabelAppereance
        {
            get => rangeLabelAppereance;
            set
            {
                // The label text is rebuilt only when the value actually changes.
                if (rangeLabelAppereance != value)
                {
                    rangeLabelAppereance = value;
                    UpdateLabelAppereance();
                }
            }
        }

        private void UpdateLabelAppereance()
        {
            uxFromLabel.Text = GetComplianceLabelAppereance(OpRangeEditResources.From);
            uxToLabel.Text = GetComplianceLabelAppereance(OpRangeEditResources.To);
        }

        /// <summary>
        /// The resource string is used as a format with one placeholder for the colon. With
        /// WithoutColon set, the placeholder gets an empty string; otherwise it gets the Colon
        /// resource. Unless UpperCase is set, the whole text is lowercased using the current
        /// culture's rules.
        /// </summary>
        private string GetComplianceLabelAppereance(string label)
        {
            var textToDisplay = string.Format(label,
              EnumHelper.ContainsFlag(rangeLabelAppereance, RangeLabelAppereance.WithoutColon) ? string.Empty : OpRangeEditResources.Colon);
            if (!EnumHelper.ContainsFlag(rangeLabelAppereance, RangeLabelAppereance.UpperCase))
            {
                textToDisplay = textToDisplay.ToLower();
            }
            return textToDisplay;
        }

        /// <summary>
        /// Ocuring when the lower bound has changed
        /// </summary>
        [Category("Range")]
        [Description("Zmiana dolnego ograniczenia zakresu")]
        public event EventHandler LowerBoundChanged
        {
            // Handlers are attached directly to the inner lower spin's AfterEditValueChanged event
            // instead of being stored in Events.
            add { uxFromSpin.AfterEditValueChanged += value; }
            remove { uxFromSpin.AfterEditValueChanged -= value; }
        }

        /// <summary>
        /// Ocuring when the higher bound has changed
        /// </summary>
        [Category("Range")]
        [Description("Zmiana górnego ograniczenia zakresu")]
        public event EventHandler HigherBoundChanged
        {
            // Handlers are attached directly to the inner higher spin's AfterEditValueChanged
            // event.
            add { uxToSpin.AfterEditValueChanged += value; }
            remove { uxToSpin.AfterEditValueChanged -= value; }
        }

        /// <summary>
        /// Maksymalna wartość spinedita
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Range")]
        [Description("Maksymalna wartość")]
        public decimal Max
        {
            // The getter reads only the higher spin; the setter writes the same limit to both
            // spins.
            get { return uxToSpin.Properties.MaxValue; }
            set
            {
                if (Max != value)
                {
                    uxToSpin.Properties.MaxValue = value;
                    uxFromSpin.Properties.MaxValue = value;
                }
            }
        }

        /// <summary>
        /// Minimalna wartość spinedita
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Range")]
        [Description("Minimalna wartość")]
        public decimal Min
        {
            // The getter reads only the lower spin; the setter writes the same limit to both
            // spins.
            get => uxFromSpin.Properties.MinValue;
            set
            {
                if (Min != value)
                {
                    uxFromSpin.Properties.MinValue = value;
                    uxToSpin.Properties.MinValue = value;
                }
            }
        }

        /// <summary>
        /// Dolna wartość zakresu
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Range")]
        [Bindable(true)]
        [Description("Dolna wartość zakresu")]
        public decimal LowerBound
        {
            get => uxFromSpin.Value;
            set
            {
                // Ignored while NoBindingScope is running.
                if (shouldUpdateBounds)
                {
                    uxFromSpin.Value = value;
                }
            }
        }

        /// <summary>
        /// Windows Forms finds ShouldSerializeX and ResetX methods by name; a property is written
        /// to designer code only when it differs from the value its Reset method restores.
        /// </summary>
        private bool ShouldSerializeLowerBound() { return LowerBound != 0; }
        private void ResetLowerBound() { LowerBound = 0; }

        /// <summary>
        /// Górna wartość zakresu
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Range")]
        [Bindable(true)]
        [Description("Górna wartość zakresu")]
        public decimal HigherBound
        {
            get => uxToSpin.Value;
            set
            {
                // Ignored while NoBindingScope is running.
                if (shouldUpdateBounds)
                {
                    uxToSpin.Value = value;
                }
            }
        }

        /// <summary>
        /// O ile należy zwiększać wartości przy naciśnięciu przycisku. -1 jeśli w dla każdego edytora jest to różna wartość.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Range")]
        [Bindable(true)]
        [Description("O ile należy zwiększać wartości przy naciśnięciu przycisku. -1 jeśli w dla każdego edytora jest to różna wartość.")]
        public decimal Increment
        {
            get
            {
                // Example: if both spins step by 0.5, the result is 0.5; if they step by 1 and 2,
                // it is -1. Setting the property writes one step to both spins.
                return uxToSpin.Properties.Increment == uxFromSpin.Properties.Increment
                  ? uxFromSpin.Properties.Increment
                  : -1;
            }
            set
            {
                uxToSpin.Properties.Increment = value;
                uxFromSpin.Properties.Increment = value;
            }
        }

        /// <summary>
        /// The defaults restored here are DefaultMax for HigherBound and Max, 0 for Min and 1 for
        /// Increment; the constructor calls ResetMax and ResetHigherBound.
        /// </summary>
        private bool ShouldSerializeHigherBound() { return HigherBound != DefaultMax; }
        private void ResetHigherBound() { HigherBound = DefaultMax; }

        private bool ShouldSerializeMax() { return Max != DefaultMax; }
        private void ResetMax() { Max = DefaultMax; }

        private bool ShouldSerializeMin() { return Min != 0; }
        private void ResetMin() { Min = 0; }

        private bool ShouldSerializeIncrement() { return Increment != 1; }
        private void ResetIncrement() { Increment = 1; }

        /// <summary>
        /// A value indiciating whether zero in the upper edit corresponds to the positive infinity
        /// </summary>
        [DefaultValue(false)]
        [Category("Range")]
        [Description("Czy 0 w górnej granicy przy walidacji traktować jako +nieskończoność.")]
        public bool Treat0AsPositiveInfinity
        {
            get => treat0AsPositiveInfinity;
            set
            {
                // Changing the flag reruns the bound check with Bound.Lower as the changed side,
                // so an inverted range is corrected at once unless a bound still counts as
                // infinite.
                if (Treat0AsPositiveInfinity != value)
                {
                    treat0AsPositiveInfinity = value;
                    AdjustBounds(Bound.Lower);
                }
            }
        }

        /// <summary>
        /// A value indiciating whether zero in the lower edit corresponds to the negative infinity.
        /// </summary>
        [DefaultValue(false)]
        [Category("Range")]
        [Description("Czy 0 w dolnej granicy przy walidacji traktować jako -nieskończoność.")]
        public bool Treat0AsNegativeInfinity
        {
            get => treat0AsNegativeInfinity;
            set
            {
                // Changing the flag reruns the bound check with Bound.Higher as the changed side.
                if (Treat0AsNegativeInfinity != value)
                {
                    treat0AsNegativeInfinity = value;
                    AdjustBounds(Bound.Higher);
                }
            }
        }

        /// <summary>
        /// Spin editor of lower bound - can be used when we need get some more specified parameters
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerSpin FromSpin => uxFromSpin;

        /// <summary>
        /// Spin editor of upper bound - can be used when we need get some more specified parameters
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerSpin ToSpin => uxToSpin;

        /// <summary>
        /// Example: with Treat0AsNegativeInfinity set and the lower spin at 0, the range has no
        /// lower limit and ShouldAdjustBound is false.
        /// </summary>
        private bool IsLowerBoundInfinite => uxFromSpin.Value == 0 && Treat0AsNegativeInfinity;

        private bool IsHigherBoundInfinite => uxToSpin.Value == 0 && Treat0AsPositiveInfinity;

        /// <summary>
        /// The sender is cast to RepositoryItem and its OwnerEdit is checked. Bounds are corrected
        /// only when that editor has no pending modification, but BoundsChanged is raised after
        /// every value change either way.
        /// </summary>
        private void uxSpin_AfterEditValueChanged(object sender, EventArgs e)
        {
            var edit = ((RepositoryItem)sender).OwnerEdit;
            if (!edit.IsModified)
            {
                AdjustBounds(GetBound(sender));
            }
            OnBoundsChanged();
        }

        /// <summary>
        /// The order matters. The bounds are corrected first, then both data bindings are written
        /// back with the bound setters suppressed, and only then is this control's own Validating
        /// raised with the same args. Handlers therefore see the corrected values and can still
        /// cancel.
        /// </summary>
        private void uxSpin_Validating(object sender, CancelEventArgs e)
        {
            AdjustBounds(GetBound(sender));
            NoBindingScope(new Action(UpdateBindingDataSources));
            OnValidating(e);
        }

        [Localizable(false)]
        private void UpdateBindings(params string[] bindings)
        {
            // Names with no binding on this control are skipped; each binding that is found pushes
            // the control's current value into its data source.
            foreach (var binding in bindings)
            {
                var dataBinding = DataBindings[binding];
                if (dataBinding != null)
                {
                    dataBinding.WriteValue();
                }
            }
        }

        /// <summary>
        /// The flag is restored and RefreshDataBindings is called in finally, so the bound setters
        /// work again even if the method throws.
        /// </summary>
        private void NoBindingScope(Action method)
        {
            shouldUpdateBounds = false;
            try
            {
                method();
            }
            finally
            {
                shouldUpdateBounds = true;
                this.RefreshDataBindings();
            }
        }

        private Bound GetBound(object sender)
        {
            // Any sender other than the lower spin is treated as the higher bound.
            return sender == uxFromSpin ? Optima.Common.View.WinForms.Controls.Bound.Lower : Optima.Common.View.WinForms.Controls.Bound.Higher;
        }

        private void AdjustBounds(Bound changedBoundIndex)
        {
            // Nothing happens unless the range is inverted and neither bound counts as infinite.
            if (ShouldAdjustBound)
            {
                var isLowerBound = changedBoundIndex == Bound.Lower;
                // Both value arguments get the bound opposite the changed one. Example: with lower
                // 10, higher 5 and the lower bound edited, the changed side is Lower and both
                // values are 5.
                var args =
                  new AdjustingDecimalBoundEventArgs(
                    changedBoundIndex,
                    isLowerBound ? HigherBound : LowerBound,
                    isLowerBound ? HigherBound : LowerBound,
                    null);
                this.OnAdjustingBounds(args);
                // A handler may cancel or retarget the correction; the editor named by the final
                // AdjustingBound takes the matching typed value from the args.
                if (!args.Cancel)
                {
                    isLowerBound = args.AdjustingBound == Bound.Lower;
                    if (isLowerBound)
                    {
                        uxFromSpin.EditValue = args.LowerBoundTyped;
                    }
                    else
                    {
                        uxToSpin.EditValue = args.HigherBoundTyped;
                    }
                }
            }
        }

        protected bool ShouldAdjustBound
        {
            // Example: lower 10 and higher 5 gives true; with Treat0AsPositiveInfinity set and
            // higher 0, it gives false even though 0 < 10.
            get { return !IsLowerBoundInfinite && !IsHigherBoundInfinite && uxToSpin.Value < uxFromSpin.Value; }
        }

        /// <summary>
        /// Occurs when the value of the ReadOnly property has changed
        /// </summary>
        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(EventReadOnlyChanged, value); }
            remove { Events.RemoveHandler(EventReadOnlyChanged, value); }
        }

        /// <summary>
        /// Raises the ReadOnlyChanged event of the control.
        /// </summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            if (Events[EventReadOnlyChanged] is EventHandler handler)
                handler(this, e);
        }

        /// <summary>
        /// A value indicating whether the control is read only
        /// </summary>
        [Description("Tryb tylko do odczytu.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get => readOnly;
            set
            {
                if (readOnly != value)
                {
                    // Both inner spins follow the flag, and the control leaves the tab order while
                    // read-only; the event fires only on a real change.
                    readOnly = value;
                    uxFromSpin.ReadOnly = value;
                    uxToSpin.ReadOnly = value;
                    TabStop = !readOnly;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        #region IErrorControl interface

        /// <summary>
        /// Error text, the error icon and invalid-value events are all routed to the lower spin
        /// only, so errors appear on that editor.
        /// </summary>
        string IErrorControl.ErrorText
        {
            get => uxFromSpin.ErrorText;
            set => uxFromSpin.ErrorText = value;
        }

        Image IErrorControl.ErrorIcon
        {
            get => uxFromSpin.ErrorIcon;
            set => uxFromSpin.ErrorIcon = value;
        }

        event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            add => uxFromSpin.InvalidValue += value;
            remove => uxFromSpin.InvalidValue -= value;
        }

        #endregion

        #region IPersistDefaultSettings Members

        /// <summary>
        /// Sposób zapamiętywania ustawień kontrolki
        /// </summary>
        [Category("Settings")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public ControlSettingPersistenceMode PersistenceMode { get; set; } = ControlSettingPersistenceMode.Never;


        /// <summary>
        /// Zapisuje domyślne ustawienia kontrolki
        /// </summary>
        /// <param name="settings"></param>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            // Both bounds are stored as invariant-culture strings under the keys LowerBound and
            // HigherBound, so saved values parse the same under any culture.
            settings["LowerBound"] = LowerBound.ToString(CultureInfo.InvariantCulture);
            settings["HigherBound"] = HigherBound.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Wczytuje domyślne ustawienia kontrolki
        /// </summary>
        /// <param name="settings"></param>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            // Each key is read with the current bound passed to GetDecimal. The setters still
            // honour shouldUpdateBounds, and the lower bound is assigned before the higher one.
            LowerBound = settings.GetDecimal("LowerBound", LowerBound);
            HigherBound = settings.GetDecimal("HigherBound", HigherBound);
        }

        #endregion

        /// <summary>
        /// True if the control is lazy scaling
        /// </summary>
        protected override bool LazyScale
        {
            get { return true; }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup. Both spins are wired to the same AfterEditValueChanged and
        /// Validating handlers, which tell them apart through GetBound, and both validate when
        /// Enter is pressed. The flow panel holds the lower label, lower spin, higher label and
        /// higher spin in that order; layout and text come from resources.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpRangeEdit));
            uxFromSpin = new OpInnerSpin();
            uxToSpin = new OpInnerSpin();
            uxMainPanel = new OpInnerFlowLayoutPanel();
            uxFromLabel = new OpInnerLabel();
            uxToLabel = new OpInnerLabel();
            ((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(uxFromSpin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(uxToSpin.Properties)).BeginInit();
            uxMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxFromSpin, resources.GetString("uxFromSpin.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxToSpin, resources.GetString("uxToSpin.StatusMessage"));
            // 
            // uxFromSpin
            // 
            resources.ApplyResources(this.uxFromSpin, "uxFromSpin");
            this.uxFromSpin.Name = "uxFromSpin";
            this.uxFromSpin.Properties.ValidateOnEnterKey = true;
            this.uxFromSpin.AfterEditValueChanged += new System.EventHandler(this.uxSpin_AfterEditValueChanged);
            this.uxFromSpin.Validating += new System.ComponentModel.CancelEventHandler(this.uxSpin_Validating);
            // 
            // uxToSpin
            // 
            resources.ApplyResources(this.uxToSpin, "uxToSpin");
            this.uxToSpin.Name = "uxToSpin";
            this.uxToSpin.Properties.ValidateOnEnterKey = true;
            this.uxToSpin.AfterEditValueChanged += new System.EventHandler(this.uxSpin_AfterEditValueChanged);
            this.uxToSpin.Validating += new System.ComponentModel.CancelEventHandler(this.uxSpin_Validating);
            // 
            // uxMainPanel
            // 
            this.uxMainPanel.Controls.Add(this.uxFromLabel);
            this.uxMainPanel.Controls.Add(this.uxFromSpin);
            this.uxMainPanel.Controls.Add(this.uxToLabel);
            this.uxMainPanel.Controls.Add(this.uxToSpin);
            resources.ApplyResources(this.uxMainPanel, "uxMainPanel");
            this.uxMainPanel.Name = "uxMainPanel";
            // 
            // uxFromLabel
            // 
            resources.ApplyResources(this.uxFromLabel, "uxFromLabel");
            this.uxFromLabel.Name = "uxFromLabel";
            // 
            // uxToLabel
            // 
            resources.ApplyResources(this.uxToLabel, "uxToLabel");
            this.uxToLabel.Name = "uxToLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxMainPanel);
            this.Name = "OpRangeEdit";
            ((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(uxFromSpin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(uxToSpin.Properties)).EndInit();
            uxMainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private void UpdateBindingDataSources()
        {
            // Writes the HigherBound binding before the LowerBound binding; in this control it is
            // called only inside NoBindingScope from uxSpin_Validating.
            UpdateBindings("HigherBound", "LowerBound");
        }

        private IContainer components = null;
        private OpInnerSpin uxFromSpin;
        private OpInnerSpin uxToSpin;
        private OpInnerFlowLayoutPanel uxMainPanel;
        /// <summary>
        /// The labels are internal, so other code in the assembly can reach them;
        /// UpdateLabelAppereance sets their text.
        /// </summary>
        internal OpInnerLabel uxFromLabel;
        internal OpInnerLabel uxToLabel;
    }
}
