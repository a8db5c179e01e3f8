// Stands in for DevExpress.XtraEditors.PopupBaseEdit: a button editor that opens a popup form (a borderless Form under the editor).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        private static readonly object queryPopUp = new object(), popup = new object(), closeUp = new object(), closed = new object(), queryCloseUp = new object();

        public override string EditorTypeName => "PopupBaseEdit";
        [Browsable(false)] public new PopupBaseEdit OwnerEdit => base.OwnerEdit as PopupBaseEdit;
        protected override ButtonPredefines DefaultButtonKind => ButtonPredefines.Combo;

        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public bool PopupSizeable { get; set; } = true;
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool CloseOnLostFocus { get; set; } = true;
        public virtual bool ImmediatePopup { get; set; }
        /// <summary>
        /// PopupBorderStyle, ShowPopupShadow, ShowPopupCloseButton, AppearanceDropDown and
        /// PopupAlignment are only stored in this stub, and nothing reads them to draw or place the
        /// popup. DevExpress applies them.
        /// </summary>
        public BorderStyles PopupBorderStyle { get; set; }
        public int ActionButtonIndex { get; set; }
        public bool ShowPopupShadow { get; set; } = true;
        public DefaultBoolean ShowPopupCloseButton { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public PopupContentAlignment PopupAlignment { get; set; }

        public event CancelEventHandler QueryPopUp { add => Events.AddHandler(queryPopUp, value); remove => Events.RemoveHandler(queryPopUp, value); }
        public event EventHandler Popup { add => Events.AddHandler(popup, value); remove => Events.RemoveHandler(popup, value); }
        public event CloseUpEventHandler CloseUp { add => Events.AddHandler(closeUp, value); remove => Events.RemoveHandler(closeUp, value); }
        public event ClosedEventHandler Closed { add => Events.AddHandler(closed, value); remove => Events.RemoveHandler(closed, value); }
        public event CancelEventHandler QueryCloseUp { add => Events.AddHandler(queryCloseUp, value); remove => Events.RemoveHandler(queryCloseUp, value); }

        protected internal virtual void RaiseQueryPopUp(CancelEventArgs e) => (Events[queryPopUp] as CancelEventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaisePopup(EventArgs e) => (Events[popup] as EventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseCloseUp(CloseUpEventArgs e) => (Events[closeUp] as CloseUpEventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseClosed(ClosedEventArgs e) => (Events[closed] as ClosedEventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseQueryCloseUp(CancelEventArgs e) => (Events[queryCloseUp] as CancelEventHandler)?.Invoke(EventSender, e);

        public override bool IsNeededKey(Keys keyData) => keyData == Keys.F4 || keyData == (Keys.Alt | Keys.Down) || base.IsNeededKey(keyData);

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemPopupBase source)) return;
            // Only these settings are copied here, so CloseOnLostFocus and the shadow, border,
            // appearance and alignment settings keep the target's values. DevExpress copies them
            // as well.
            ShowDropDown = source.ShowDropDown; PopupSizeable = source.PopupSizeable; PopupFormSize = source.PopupFormSize; PopupFormMinSize = source.PopupFormMinSize;
            CloseOnOuterMouseClick = source.CloseOnOuterMouseClick; ImmediatePopup = source.ImmediatePopup; PopupBorderStyle = source.PopupBorderStyle; ActionButtonIndex = source.ActionButtonIndex;
        }
    }

    public partial class RepositoryItemPopupBaseAutoSearchEdit : RepositoryItemPopupBase
    {
        public SearchMode SearchMode { get; set; } = SearchMode.AutoComplete;
    }
}

namespace DevExpress.XtraEditors
{
    public partial class PopupBaseEdit : ButtonEdit
    {
        private PopupBaseForm popupForm;

        public PopupBaseEdit() { }

        public override string EditorTypeName => "PopupBaseEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupBase Properties => base.Properties as RepositoryItemPopupBase;

        [Browsable(false)] public virtual bool IsPopupOpen => popupForm != null && popupForm.Visible;
        [Browsable(false)] public PopupBaseForm PopupForm => popupForm;
        [Browsable(false)] public bool PopupFormCreated => popupForm != null;

        public event CancelEventHandler QueryPopUp { add => Properties.QueryPopUp += value; remove => Properties.QueryPopUp -= value; }
        public event EventHandler Popup { add => Properties.Popup += value; remove => Properties.Popup -= value; }
        public event CloseUpEventHandler CloseUp { add => Properties.CloseUp += value; remove => Properties.CloseUp -= value; }
        public event ClosedEventHandler Closed { add => Properties.Closed += value; remove => Properties.Closed -= value; }
        public event CancelEventHandler QueryCloseUp { add => Properties.QueryCloseUp += value; remove => Properties.QueryCloseUp -= value; }

        /// <summary>The form the popup shows; the default holds nothing.</summary>
        protected virtual PopupBaseForm CreatePopupForm() => new PopupBaseForm(this);

        /// <summary>Opens the popup unless a QueryPopUp handler cancels.</summary>
        public virtual void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly || !Enabled) return;
            var e = new CancelEventArgs();
            Properties.RaiseQueryPopUp(e);
            if (e.Cancel) return;
            DoShowPopup();
        }

        protected virtual void DoShowPopup()
        {
            if (popupForm == null || popupForm.IsDisposed)
            {
                popupForm = CreatePopupForm();
                SubscribePopupFormEvents(true);
            }
            popupForm.OldEditValue = EditValue;
            popupForm.ShowPopupForm();
            Properties.RaisePopup(EventArgs.Empty);
        }

        protected virtual void SubscribePopupFormEvents(bool subscribe) { }

        public void ClosePopup() => ClosePopup(PopupCloseMode.Normal);
        public void CancelPopup() => ClosePopup(PopupCloseMode.Cancel);

        /// <summary>Closes the popup: CloseUp handlers may change or refuse the value, then the value is taken and Closed runs.</summary>
        protected virtual void ClosePopup(PopupCloseMode closeMode)
        {
            if (popupForm == null || !popupForm.Visible) return;
            var q = new CancelEventArgs();
            Properties.RaiseQueryCloseUp(q);
            if (q.Cancel && closeMode != PopupCloseMode.Immediate) return;
            var accept = IsAcceptCloseMode(closeMode) && popupForm.AllowAccept;
            var newValue = accept ? popupForm.ResultValue : EditValue;
            var oldValue = popupForm.OldEditValue;
            popupForm.HidePopupForm();
            var e = new CloseUpEventArgs(newValue, accept, closeMode);
            Properties.RaiseCloseUp(e);
            UpdateEditValueOnClose(closeMode, e.AcceptValue, e.Value, oldValue);
            OnPopupClosed(closeMode);
            Properties.RaiseClosed(new ClosedEventArgs(closeMode));
            if (CanFocus) Focus();
        }

        protected virtual void UpdateEditValueOnClose(PopupCloseMode closeMode, bool acceptValue, object newValue, object oldValue)
        {
            if (!acceptValue) return;
            EditValue = newValue;
            IsModified = true;
        }
        protected virtual void OnPopupClosed(PopupCloseMode closeMode) { }

        public void DestroyPopupForm() => DestroyPopupFormCore(true);
        protected virtual void DestroyPopupFormCore(bool dispose)
        {
            if (popupForm == null) return;
            SubscribePopupFormEvents(false);
            if (dispose) popupForm.Dispose();
            popupForm = null;
        }

        protected override void OnPressButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            base.OnPressButton(buttonInfo);
            if (Properties.Buttons.IndexOf(buttonInfo.Button) == Properties.ActionButtonIndex && Properties.IsButtonEnabled(buttonInfo.Button))
            {
                if (IsPopupOpen) ClosePopup(PopupCloseMode.ButtonClick);
                else ShowPopup();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (IsPopupOpen && e.KeyCode == Keys.Tab) { ProcessPopupTabKey(e); if (e.Handled) return; }
            if (IsPopupOpen) { popupForm.ProcessKeyDown(e); if (e.Handled) return; }
            if (!e.Handled && (e.KeyCode == Keys.F4 || e.KeyCode == Keys.Down && e.Alt))
            {
                if (IsPopupOpen) ClosePopup(); else ShowPopup();
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && Properties.TextEditStyle == TextEditStyles.DisableTextEditor && Properties.ShowDropDown == ShowDropDown.SingleClick && !IsPopupOpen)
                ShowPopup();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // The popup closes on leave whatever CloseOnLostFocus holds. DevExpress leaves it open
            // when that setting is false.
            if (IsPopupOpen && !popupForm.ContainsFocus) ClosePopup(PopupCloseMode.Normal);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) DestroyPopupFormCore(true);
            base.Dispose(disposing);
        }
    }

    public partial class PopupBaseAutoSearchEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "PopupBaseAutoSearchEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupBaseAutoSearchEdit Properties => base.Properties as RepositoryItemPopupBaseAutoSearchEdit;
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The popup window of a popup editor: borderless, shown under the editor, closed by Escape/Enter or a click outside.</summary>
    public partial class PopupBaseForm : Form
    {
        private bool closing;

        public PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            MinimumSize = new Size(20, 20);
            Size = new Size(Math.Max(ownerEdit?.Width ?? 150, 100), 150);
            Padding = new Padding(1);
        }

        public PopupBaseEdit OwnerEdit { get; }
        public RepositoryItemPopupBase Properties => OwnerEdit?.Properties;
        public object OldEditValue { get; set; }
        public virtual object ResultValue => OwnerEdit?.EditValue;
        /// <summary>False while the popup holds nothing the user chose.</summary>
        public virtual bool AllowAccept => true;
        protected override bool ShowWithoutActivation => false;

        public virtual Size CalcFormSize(Size contentSize) => new Size(contentSize.Width + Padding.Horizontal, contentSize.Height + Padding.Vertical);

        public virtual void ShowPopupForm()
        {
            if (OwnerEdit == null) return;
            var size = Properties.PopupFormSize;
            if (size.Width > 0 && size.Height > 0) Size = size;
            if (Width < OwnerEdit.Width) Width = OwnerEdit.Width;
            Bounds = OwnerEdit.CalcPopupFormBounds(Size);
            var owner = OwnerEdit.FindForm();
            if (owner != null && Owner != owner) Owner = owner;
            closing = false;
            Show();
            FocusFormControl();
        }

        protected virtual void FocusFormControl()
        {
            foreach (Control c in Controls) if (c.CanFocus) { c.Focus(); return; }
        }

        public virtual void HidePopupForm()
        {
            closing = true;
            Hide();
        }

        /// <summary>Escape cancels, Enter accepts.</summary>
        public virtual void ProcessKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { e.Handled = true; OwnerEdit?.CancelPopup(); }
            else if (e.KeyCode == Keys.Enter) { e.Handled = true; OwnerEdit?.ClosePopup(); }
        }
        public virtual void ProcessKeyPress(KeyPressEventArgs e) { }
        public virtual void ProcessKeyUp(KeyEventArgs e) { }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            ProcessKeyDown(e);
            if (e.Handled) { e.SuppressKeyPress = true; return; }
            base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e) { ProcessKeyUp(e); base.OnKeyUp(e); }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (!closing && Visible && Properties != null && Properties.CloseOnOuterMouseClick) OwnerEdit?.OnMouseDownClosePopup();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    public partial class PopupBaseSizeableForm : PopupBaseForm
    {
        /// <summary>
        /// No size grip is added, so PopupSizeable has no effect in this stub. DevExpress sizeable
        /// popups show a grip that the user can drag.
        /// </summary>
        public PopupBaseSizeableForm(PopupBaseEdit ownerEdit) : base(ownerEdit) { }
    }

    /// <summary>A popup with a list of items (combo boxes).</summary>
    public partial class PopupListBoxForm : PopupBaseSizeableForm
    {
        public PopupListBoxForm(PopupBaseEdit ownerEdit) : base(ownerEdit)
        {
            ListBox = new PopupListBox(this) { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, IntegralHeight = false };
            ListBox.MouseClick += (s, e) => { if (ListBox.IndexFromPoint(e.Location) >= 0) OwnerEdit.ClosePopup(); };
            Controls.Add(ListBox);
        }
        public PopupListBox ListBox { get; }
        public override bool AllowAccept => ListBox.SelectedIndex >= 0;
    }

    public partial class PopupListBox : ListBox
    {
        public PopupListBox(PopupListBoxForm ownerForm) { OwnerForm = ownerForm; }
        public PopupListBoxForm OwnerForm { get; }
    }

    /// <summary>A popup with OK and Close buttons at the bottom (memo and checked-list popups).</summary>
    public partial class CustomBlobPopupForm : PopupBaseSizeableForm
    {
        public CustomBlobPopupForm(PopupBaseEdit ownerEdit) : base(ownerEdit)
        {
            BottomPanel = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            OkButton = new SimpleButton { Text = DevExpress.XtraEditors.Controls.Localizer.Active.GetLocalizedString(StringId.OK), Width = 70, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            CloseButton = new SimpleButton { Text = DevExpress.XtraEditors.Controls.Localizer.Active.GetLocalizedString(StringId.Cancel), Width = 70, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            BottomPanel.Controls.Add(OkButton);
            BottomPanel.Controls.Add(CloseButton);
            BottomPanel.Layout += (s, e) =>
            {
                CloseButton.Location = new Point(BottomPanel.Width - CloseButton.Width - 4, 3);
                OkButton.Location = new Point(CloseButton.Left - OkButton.Width - 4, 3);
            };
            OkButton.Click += (s, e) => OwnerEdit.ClosePopup();
            CloseButton.Click += (s, e) => OwnerEdit.CancelPopup();
            Controls.Add(BottomPanel);
        }
        public Panel BottomPanel { get; }
        public SimpleButton OkButton { get; }
        public SimpleButton CloseButton { get; }
    }
}
