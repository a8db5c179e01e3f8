// Stands in for DevExpress.XtraEditors editor members the screens call beyond the basic ones (menus, spin, mask managers,
// min/max changes, flags), kept beside the editors they extend.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Mask;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class BaseEdit
    {
        /// <summary>The menu manager (a ribbon or bar manager) the editor's menus are shown through.</summary>
        [DefaultValue(null)] public IDXMenuManager MenuManager { get; set; }
        [Browsable(false)] public bool EditorContainsFocus => ContainsFocus;
        public BaseEditViewInfo GetViewInfo() => CreateViewInfo();

        /// <summary>True when the text starts with the part (case as given).</summary>
        public static bool StringStartsWidth(string text, string part) => (text ?? string.Empty).StartsWith(part ?? string.Empty, StringComparison.CurrentCulture);

        /// <summary>The value a ParseEditValue pass gives for the entered value.</summary>
        protected virtual object ExtractParsedValue(ConvertEditValueEventArgs e) => Properties.ParseEditValueCore(e.Value);

        /// <summary>Raises EditValueChanged for the current value.</summary>
        protected void RaiseEditValueChanged() => Properties.RaiseEditValueChanged(EventArgs.Empty);
    }

    public partial class TextEdit : DevExpress.Utils.Menu.IDXMenuSupport
    {
        private DXPopupMenu menu;

        /// <summary>Items added here are shown at the end of the editor's text menu.</summary>
        [Browsable(false)] public DXPopupMenu Menu => menu ?? (menu = new DXPopupMenu());
        internal DXPopupMenu ExtraMenu => menu;

        protected virtual MaskManager CreateMaskManager(MaskProperties mask) => Properties.CreateMaskManagerInternal();
        internal MaskManager CreateMaskManagerFromEditor() => CreateMaskManager(Properties.Mask);
    }

    public partial class DateEdit
    {
        public event EventHandler DateTimeChanged;
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            DateTimeChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>Min/MaxValue changed: the value is kept inside them.</summary>
        protected virtual void OnMinMaxChanged()
        {
            if (EditValue is DateTime d) { var c = Properties.Clamp(d); if (c != d) EditValue = c; }
        }
        internal void OnMinMaxChangedInternal() => OnMinMaxChanged();
    }

    public partial class SpinEdit
    {
        protected virtual void OnMinMaxChanged() { var v = Value; var c = Properties.Clamp(v); if (c != v) Value = c; }
        internal void OnMinMaxChangedInternal() => OnMinMaxChanged();
    }

    public partial class BaseSpinEdit
    {
        /// <summary>A spin editor's popup: a calculator.</summary>
        protected override PopupBaseForm CreatePopupForm() => new PopupCalcEditForm(this);
    }

    public partial class TextEdit
    {
        /// <summary>Steps the value up or down (as the Up/Down keys and spin buttons do); true when it was handled.</summary>
        protected virtual bool DoSpin(bool isUp)
        {
            var e = new SpinEventArgs(isUp);
            OnSpin(e);
            return e.Handled;
        }
        /// <summary>Shows the edit value's text in the text box again.</summary>
        protected void UpdateMaskBoxDisplayText() => UpdateDisplayText();
    }

    public partial class BaseEdit
    {
        protected internal object RealEditValue => EditValue;
    }

    public partial class ComboBoxEdit
    {
        public event ListBoxDrawItemEventHandler DrawItem { add => Properties.DrawItem += value; remove => Properties.DrawItem -= value; }
    }

    public partial class DropDownButton
    {
        [DefaultValue(null)] public IDXMenuManager MenuManager { get; set; }
        /// <summary>True while the button is held down.</summary>
        protected virtual bool DownCore => InnerButton.Capture;
    }

    public partial class BaseCheckButton
    {
        /// <summary>Switches Checked (group rules apply).</summary>
        public virtual void Toggle()
        {
            if (GroupIndex < 0 || !Checked || AllowAllUnchecked) Checked = !Checked;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        private static readonly object hyperlinkClick = new object();
        /// <summary>The editor sizes its width to the caption.</summary>
        [DefaultValue(false)] public virtual bool AutoWidth { get; set; }
        public event HyperlinkClickEventHandler HyperlinkClick { add => Events.AddHandler(hyperlinkClick, value); remove => Events.RemoveHandler(hyperlinkClick, value); }
        protected internal virtual void RaiseHyperlinkClick(HyperlinkClickEventArgs e) => (Events[hyperlinkClick] as HyperlinkClickEventHandler)?.Invoke(EventSender, e);
    }

    public partial class RepositoryItemColorEdit
    {
        /// <summary>The edit value for a colour (an Int32 ARGB when StoreColorAsInteger).</summary>
        public object ConvertToEditValue(object color)
        {
            if (!(color is Color c)) return color;
            return StoreColorAsInteger ? (object)c.ToArgb() : c;
        }
    }

    public partial class RepositoryItemCheckedComboBoxEdit
    {
        public bool SynchronizeEditValueWithCheckedItems { get; set; } = true;

        /// <summary>Fills the items with the flags of an enum type.</summary>
        public void SetFlags(Type enumType)
        {
            Items.BeginUpdate();
            try
            {
                Items.Clear();
                foreach (var v in Enum.GetValues(enumType))
                    if (Convert.ToInt64(v) != 0) Items.Add(v, v.ToString());
            }
            finally { Items.EndUpdate(); }
        }
    }

    public partial class RepositoryItemDateEdit
    {
        public bool IsVistaDisplayMode() => VistaDisplayMode == DefaultBoolean.True || CalendarView == CalendarView.Vista;
        protected internal bool IsNowReadOnly => ReadOnly || OwnerEdit != null && !OwnerEdit.Enabled;
    }

    public class CustomDrawButtonEventArgs : EventArgs
    {
        public CustomDrawButtonEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs info, DevExpress.Utils.Drawing.ObjectPainter painter)
        {
            Cache = cache; Info = info; Painter = painter;
        }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs Info { get; }
        public DevExpress.Utils.Drawing.ObjectPainter Painter { get; }
        public EditorButton Button => Info?.Button;
        public Rectangle Bounds => Info?.Bounds ?? Rectangle.Empty;
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawButtonEventHandler(object sender, CustomDrawButtonEventArgs e);

    public partial class RepositoryItemButtonEdit
    {
        private static readonly object customDrawButton = new object();
        /// <summary>Handlers may paint a button themselves (the stand-in's buttons are WinForms buttons, so nothing calls it).</summary>
        public event CustomDrawButtonEventHandler CustomDrawButton { add => Events.AddHandler(customDrawButton, value); remove => Events.RemoveHandler(customDrawButton, value); }
    }
}
