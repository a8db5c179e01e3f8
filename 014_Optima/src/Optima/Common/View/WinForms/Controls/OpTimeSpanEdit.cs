/*
 * A time editor that stores its value as a TimeSpan. The EditValue setter converts input through
 * the repository item's GetTimeSpanValue, and the getter reshapes the stored value through
 * ConvertEditValue. DateTimeValue, IntValue and TimeSpanValue are views over that single
 * EditValue, each converted by the Properties item. Spinning, mask creation, persistence of
 * default settings and the empty value are all handed to Properties. The static constructor
 * registers the repository item and the type's defaults before any instance exists.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data.Mask;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using EmptyValues;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.View;
using System.ComponentModel;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpTimeSpanEdit : OpTimeEdit, IPersistDefaultSettings, IEmptyValueProvider
    {
        #region Static Section

        /// <summary>
        /// Runs once per type. It registers the repository item, and records DefaultMinValue and
        /// DynamicVariableValueType.Date as this type's registered defaults.
        /// </summary>
        static OpTimeSpanEdit()
        {
            OpTimeSpanEditRepositoryItem.Register();
            DefaultRegistrationInfo<Control, object>.Register(typeof(OpTimeSpanEdit), DateTimeExtensions.DefaultMinValue);
            DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(typeof(OpTimeSpanEdit), DynamicVariableValueType.Date);
        }

        #endregion

        public OpTimeSpanEdit()
        {
            // Starts at a zero duration and opts out of settings persistence.
            EditValue = TimeSpan.Zero;
            PersistenceMode = ControlSettingPersistenceMode.Never; 
        }

        public override string EditorTypeName { get { return "OpTimeSpanEdit"; } }

        /// <summary>
        /// typ ustalania zakresu czasu (jako czas, czy różnica czasu minimalnego)
        /// </summary>
        [Description("Zmiana typu ustalania zakresu czasu")]
        [Category("Behavior")]
        public event EventHandler ModeChanged
        {
            // Subscriptions are forwarded to the repository item, so Properties raises this event.
            add { Properties.ModeChanged += value; }
            remove { Properties.ModeChanged -= value; }
        }

        /// <summary>
        /// typ ustalania zakresu czasu (jako czas, czy różnica czasu minimalnego)
        /// </summary>
        [Description("Typ ustalania zakresu czasu")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(TimeSpanEditMode.DateTime)]
        [Category("Behavior")]
        public TimeSpanEditMode Mode { get { return Properties.Mode; } set { Properties.Mode = value; } }

        /// <summary>
        /// Data, której różnica od daty minimalnej jest zakresem czasu
        /// </summary>
        [Description("Data, której różnica od daty minimalnej jest zakresem czasu")]
        [Category("Data")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTimeValue
        {
            // The getter converts through GetDateTimeValue. The setter passes the date to
            // EditValue, which stores it as a TimeSpan.
            get { return Properties.GetDateTimeValue(EditValue); }
            set { EditValue = value; }
        }

        /// <summary>
        /// Dwie ostatnie cyfry - ilość minut, reszta - ilość godzin
        /// </summary>
        [Category("Data")]
        [DefaultValue(0)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Dwie ostatnie cyfry - ilość minut, reszta - ilość godzin")]
        public int IntValue
        {
            // Writing an int goes through the same EditValue conversion. Reading goes through
            // GetIntValue.
            get { return Properties.GetIntValue(EditValue); }
            set { EditValue = value; }
        }

        /// <summary>
        /// Okres czasu
        /// </summary>
        [Category("Data")]
        [Description("Okres czasu")]    
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TimeSpan TimeSpanValue
        {
            get { return Properties.GetTimeSpanValue(EditValue); }
            set { EditValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object EditValue
        {
            // Values written by this setter reach the base as TimeSpan. Reads pass through
            // ConvertEditValue, so a read value need not equal the written one.
            get { return Properties.ConvertEditValue(base.EditValue); }
            set { base.EditValue = Properties.GetTimeSpanValue(value); }
        }

        [Category("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpTimeSpanEditRepositoryItem Properties
        {
            get
            {
                // Because of the `as` cast, this is null when the base repository item is of
                // another type.
                return base.Properties as OpTimeSpanEditRepositoryItem;
            }
        }

        #region Dependent Properties

        /// <summary>
        /// Instancja maski
        /// </summary>
        protected override MaskManager CreateMaskManager(MaskProperties mask)
        {
            // Builds mask settings tied to the repository item and copies the incoming mask into
            // them. It then replaces the edit mask with the one GetFormatMaskAccessFunction gives
            // for that mask and culture.
            var maskManager = new OpTimeSpanEditMaskProperties(Properties);
            maskManager.Assign(mask);
            maskManager.EditMask = Properties.GetFormatMaskAccessFunction(mask.EditMask, mask.Culture);
            // EditMask is set after Assign, so the copied settings cannot overwrite the
            // replacement mask.
            return maskManager.CreatePatchedMaskManager();
        }

        /// <summary>
        /// Metoda normalizacji wyłączana w .Properties.CheckMinMax
        /// </summary>
        /// <param name="e">informacje o spin</param>       
        protected override void CheckValueOnSpin(SpinEventArgs e)
        {
            // The check runs only when CheckMinMax is true. The typed text is converted to a
            // TimeSpan, and if IsCorrectValue rejects it, the value is reset to MinValue.
            if (Properties.CheckMinMax == true)
            {
                var valueFromEditor = Properties.GetTimeSpanValue(MaskBox.MaskBoxText);           //  pozyskujemy wartość wpisaną przez użytkownika
                if (Properties.IsCorrectValue(valueFromEditor) == false)    //  wewnątrz metody ustawiamy minimalną wartość dla wzorca
                    EditValue = Properties.MinValue;
            }
        }

        protected override bool DoSpin(bool isUp) // zwiększanie o jedną jednostkę w zależności od zmiany czasu
        {
            // The base spin is tried first. Only when it returns false does the value move by one
            // minute; for example, 01:30 spun up becomes 01:31. The method returns true in both
            // cases.
            if (base.DoSpin(isUp) == false)       
            {
                var val = Properties.GetTimeSpanValue(EditValue);
                EditValue = val.Add(new TimeSpan(0, isUp ? 1 : -1, 0));

            }

            return true;
        }

        /// <summary>
        /// Designer reset targets. They restore the values that the ShouldSerialize methods treat
        /// as default.
        /// </summary>
        private void ResetDateTimeValue()
        {
            DateTimeValue = DateTimeExtensions.DefaultMinValue;
        }

        private void ResetTimeSpanValue()
        {
            TimeSpanValue = TimeSpan.Zero;
        }

        /// <summary>
        /// Zapobiega zapisywaniu wartości właściwości w głównym oknie formularza 
        /// </summary>
        private bool ShouldSerializeDateTimeValue()
        {
            // The designer writes DateTimeValue only when it differs from DefaultMinValue.
            return DateTimeValue != DateTimeExtensions.DefaultMinValue;
        }

        /// <summary>
        /// Zapobiega zapisywaniu wartości właściwości w głównym oknie formularza 
        /// </summary>
        private bool ShouldSerializeTimeSpanValue()
        {
            // The designer writes TimeSpanValue only when it is not zero.
            return TimeSpanValue != TimeSpan.Zero;
        }
        #endregion

        #region IPersistDefaultSettings

        /// <summary>
        /// The default of Never matches the constructor's assignment, so the designer does not
        /// write that value.
        /// </summary>
        [Category("Settings")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public override ControlSettingPersistenceMode PersistenceMode { get; set; }

        public override void SaveDefaultSettings(IControlSettings settings)
        {
            // The duration is saved as its tick count in decimal text; for example, one minute
            // becomes 600000000.
            settings.Default = Properties.GetTimeSpanValue(EditValue).Ticks.ToString();
        }

        public override void LoadDefaultSettings(IControlSettings settings)
        {
            // Reads a TimeSpan under an empty key and passes the current value as the fallback
            // argument.
            EditValue = settings.GetTimeSpan(String.Empty, Properties.GetTimeSpanValue(EditValue));
        }

        #endregion

        /// <summary>
        /// Reached only through the interface. The repository item's GetModeNullValue supplies the
        /// value.
        /// </summary>
        object IEmptyValueProvider.EmptyValue
        {
            get { return Properties.GetModeNullValue(); }
        }
    }    
}
