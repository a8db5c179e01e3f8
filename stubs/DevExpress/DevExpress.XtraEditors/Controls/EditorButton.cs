// Stands in for DevExpress.XtraEditors.Controls.EditorButton and EditorButtonCollection: the buttons of a ButtonEdit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButtonImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public ImageLocation Location { get; set; }
        public object Images { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string ImageUri { get; set; }
        public bool AllowGlyphSkinning { get; set; }
        public void Assign(EditorButtonImageOptions source)
        {
            if (source == null) return;
            Image = source.Image; SvgImage = source.SvgImage; SvgImageSize = source.SvgImageSize; Location = source.Location; Images = source.Images; ImageIndex = source.ImageIndex;
        }
    }

    public partial class KeyShortcut
    {
        public KeyShortcut() : this(Keys.None) { }
        public KeyShortcut(Keys key) { Key = key; }
        public KeyShortcut(Shortcut shortcut) : this((Keys)shortcut) { }
        public Keys Key { get; }
        public bool IsExist => Key != Keys.None;
        public static KeyShortcut Empty => new KeyShortcut();
        public override string ToString() => Key == Keys.None ? string.Empty : Key.ToString();
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class EditorButton
    {
        private bool visible = true, enabled = true;
        private ButtonPredefines kind = ButtonPredefines.Ellipsis;
        private string caption = string.Empty;

        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { this.kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption) : this(kind) { Caption = caption; }
        public EditorButton(ButtonPredefines kind, Image image) : this(kind) { ImageOptions.Image = image; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image)
            : this(kind, caption)
        {
            Width = width; this.enabled = enabled; this.visible = visible; IsLeft = isLeft; ImageOptions.Location = imageLocation; ImageOptions.Image = image;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image)
        {
            Shortcut = shortcut; if (appearance != null) Appearance.Assign(appearance); ToolTip = toolTip; Tag = tag; SuperTip = superTip;
        }
        /// <summary>
        /// In this stub the hovered, pressed and disabled appearance arguments are dropped, so
        /// those appearances keep their defaults, while the library constructor applies them. No
        /// constructor in this chain stores enableImageTransparency either, so
        /// EnableImageTransparency stays false.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, appearance, toolTip, tag, superTip, enableImageTransparency) { }
        /// <summary>
        /// This stub ignores toolTipAnchor, while the library stores it on the button. As in the
        /// overload above, the three state appearances are dropped here.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
            : this(kind, caption, width, enabled, visible, isLeft, imageOptions?.Location ?? ImageLocation.Default, imageOptions?.Image, shortcut, appearance, toolTip, tag, superTip, true)
        {
            ImageOptions.Assign(imageOptions);
        }
        public EditorButton(object tag, ButtonPredefines kind) : this(kind) { Tag = tag; }

        public ButtonPredefines Kind { get => kind; set { kind = value; OnChanged(); } }
        public string Caption { get => caption; set { caption = value ?? string.Empty; OnChanged(); } }
        public bool Visible { get => visible; set { if (visible == value) return; visible = value; OnChanged(); VisibleChanged?.Invoke(this, EventArgs.Empty); } }
        public bool Enabled { get => enabled; set { if (enabled == value) return; enabled = value; OnChanged(); } }
        public int Width { get; set; } = -1;
        public bool IsLeft { get; set; }
        public bool IsDefaultButton { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public KeyShortcut Shortcut { get; set; } = KeyShortcut.Empty;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; OnChanged(); } }
        public ImageLocation ImageLocation { get => ImageOptions.Location; set => ImageOptions.Location = value; }
        public bool EnableImageTransparency { get; set; }
        public string Name { get; set; }
        public EditorButtonCollection Collection { get; internal set; }
        public int Index => Collection?.IndexOf(this) ?? -1;

        public event EventHandler Changed;
        public event EventHandler VisibleChanged;

        protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public virtual void Assign(EditorButton source)
        {
            if (source == null) return;
            kind = source.kind; caption = source.caption; visible = source.visible; enabled = source.enabled; Width = source.Width; IsLeft = source.IsLeft;
            IsDefaultButton = source.IsDefaultButton; Tag = source.Tag; ToolTip = source.ToolTip; SuperTip = source.SuperTip; Shortcut = source.Shortcut;
            Appearance.Assign(source.Appearance); ImageOptions.Assign(source.ImageOptions); EnableImageTransparency = source.EnableImageTransparency; Name = source.Name;
            OnChanged();
        }

        /// <summary>The text the stand-in shows on the button for each kind.</summary>
        internal string DisplayText
        {
            get
            {
                if (!string.IsNullOrEmpty(caption)) return caption;
                switch (kind)
                {
                    case ButtonPredefines.Ellipsis: return "…";
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "▾";
                    case ButtonPredefines.Up: return "▴";
                    case ButtonPredefines.SpinUp: return "▲";
                    case ButtonPredefines.SpinDown: return "▼";
                    case ButtonPredefines.SpinLeft: case ButtonPredefines.Left: return "◂";
                    case ButtonPredefines.SpinRight: case ButtonPredefines.Right: return "▸";
                    case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "×";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.OK: return "✓";
                    case ButtonPredefines.Search: return "⌕";
                    case ButtonPredefines.Undo: return "↶";
                    case ButtonPredefines.Redo: return "↷";
                    default: return string.Empty;
                }
            }
        }
    }

    public partial class EditorButtonCollection : CollectionBase
    {
        public EditorButton this[int index] => (EditorButton)List[index];
        public EditorButton this[string name] { get { foreach (EditorButton b in List) if (b.Name == name) return b; return null; } }
        public int VisibleCount { get { int n = 0; foreach (EditorButton b in List) if (b.Visible) n++; return n; } }

        public event CollectionChangeEventHandler CollectionChanged;

        public int Add(EditorButton button) => List.Add(button);
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
        public void Insert(int index, EditorButton button) => List.Insert(index, button);
        public void Remove(EditorButton button) { if (List.Contains(button)) List.Remove(button); }
        public bool Contains(EditorButton button) => List.Contains(button);
        public int IndexOf(EditorButton button) => List.IndexOf(button);
        public virtual void Assign(EditorButtonCollection source)
        {
            Clear();
            if (source == null) return;
            foreach (EditorButton b in source) { var copy = new EditorButton(); copy.Assign(b); Add(copy); }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            var b = (EditorButton)value;
            b.Collection = this;
            b.Changed += OnButtonChanged;
            RaiseChanged(CollectionChangeAction.Add, value);
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var b = (EditorButton)value;
            b.Changed -= OnButtonChanged;
            if (b.Collection == this) b.Collection = null;
            RaiseChanged(CollectionChangeAction.Remove, value);
        }
        protected override void OnClearComplete() => RaiseChanged(CollectionChangeAction.Refresh, null);
        private void OnButtonChanged(object sender, EventArgs e) => RaiseChanged(CollectionChangeAction.Refresh, sender);
        private void RaiseChanged(CollectionChangeAction action, object element) => CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(action, element));
    }
}
