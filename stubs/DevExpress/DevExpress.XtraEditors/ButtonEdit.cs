// Stands in for DevExpress.XtraEditors.ButtonEdit and RepositoryItemButtonEdit: a text editor with buttons beside the text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private static readonly object buttonClick = new object(), buttonPressed = new object();
        /// <summary>The text-edit style, written directly by subclasses that raise the change themselves.</summary>
        protected TextEditStyles fTextEditStyle = TextEditStyles.Standard;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.CollectionChanged += (s, e) => OnButtonsChanged();
        }

        public override string EditorTypeName => "ButtonEdit";
        [Browsable(false)] public new ButtonEdit OwnerEdit => base.OwnerEdit as ButtonEdit;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EditorButtonCollection Buttons { get; }
        /// <summary>
        /// Any style other than Standard makes the text box read-only in this stub, through
        /// IsTextEditorReadOnly. In DevExpress, HideTextEditor goes further than DisableTextEditor:
        /// it hides the text area and leaves only the buttons.
        /// </summary>
        [DefaultValue(TextEditStyles.Standard)]
        public virtual TextEditStyles TextEditStyle { get => fTextEditStyle; set { if (fTextEditStyle == value) return; fTextEditStyle = value; OnTextEditStyleChanged(); OnPropertiesChanged(); } }
        /// <summary>Called when the text-edit style changes: the editor's text box follows it.</summary>
        protected virtual void OnTextEditStyleChanged() { }
        public BorderStyles ButtonsStyle { get; set; }
        public bool ShowToolTipForTrimmedText { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowButtonNavigation { get; set; }
        protected internal virtual bool ForceDisableButtonOnReadOnly => false;
        protected internal virtual bool IsButtonEnabled(EditorButton button) => button.Enabled && !(ReadOnly && ForceDisableButtonOnReadOnly);

        public event ButtonPressedEventHandler ButtonClick { add => Events.AddHandler(buttonClick, value); remove => Events.RemoveHandler(buttonClick, value); }
        public event ButtonPressedEventHandler ButtonPressed { add => Events.AddHandler(buttonPressed, value); remove => Events.RemoveHandler(buttonPressed, value); }
        protected internal virtual void RaiseButtonClick(ButtonPressedEventArgs e) => (Events[buttonClick] as ButtonPressedEventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseButtonPressed(ButtonPressedEventArgs e) => (Events[buttonPressed] as ButtonPressedEventHandler)?.Invoke(EventSender, e);

        protected virtual void OnButtonsChanged() { OwnerEdit?.RebuildButtons(); OnPropertiesChanged(); }

        /// <summary>Adds the editor kind's default button (an ellipsis for a plain button editor).</summary>
        public override void CreateDefaultButton() => Buttons.Add(new EditorButton(DefaultButtonKind));
        protected virtual ButtonPredefines DefaultButtonKind => ButtonPredefines.Ellipsis;

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemButtonEdit source)) return;
            fTextEditStyle = source.fTextEditStyle; ButtonsStyle = source.ButtonsStyle;
            Buttons.Assign(source.Buttons);
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A text editor with buttons (Button controls docked beside the text box) that raise ButtonClick/ButtonPressed.</summary>
    public partial class ButtonEdit : TextEdit
    {
        private readonly List<Button> buttonControls = new List<Button>();

        public ButtonEdit() { RebuildButtons(); }

        public override string EditorTypeName => "ButtonEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties => base.Properties as RepositoryItemButtonEdit;

        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        public event ButtonPressedEventHandler ButtonPressed { add => Properties.ButtonPressed += value; remove => Properties.ButtonPressed -= value; }

        protected internal override Control[] GetInnerControls()
        {
            var list = new List<Control>(base.GetInnerControls());
            list.AddRange(buttonControls);
            return list.ToArray();
        }

        /// <summary>Makes one Button for each visible EditorButton.</summary>
        protected internal virtual void RebuildButtons()
        {
            if (Properties == null || MaskBox == null) return;
            SuspendLayout();
            foreach (var b in buttonControls) { Controls.Remove(b); b.Dispose(); }
            buttonControls.Clear();
            for (int i = Properties.Buttons.Count - 1; i >= 0; i--)
            {
                var eb = Properties.Buttons[i];
                if (!eb.Visible) continue;
                var button = new Button
                {
                    Text = eb.Image == null ? eb.DisplayText : string.Empty,
                    Image = eb.Image,
                    Width = eb.Width > 0 ? eb.Width : 20,
                    Dock = eb.IsLeft ? DockStyle.Left : DockStyle.Right,
                    TabStop = false,
                    FlatStyle = FlatStyle.Flat,
                    Tag = eb,
                    Enabled = Properties.IsButtonEnabled(eb) && Enabled,
                    Padding = Padding.Empty,
                    Margin = Padding.Empty,
                };
                button.FlatAppearance.BorderSize = 0;
                button.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) OnPressButton(new EditorButtonObjectInfoArgs(eb, eb.Appearance)); };
                button.Click += (s, e) => OnClickButton(new EditorButtonObjectInfoArgs(eb, eb.Appearance));
                buttonControls.Add(button);
                Controls.Add(button);
            }
            ResumeLayout();
            UpdateToolTip();
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            foreach (var b in buttonControls) b.Enabled = Enabled && Properties.IsButtonEnabled((EditorButton)b.Tag);
        }

        /// <summary>A button went down: ButtonPressed handlers run.</summary>
        protected virtual void OnPressButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            if (!Properties.IsButtonEnabled(buttonInfo.Button)) return;
            Properties.RaiseButtonPressed(new ButtonPressedEventArgs(buttonInfo.Button));
        }

        /// <summary>A button was clicked: ButtonClick handlers run.</summary>
        protected virtual void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            if (!Properties.IsButtonEnabled(buttonInfo.Button)) return;
            Properties.RaiseButtonClick(new ButtonPressedEventArgs(buttonInfo.Button));
        }

        /// <summary>Clicks the button as if the user had pressed it.</summary>
        public void PerformClick(EditorButton button)
        {
            if (button == null) return;
            var info = new EditorButtonObjectInfoArgs(button, button.Appearance);
            OnPressButton(info);
            OnClickButton(info);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            foreach (EditorButton b in Properties.Buttons)
            {
                if (b.Visible && b.Shortcut != null && b.Shortcut.IsExist && b.Shortcut.Key == e.KeyData)
                {
                    PerformClick(b);
                    e.Handled = true;
                    return;
                }
            }
        }

        protected override bool IsTextEditorReadOnly => Properties != null && Properties.TextEditStyle != TextEditStyles.Standard;

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            foreach (var b in buttonControls) b.Enabled = Enabled && Properties.IsButtonEnabled((EditorButton)b.Tag);
        }
    }
}
