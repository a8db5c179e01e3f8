// Stands in for DevExpress.XtraEditors.Repository.RepositoryItem: an editor's settings and events, shared by a standalone editor
// (its Properties) and by in-place editors of grids (repositories).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;

namespace DevExpress.XtraEditors.Repository
{
    public enum ExportMode { Default, Value, DisplayText }

    [ToolboxItem(false)]
    public partial class RepositoryItem : Component, ISupportInitialize, ICloneable
    {
        private static readonly object editValueChanged = new object(), editValueChanging = new object(), customDisplayText = new object(),
            formatEditValue = new object(), parseEditValue = new object(), queryProcessKey = new object(), propertiesChanged = new object(),
            click = new object(), doubleClick = new object(), enter = new object(), leave = new object(), keyDown = new object(), keyUp = new object(),
            keyPress = new object(), mouseDown = new object(), mouseUp = new object(), mouseEnter = new object(), mouseLeave = new object(),
            mouseMove = new object(), mouseWheel = new object(), validating = new object(), queryAccessibilityHelp = new object(), editorKeyDown = new object();

        private BaseEdit ownerEdit;
        private bool readOnly, enabled = true, autoHeight = true, allowFocused = true;
        private int initCount, updateCount;
        private string nullText = string.Empty;
        private FormatInfo displayFormat, editFormat;
        private BorderStyles borderStyle = BorderStyles.Default;

        public RepositoryItem()
        {
            displayFormat = CreateDisplayFormat() ?? new FormatInfo(); displayFormat.Changed += (s, e) => OnPropertiesChanged();
            editFormat = new FormatInfo(); editFormat.Changed += (s, e) => OnPropertiesChanged();
            Appearance = CreateAppearance("Appearance");
            AppearanceDisabled = CreateAppearance("AppearanceDisabled");
            AppearanceFocused = CreateAppearance("AppearanceFocused");
            AppearanceReadOnly = CreateAppearance("AppearanceReadOnly");
            LookAndFeel = new UserLookAndFeel(this);
        }

        protected virtual FormatInfo CreateDisplayFormat() => new FormatInfo();
        public bool FullFocusRect { get; set; }

        private AppearanceObject CreateAppearance(string name)
        {
            var a = new AppearanceObject(name);
            a.Changed += (s, e) => OnAppearanceChanged();
            return a;
        }

        [Browsable(false)] public virtual string EditorTypeName => "TextEdit";
        [Browsable(false)] public BaseEdit OwnerEdit => ownerEdit;
        [Browsable(false)] public bool IsLoading => initCount > 0;
        [Browsable(false)] public bool IsLockUpdate => updateCount > 0;
        [Browsable(false)] public bool IsDesignMode => Site != null && Site.DesignMode || ownerEdit != null && ownerEdit.Site != null && ownerEdit.Site.DesignMode;
        [Browsable(false)] public virtual bool IsFilterLookUp => false;
        [Browsable(false)] public virtual bool AutoHeightSupported => true;
        [Browsable(false)] public RepositoryItemCollection Collection { get; internal set; }
        [Browsable(false)] public virtual Type EditorType => EditorRegistrationInfo.Default.Editors[EditorTypeName]?.EditorType;

        public string Name { get; set; }
        [DefaultValue(null)] public object Tag { get; set; }
        [DefaultValue(false)] public virtual bool ReadOnly { get => readOnly; set { if (readOnly == value) return; readOnly = value; OnPropertiesChanged(); OwnerEdit?.OnPropertiesReadOnlyChanged(); } }
        [DefaultValue(true)] public virtual bool Enabled { get => enabled; set { enabled = value; OnPropertiesChanged(); } }
        [DefaultValue(true)] public virtual bool AutoHeight { get => autoHeight; set { autoHeight = value; OnPropertiesChanged(); } }
        [DefaultValue(true)] public virtual bool AllowFocused { get => allowFocused; set { allowFocused = value; OnPropertiesChanged(); } }
        public virtual BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; OnPropertiesChanged(); } }
        public virtual string NullText { get => nullText; set { nullText = value ?? string.Empty; OnPropertiesChanged(); } }
        protected virtual bool ShouldSerializeNullText() => !string.IsNullOrEmpty(nullText);
        public virtual FormatInfo DisplayFormat { get => displayFormat; set { displayFormat.Assign(value); } }
        public virtual FormatInfo EditFormat { get => editFormat; set { editFormat.Assign(value); } }
        public virtual ExportMode ExportMode { get; set; }
        public virtual EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; } = 500;
        public virtual DefaultBoolean AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowMouseWheel { get; set; }
        public bool UseParentBackground { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public AccessibleRole AccessibleRole { get; set; }
        public AppearanceObject Appearance { get; }
        public AppearanceObject AppearanceDisabled { get; }
        public AppearanceObject AppearanceFocused { get; }
        public AppearanceObject AppearanceReadOnly { get; }
        public UserLookAndFeel LookAndFeel { get; }
        public virtual int BestFitWidth { get; set; } = -1;
        public bool AllowInplaceAutoFilter { get; set; } = true;
        public virtual DefaultBoolean AllowNullInput { get; set; }
        public ContextMenu ContextMenu { get; set; }
        public ContextMenuStrip ContextMenuStrip { get; set; }

        #region events
        private void Add(object key, Delegate d) => Events.AddHandler(key, d);
        private void Remove(object key, Delegate d) => Events.RemoveHandler(key, d);
        public event EventHandler EditValueChanged { add => Add(editValueChanged, value); remove => Remove(editValueChanged, value); }
        public event ChangingEventHandler EditValueChanging { add => Add(editValueChanging, value); remove => Remove(editValueChanging, value); }
        public event CustomDisplayTextEventHandler CustomDisplayText { add => Add(customDisplayText, value); remove => Remove(customDisplayText, value); }
        public event ConvertEditValueEventHandler FormatEditValue { add => Add(formatEditValue, value); remove => Remove(formatEditValue, value); }
        public event ConvertEditValueEventHandler ParseEditValue { add => Add(parseEditValue, value); remove => Remove(parseEditValue, value); }
        public event EventHandler PropertiesChanged { add => Add(propertiesChanged, value); remove => Remove(propertiesChanged, value); }
        public event EventHandler Click { add => Add(click, value); remove => Remove(click, value); }
        public event EventHandler DoubleClick { add => Add(doubleClick, value); remove => Remove(doubleClick, value); }
        public event EventHandler Enter { add => Add(enter, value); remove => Remove(enter, value); }
        public event EventHandler Leave { add => Add(leave, value); remove => Remove(leave, value); }
        public event KeyEventHandler KeyDown { add => Add(keyDown, value); remove => Remove(keyDown, value); }
        public event KeyEventHandler KeyUp { add => Add(keyUp, value); remove => Remove(keyUp, value); }
        public event KeyPressEventHandler KeyPress { add => Add(keyPress, value); remove => Remove(keyPress, value); }
        public event KeyEventHandler EditorKeyDown { add => Add(editorKeyDown, value); remove => Remove(editorKeyDown, value); }
        public event MouseEventHandler MouseDown { add => Add(mouseDown, value); remove => Remove(mouseDown, value); }
        public event MouseEventHandler MouseUp { add => Add(mouseUp, value); remove => Remove(mouseUp, value); }
        public event MouseEventHandler MouseMove { add => Add(mouseMove, value); remove => Remove(mouseMove, value); }
        public event MouseEventHandler MouseWheel { add => Add(mouseWheel, value); remove => Remove(mouseWheel, value); }
        public event EventHandler MouseEnter { add => Add(mouseEnter, value); remove => Remove(mouseEnter, value); }
        public event EventHandler MouseLeave { add => Add(mouseLeave, value); remove => Remove(mouseLeave, value); }
        public event CancelEventHandler Validating { add => Add(validating, value); remove => Remove(validating, value); }
        public event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp { add => Add(queryAccessibilityHelp, value); remove => Remove(queryAccessibilityHelp, value); }

        protected object EventSender => (object)ownerEdit ?? this;
        protected T GetHandler<T>(object key) where T : class => Events[key] as T;

        protected internal virtual void RaiseEditValueChanged(EventArgs e) => RaiseEditValueChangedCore(e);
        protected virtual void RaiseEditValueChangedCore(EventArgs e) => GetHandler<EventHandler>(editValueChanged)?.Invoke(EventSender, e);
        protected internal virtual void RaiseEditValueChanging(ChangingEventArgs e) => GetHandler<ChangingEventHandler>(editValueChanging)?.Invoke(EventSender, e);
        protected internal virtual void RaiseCustomDisplayText(CustomDisplayTextEventArgs e) => GetHandler<CustomDisplayTextEventHandler>(customDisplayText)?.Invoke(EventSender, e);
        protected internal virtual void RaiseFormatEditValue(ConvertEditValueEventArgs e) => GetHandler<ConvertEditValueEventHandler>(formatEditValue)?.Invoke(EventSender, e);
        protected internal virtual void RaiseParseEditValue(ConvertEditValueEventArgs e) => GetHandler<ConvertEditValueEventHandler>(parseEditValue)?.Invoke(EventSender, e);
        protected internal virtual void RaiseClick(EventArgs e) => GetHandler<EventHandler>(click)?.Invoke(EventSender, e);
        protected internal virtual void RaiseDoubleClick(EventArgs e) => GetHandler<EventHandler>(doubleClick)?.Invoke(EventSender, e);
        protected internal virtual void RaiseEnter(EventArgs e) => GetHandler<EventHandler>(enter)?.Invoke(EventSender, e);
        protected internal virtual void RaiseLeave(EventArgs e) => GetHandler<EventHandler>(leave)?.Invoke(EventSender, e);
        protected internal virtual void RaiseKeyDown(KeyEventArgs e) => GetHandler<KeyEventHandler>(keyDown)?.Invoke(EventSender, e);
        protected internal virtual void RaiseKeyUp(KeyEventArgs e) => GetHandler<KeyEventHandler>(keyUp)?.Invoke(EventSender, e);
        protected internal virtual void RaiseKeyPress(KeyPressEventArgs e) => GetHandler<KeyPressEventHandler>(keyPress)?.Invoke(EventSender, e);
        protected internal virtual void RaiseEditorKeyDown(KeyEventArgs e) => GetHandler<KeyEventHandler>(editorKeyDown)?.Invoke(EventSender, e);
        protected internal virtual void RaiseMouseDown(MouseEventArgs e) => GetHandler<MouseEventHandler>(mouseDown)?.Invoke(EventSender, e);
        protected internal virtual void RaiseMouseUp(MouseEventArgs e) => GetHandler<MouseEventHandler>(mouseUp)?.Invoke(EventSender, e);
        protected internal virtual void RaiseMouseMove(MouseEventArgs e) => GetHandler<MouseEventHandler>(mouseMove)?.Invoke(EventSender, e);
        protected internal virtual void RaiseMouseWheel(MouseEventArgs e) => GetHandler<MouseEventHandler>(mouseWheel)?.Invoke(EventSender, e);
        protected internal virtual void RaiseMouseEnter(EventArgs e) => GetHandler<EventHandler>(mouseEnter)?.Invoke(EventSender, e);
        protected internal virtual void RaiseMouseLeave(EventArgs e) => GetHandler<EventHandler>(mouseLeave)?.Invoke(EventSender, e);
        protected internal virtual void RaiseValidating(CancelEventArgs e) => GetHandler<CancelEventHandler>(validating)?.Invoke(EventSender, e);
        protected internal virtual void RaiseQueryAccessibilityHelp(QueryAccessibilityHelpEventArgs e) => GetHandler<QueryAccessibilityHelpEventHandler>(queryAccessibilityHelp)?.Invoke(EventSender, e);

        /// <summary>Drops every handler (used before the settings of another item are copied in).</summary>
        public virtual void ResetEvents() => Events.Dispose();
        #endregion

        #region owner, init, update
        protected internal void SetOwnerEdit(BaseEdit edit)
        {
            if (ownerEdit == edit) return;
            ownerEdit = edit;
            OnOwnerEditChanged();
        }
        protected virtual void OnOwnerEditChanged() { }

        public virtual void BeginInit() => initCount++;
        public virtual void EndInit()
        {
            if (initCount == 0 || --initCount > 0) return;
            OnLoaded();
        }
        protected virtual void OnLoaded() { }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnPropertiesChanged(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }

        protected internal virtual void OnPropertiesChanged()
        {
            if (IsLockUpdate) return;
            GetHandler<EventHandler>(propertiesChanged)?.Invoke(this, EventArgs.Empty);
            ownerEdit?.OnPropertiesChanged();
        }
        protected virtual void OnAppearanceChanged() => ownerEdit?.OnPropertiesChanged();
        #endregion

        #region values and text
        protected internal virtual bool IsNullValue(object editValue) => editValue == null || editValue is DBNull;
        protected internal virtual bool IsNullInputAllowed => AllowNullInput != DefaultBoolean.False;
        public bool GetNullInputAllowed() => IsNullInputAllowed;
        public virtual bool IsNeededKey(Keys keyData) => false;
        public virtual bool IsActivateKey(Keys keyData) => false;

        /// <summary>The text shown for a value: FormatEditValue handlers, then the format, then CustomDisplayText handlers.</summary>
        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            var conv = new ConvertEditValueEventArgs(editValue);
            RaiseFormatEditValue(conv);
            var value = conv.Value;
            string text;
            if (conv.Handled && value is string s) text = s;
            else if (IsNullValue(value)) text = NullText;
            else text = (format ?? DisplayFormat).GetDisplayText(value);
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }
        public string GetDisplayText(object editValue) => GetDisplayText(DisplayFormat, editValue);

        /// <summary>Turns what the user entered into the edit value: ParseEditValue handlers first, then DoParseEditValue.</summary>
        protected internal virtual object ParseEditValueCore(object val)
        {
            var conv = new ConvertEditValueEventArgs(val);
            RaiseParseEditValue(conv);
            if (conv.Handled) return conv.Value;
            return DoParseEditValue(conv.Value, out _);
        }
        protected virtual object DoParseEditValue(object val, out bool handled)
        {
            handled = false;
            return val;
        }
        protected virtual object DoFormatEditValue(object val, out bool handled)
        {
            handled = false;
            return val;
        }
        #endregion

        #region copy, create
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            try
            {
                readOnly = item.readOnly; enabled = item.enabled; autoHeight = item.autoHeight; allowFocused = item.allowFocused; borderStyle = item.borderStyle;
                nullText = item.nullText; Tag = item.Tag; Name = item.Name;
                displayFormat.Assign(item.displayFormat); editFormat.Assign(item.editFormat);
                ExportMode = item.ExportMode; EditValueChangedFiringMode = item.EditValueChangedFiringMode; EditValueChangedDelay = item.EditValueChangedDelay;
                AllowHtmlDraw = item.AllowHtmlDraw; AllowMouseWheel = item.AllowMouseWheel; AccessibleName = item.AccessibleName; AccessibleDescription = item.AccessibleDescription;
                Appearance.Assign(item.Appearance); AppearanceDisabled.Assign(item.AppearanceDisabled); AppearanceFocused.Assign(item.AppearanceFocused); AppearanceReadOnly.Assign(item.AppearanceReadOnly);
                LookAndFeel.Assign(item.LookAndFeel); BestFitWidth = item.BestFitWidth; AllowNullInput = item.AllowNullInput;
                ContextMenu = item.ContextMenu; ContextMenuStrip = item.ContextMenuStrip;
                Events.AddHandlers(item.Events);
            }
            finally { EndUpdate(); }
        }

        public virtual object Clone()
        {
            var clone = (RepositoryItem)Activator.CreateInstance(GetType());
            clone.Assign(this);
            return clone;
        }

        /// <summary>Creates the editor registered under EditorTypeName and gives it a copy of these settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            var info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
            var edit = info != null ? info.CreateEditor() : new TextEdit();
            edit.Properties.Assign(this);
            return edit;
        }
        public virtual Size CalcBestSize(Graphics g, object editValue) => Size.Ceiling(g.MeasureString(GetDisplayText(editValue) + "W", Appearance.GetFont()));
        public virtual int GetBestWidth(Graphics g, object editValue) => CalcBestSize(g, editValue).Width;

        /// <summary>Hands the editor's settings to its design/serialization: nothing to do without a designer.</summary>
        public virtual void CreateDefaultButton() { }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) Collection?.Remove(this);
            base.Dispose(disposing);
        }
        public override string ToString() => Name ?? GetType().Name;
    }

    [ListBindable(false)]
    public partial class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItemCollection() { }
        public RepositoryItemCollection(EditorsRepositoryBase repository) { Repository = repository; }

        public EditorsRepositoryBase Repository { get; }
        public RepositoryItem this[int index] => (RepositoryItem)List[index];
        public RepositoryItem this[string name] { get { foreach (RepositoryItem i in List) if (i.Name == name) return i; return null; } }

        public event CollectionChangeEventHandler CollectionChanged;

        public int Add(RepositoryItem item) => List.Contains(item) ? List.IndexOf(item) : List.Add(item);
        public RepositoryItem Add(string editorName)
        {
            var item = EditorRegistrationInfo.Default.CreateRepositoryItem(editorName);
            if (item != null) Add(item);
            return item;
        }
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(RepositoryItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(RepositoryItem item) => List.Contains(item);
        public int IndexOf(RepositoryItem item) => List.IndexOf(item);
        public void Insert(int index, RepositoryItem item) => List.Insert(index, item);

        protected override void OnInsertComplete(int index, object value)
        {
            ((RepositoryItem)value).Collection = this;
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            if (((RepositoryItem)value).Collection == this) ((RepositoryItem)value).Collection = null;
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
        }
    }

    public partial class EditorsRepositoryBase : Component
    {
        public EditorsRepositoryBase() { Items = new RepositoryItemCollection(this); }
        public RepositoryItemCollection Items { get; }
        public virtual bool IsLoading => false;
    }

    /// <summary>A repository a form holds so several grids/controls share the same in-place editors.</summary>
    public partial class PersistentRepository : EditorsRepositoryBase, ISupportInitialize
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) : this() { container?.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The default in-place editors for value types: check box for bool, date editor for DateTime, spin editor for
    /// numbers, picture editor for images, a text editor otherwise.</summary>
    public partial class DefaultEditorsRepository : EditorsRepositoryBase
    {
        public enum DefaultEditor { TextEdit, CheckEdit, DateEdit, SpinEdit, PictureEdit, ImageEdit, MemoEdit, TimeSpanEdit }

        public DefaultEditorsRepository() { }

        protected virtual RepositoryItem CreateDefaultTextEdit() => new RepositoryItemTextEdit();
        protected virtual RepositoryItem CreateDefaultCheckEdit() => new RepositoryItemCheckEdit();
        protected virtual RepositoryItem CreateDefaultDateEdit() => new RepositoryItemDateEdit();
        protected virtual RepositoryItem CreateDefaultSpinEdit() => new RepositoryItemSpinEdit();
        protected virtual RepositoryItem CreateDefaultPictureEdit() => new RepositoryItemPictureEdit();
        protected virtual RepositoryItem CreateDefaultMemoEdit() => new RepositoryItemMemoEdit();

        protected virtual RepositoryItem GetRepositoryItem(DefaultEditor type)
        {
            switch (type)
            {
                case DefaultEditor.CheckEdit: return CreateDefaultCheckEdit();
                case DefaultEditor.DateEdit: return CreateDefaultDateEdit();
                case DefaultEditor.SpinEdit: return CreateDefaultSpinEdit();
                case DefaultEditor.PictureEdit: case DefaultEditor.ImageEdit: return CreateDefaultPictureEdit();
                case DefaultEditor.MemoEdit: return CreateDefaultMemoEdit();
                default: return CreateDefaultTextEdit();
            }
        }
        protected virtual RepositoryItem GetRepositoryItem(DefaultEditor type, Type valueType) => GetRepositoryItem(type);
        protected virtual RepositoryItem GetRepositoryItem(DefaultEditor type, Type valueType, object annotationKey) => GetRepositoryItem(type, valueType);
        protected virtual RepositoryItem GetRepositoryItem(System.ComponentModel.DataAnnotations.DataType type, Type valueType, object annotationKey)
        {
            switch (type)
            {
                case System.ComponentModel.DataAnnotations.DataType.Date:
                case System.ComponentModel.DataAnnotations.DataType.DateTime: return GetRepositoryItem(DefaultEditor.DateEdit, valueType, annotationKey);
                case System.ComponentModel.DataAnnotations.DataType.MultilineText: return GetRepositoryItem(DefaultEditor.MemoEdit, valueType, annotationKey);
                case System.ComponentModel.DataAnnotations.DataType.ImageUrl: return GetRepositoryItem(DefaultEditor.PictureEdit, valueType, annotationKey);
                default: return GetRepositoryItem(valueType, null, annotationKey);
            }
        }
        protected virtual RepositoryItem GetRepositoryItem(Type valueType, Type customType, object annotationKey)
        {
            var t = Nullable.GetUnderlyingType(valueType ?? typeof(string)) ?? valueType ?? typeof(string);
            if (t == typeof(bool)) return GetRepositoryItem(DefaultEditor.CheckEdit, t, annotationKey);
            if (t == typeof(DateTime)) return GetRepositoryItem(DefaultEditor.DateEdit, t, annotationKey);
            if (t == typeof(Image) || t == typeof(byte[])) return GetRepositoryItem(DefaultEditor.PictureEdit, t, annotationKey);
            if (t == typeof(int) || t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(long) || t == typeof(short) || t == typeof(byte))
                return GetRepositoryItem(DefaultEditor.SpinEdit, t, annotationKey);
            return GetRepositoryItem(DefaultEditor.TextEdit, t, annotationKey);
        }
        public virtual RepositoryItem GetRepositoryItem(Type type) => GetRepositoryItem(type, (Type)null, null);
        public virtual RepositoryItem GetRepositoryItem(Type type, DevExpress.Data.Utils.AnnotationAttributes annotationAttributes) =>
            GetRepositoryItem(type, annotationAttributes, annotationAttributes?.DataType);
        public virtual RepositoryItem GetRepositoryItem(Type type, DevExpress.Data.Utils.AnnotationAttributes annotationAttributes, System.ComponentModel.DataAnnotations.DataType? dataType) =>
            dataType.HasValue ? GetRepositoryItem(dataType.Value, type, annotationAttributes) : GetRepositoryItem(type, null, annotationAttributes);
        public RepositoryItem DefaultEditorItem => GetRepositoryItem(typeof(string));
    }
}
