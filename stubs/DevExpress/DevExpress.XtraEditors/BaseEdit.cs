// Stands in for DevExpress.XtraEditors.BaseEdit: an editor with an EditValue, its settings (Properties: a RepositoryItem) and
// the events that follow a value change.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    [DefaultEvent("EditValueChanged"), DefaultProperty("EditValue")]
    public partial class BaseEdit : BaseControl
    {
        private readonly RepositoryItem properties;
        /// <summary>The value and the one before it (subclasses may set them silently).</summary>
        protected object fEditValue, fOldEditValue;
        /// <summary>Set while the editor is being disposed.</summary>
        protected bool fDisposing;
        private bool isModified, lockEditValueChanged;
        private string errorText = string.Empty;
        private Image errorIcon;
        private ErrorProvider errorProvider;
        private bool enterMoveNextControl;

        public BaseEdit()
        {
            properties = CreateRepositoryItem() ?? new RepositoryItem();
            properties.SetOwnerEdit(this);
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
        }

        /// <summary>The name the editor's settings are registered under; Properties is created from it.</summary>
        [Browsable(false)] public virtual string EditorTypeName => "BaseEdit";
        protected virtual RepositoryItem CreateRepositoryItem() => EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties => properties;

        [Browsable(false)] public InplaceType InplaceType { get; set; } = InplaceType.Standalone;
        [Browsable(false)] public virtual bool IsEditorActive => ContainsFocus;
        [Browsable(false)] public object OldEditValue => fOldEditValue;
        /// <summary>The editor's view info with its current value and bounds (the text box's bounds as the mask box's).</summary>
        [Browsable(false)] public new BaseEditViewInfo ViewInfo
        {
            get
            {
                if (Properties.OwnerEdit != this) return null;
                var info = CreateViewInfo();
                info.Bounds = info.ClientRect = ClientRectangle;
                info.MaskBoxRect = this is TextEdit t && t.MaskBox != null ? t.MaskBox.Bounds : ClientRectangle;
                info.EditValue = EditValue; info.Focused = Focused;
                return info;
            }
        }
        protected virtual BaseEditViewInfo CreateViewInfo() => EditorRegistrationInfo.Default.Editors[EditorTypeName]?.CreateViewInfo(Properties) ?? new BaseEditViewInfo(Properties);

        [DefaultValue(false)]
        public bool EnterMoveNextControl { get => enterMoveNextControl; set => enterMoveNextControl = value; }
        [DefaultValue(false)]
        public bool ReadOnly { get => Properties.ReadOnly; set => Properties.ReadOnly = value; }
        public virtual bool CausesValidationOnEnter { get; set; }

        #region EditValue
        [Bindable(true), RefreshProperties(RefreshProperties.All), DefaultValue(null), Localizable(true)]
        public virtual object EditValue
        {
            get => fEditValue;
            set
            {
                if (CompareEditValue(fEditValue, value)) return;
                var e = new ChangingEventArgs(fEditValue, value);
                OnEditValueChanging(e);
                if (e.Cancel) { OnEditValueChangingCanceled(); return; }
                fOldEditValue = fEditValue;
                fEditValue = e.NewValue;
                OnEditValueChanged();
            }
        }

        protected virtual bool CompareEditValue(object a, object b) => Equals(a, b) || (a == null || a is DBNull) && (b == null || b is DBNull) && (a == null) == (b == null);

        /// <summary>Sets the value without raising the change events.</summary>
        protected void SetEditValueCore(object value) { fOldEditValue = fEditValue; fEditValue = value; OnEditValueSetSilently(); }
        protected virtual void OnEditValueSetSilently() { }
        protected virtual void OnEditValueChangingCanceled() { }

        protected virtual void OnEditValueChanging(ChangingEventArgs e) => Properties.RaiseEditValueChanging(e);
        protected virtual void OnEditValueChanged()
        {
            if (lockEditValueChanged) return;
            if (AllowFireEditValueChanged) Properties.RaiseEditValueChanged(EventArgs.Empty);
            OnEditValueModified();
        }
        protected virtual bool AllowFireEditValueChanged => true;
        protected virtual void OnEditValueModified() { }

        public event EventHandler EditValueChanged { add => Properties.EditValueChanged += value; remove => Properties.EditValueChanged -= value; }
        public event ChangingEventHandler EditValueChanging { add => Properties.EditValueChanging += value; remove => Properties.EditValueChanging -= value; }
        public event CustomDisplayTextEventHandler CustomDisplayText { add => Properties.CustomDisplayText += value; remove => Properties.CustomDisplayText -= value; }
        public event ConvertEditValueEventHandler FormatEditValue { add => Properties.FormatEditValue += value; remove => Properties.FormatEditValue -= value; }
        public event ConvertEditValueEventHandler ParseEditValue { add => Properties.ParseEditValue += value; remove => Properties.ParseEditValue -= value; }
        public event KeyEventHandler EditorKeyDown { add => Properties.EditorKeyDown += value; remove => Properties.EditorKeyDown -= value; }
        public event EventHandler PropertiesChanged { add => Properties.PropertiesChanged += value; remove => Properties.PropertiesChanged -= value; }
        public event InvalidValueExceptionEventHandler InvalidValue;
        public event EventHandler Modified;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsModified
        {
            get => isModified;
            set
            {
                if (isModified == value) return;
                isModified = value;
                if (value) Modified?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raises EditValueChanged once for several value changes made in between.</summary>
        public void LockEditValueChanged() => lockEditValueChanged = true;
        public void UnLockEditValueChanged() { lockEditValueChanged = false; }

        public virtual void Reset() => EditValue = null;
        public virtual bool IsNullValue => Properties.IsNullValue(EditValue);
        #endregion

        #region text
        /// <summary>The text shown for the current value.</summary>
        [Browsable(false)]
        public virtual string DisplayText => Properties.GetDisplayText(Properties.DisplayFormat, EditValue);

        public virtual void SelectAll() { }
        public virtual void DeselectAll() { }
        public virtual void SendKey(object message, KeyPressEventArgs e) => OnKeyPress(e);
        /// <summary>Handles a key as if it was pressed in the editor.</summary>
        public void SendKey(KeyEventArgs e) => OnKeyDown(e);
        public virtual void SendMouse(MouseEventArgs e) => OnMouseDown(e);
        #endregion

        #region validation and errors
        /// <summary>Takes the text the user entered as the value and raises Validating; false when a handler cancels.</summary>
        public virtual bool DoValidate() => DoValidate(PopupCloseMode.Normal);
        public virtual bool DoValidate(PopupCloseMode closeMode)
        {
            try { ParseEditorValue(); }
            catch (Exception ex)
            {
                OnInvalidValue(new InvalidValueExceptionEventArgs(ex.Message, ex, EditValue));
                return false;
            }
            var e = new CancelEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            OnValidated(EventArgs.Empty);
            return true;
        }
        protected virtual void ParseEditorValue() { }
        protected virtual void OnInvalidValue(InvalidValueExceptionEventArgs e)
        {
            InvalidValue?.Invoke(this, e);
            if (e.ExceptionMode == ExceptionMode.DisplayError) ErrorText = e.ErrorText;
            else if (e.ExceptionMode == ExceptionMode.ThrowException) throw e.Exception;
        }
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (!e.Cancel) Properties.RaiseValidating(e);
        }

        [DefaultValue(""), Localizable(true)]
        public virtual string ErrorText
        {
            get => errorText;
            set
            {
                errorText = value ?? string.Empty;
                if (errorText.Length == 0 && errorProvider == null) return;
                // The error is shown by a separate WinForms ErrorProvider beside the control.
                // DevExpress draws the error icon inside the editor itself. ErrorIconAlignment,
                // which places that icon in DevExpress, is only stored in this stub and never
                // applied.
                if (errorProvider == null) errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
                errorProvider.SetError(this, errorText);
            }
        }
        public Image ErrorIcon { get => errorIcon; set { errorIcon = value; if (errorProvider != null && value is Bitmap b) errorProvider.Icon = Icon.FromHandle(b.GetHicon()); } }
        public ErrorIconAlignment ErrorIconAlignment { get; set; } = ErrorIconAlignment.MiddleRight;
        #endregion

        #region events from the hosted control and Properties
        /// <summary>Called for each key the user presses in the editor before KeyDown handlers run.</summary>
        protected virtual void OnEditorKeyDown(KeyEventArgs e)
        {
            Properties.RaiseEditorKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Enter && enterMoveNextControl && !e.Control && !e.Alt)
            {
                e.Handled = true;
                Parent?.SelectNextControl(this, !e.Shift, true, true, true);
            }
        }
        protected virtual void OnEditorKeyDownProcessNullInputKeys(KeyEventArgs e)
        {
            if (Properties.ReadOnly || Properties.AllowNullInput == DefaultBoolean.False) return;
            if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.D0) && e.Control) { EditValue = null; e.Handled = true; }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            OnEditorKeyDown(e);
            if (!e.Handled) OnEditorKeyDownProcessNullInputKeys(e);
            if (e.Handled) return;
            base.OnKeyDown(e);
            if (!e.Handled) Properties.RaiseKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); Properties.RaiseKeyUp(e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); if (!e.Handled) Properties.RaiseKeyPress(e); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); Properties.RaiseClick(e); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); Properties.RaiseDoubleClick(e); }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); OnEditorEnter(e); Properties.RaiseEnter(e); }
        /// <summary>The editor got the focus.</summary>
        protected virtual void OnEditorEnter(EventArgs e) { }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); Properties.RaiseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Properties.RaiseMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); Properties.RaiseMouseUp(e); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); Properties.RaiseMouseMove(e); }
        protected override void OnMouseWheel(MouseEventArgs e) { OnMouseWheelCore(e); base.OnMouseWheel(e); Properties.RaiseMouseWheel(e); }
        protected virtual void OnMouseWheelCore(MouseEventArgs e) { }
        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); Properties.RaiseMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); Properties.RaiseMouseLeave(e); }

        /// <summary>Called when a setting changes: the hosted controls take it over.</summary>
        protected internal virtual void OnPropertiesChanged()
        {
            base.Enabled = base.Enabled;
            if (Properties.Appearance.Options.UseFont && !Equals(Font, Properties.Appearance.Font)) Font = Properties.Appearance.Font;
            if (Properties.Appearance.Options.UseForeColor) ForeColor = Properties.Appearance.ForeColor;
            if (Properties.Appearance.Options.UseBackColor && !Properties.Appearance.BackColor.IsEmpty) BackColor = Properties.Appearance.BackColor;
            LayoutChanged();
        }
        protected internal virtual void OnPropertiesReadOnlyChanged() => OnPropertiesChanged();
        #endregion

        public override void BeginInit() { base.BeginInit(); Properties.BeginInit(); }
        public override void EndInit() { Properties.EndInit(); base.EndInit(); }

        public override Size CalcBestSize()
        {
            using (var g = CreateGraphics())
            {
                var s = Properties.CalcBestSize(g, EditValue);
                return new Size(s.Width + Padding.Horizontal + 4, Math.Max(Height, s.Height));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Only a flat ControlDark border is drawn here. DevExpress paints the editor's
            // background and border through its look and feel (skin) painters.
            if (Properties.BorderStyle != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void Dispose(bool disposing)
        {
            fDisposing = true;
            if (disposing) { errorProvider?.Dispose(); errorProvider = null; }
            base.Dispose(disposing);
        }
    }
}
