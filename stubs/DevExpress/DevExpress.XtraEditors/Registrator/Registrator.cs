// Stands in for DevExpress.XtraEditors.Registrator: the table of editor kinds (name -> editor type, settings type, view info, painter).
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Registrator
{
    public enum EditImageIndexes
    {
        BaseEdit, TextEdit, ButtonEdit, ComboBoxEdit, CheckEdit, DateEdit, SpinEdit, CalcEdit, LookUpEdit, MemoEdit, MemoExEdit, PictureEdit, ImageEdit,
        HyperLinkEdit, PopupContainerEdit, ImageComboBoxEdit, MRUEdit, RadioGroup, ProgressBar, TimeEdit, ColorEdit, FontEdit, TextBox, GridLookUpEdit,
        TrackBar, ZoomTrackBar, CheckedComboBoxEdit, ToggleSwitch
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
        public string RegisterMethodName { get; }
    }

    public partial class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, EditImageIndexes.TextEdit) { }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, EditImageIndexes imageIndex)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, imageIndex, null) { }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, EditImageIndexes imageIndex, Type accessibleType)
        {
            Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType; Painter = painter;
            DesignTimeVisible = designTimeVisible; ImageIndex = imageIndex; AccessibleType = accessibleType;
        }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, System.Drawing.Image image, Type accessibleType)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, EditImageIndexes.TextEdit, accessibleType) { Image = image; }

        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type RepositoryType => PropertiesType;
        public Type ViewInfoType { get; }
        public BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public EditImageIndexes ImageIndex { get; }
        public Type AccessibleType { get; }
        public System.Drawing.Image Image { get; }
        public bool AllowInplaceEditing { get; set; } = true;

        public virtual BaseEdit CreateEditor() => (BaseEdit)Activator.CreateInstance(EditorType);
        public virtual RepositoryItem CreateRepositoryItem() => (RepositoryItem)Activator.CreateInstance(PropertiesType);
        public virtual BaseEditViewInfo CreateViewInfo(RepositoryItem item)
        {
            if (ViewInfoType == null) return new BaseEditViewInfo(item);
            var ctor = ViewInfoType.GetConstructor(new[] { typeof(RepositoryItem) });
            return ctor != null ? (BaseEditViewInfo)ctor.Invoke(new object[] { item }) : (BaseEditViewInfo)Activator.CreateInstance(ViewInfoType);
        }
    }

    public partial class EditorClassInfoCollection : CollectionBase
    {
        private readonly Dictionary<string, EditorClassInfo> byName = new Dictionary<string, EditorClassInfo>(StringComparer.Ordinal);

        public EditorClassInfo this[int index] => (EditorClassInfo)List[index];
        public EditorClassInfo this[string name] => name != null && byName.TryGetValue(name, out var i) ? i : null;

        /// <summary>Registers an editor kind; a later registration under the same name replaces the earlier one.</summary>
        public int Add(EditorClassInfo info)
        {
            if (byName.TryGetValue(info.Name, out var old)) List.Remove(old);
            byName[info.Name] = info;
            return List.Add(info);
        }
        public void Remove(EditorClassInfo info) { if (List.Contains(info)) { List.Remove(info); byName.Remove(info.Name); } }
        public bool Contains(string name) => byName.ContainsKey(name);
        public int IndexOf(string name) => name != null && byName.TryGetValue(name, out var i) ? List.IndexOf(i) : -1;
        protected override void OnClearComplete() => byName.Clear();
    }

    public partial class EditorRegistrationInfo
    {
        private static EditorRegistrationInfo defaultInfo;

        public static EditorRegistrationInfo Default
        {
            get
            {
                if (defaultInfo == null)
                {
                    defaultInfo = new EditorRegistrationInfo();
                    defaultInfo.RegisterDefaultEditors();
                }
                return defaultInfo;
            }
        }

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        public RepositoryItem CreateRepositoryItem(string editorName) => Editors[editorName]?.CreateRepositoryItem();

        private void Register(string name, Type editor, Type properties, Type viewInfo, BaseEditPainter painter, EditImageIndexes image) =>
            Editors.Add(new EditorClassInfo(name, editor, properties, viewInfo, painter, true, image));

        protected virtual void RegisterDefaultEditors()
        {
            Register("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), typeof(TextEditViewInfo), new TextEditPainter(), EditImageIndexes.TextEdit);
            Register("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.ButtonEdit);
            Register("PopupContainerEdit", typeof(PopupContainerEdit), typeof(RepositoryItemPopupContainerEdit), typeof(PopupContainerEditViewInfo), new ButtonEditPainter(), EditImageIndexes.PopupContainerEdit);
            Register("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox), typeof(ComboBoxViewInfo), new ButtonEditPainter(), EditImageIndexes.ComboBoxEdit);
            Register("MRUEdit", typeof(MRUEdit), typeof(RepositoryItemMRUEdit), typeof(MRUEditViewInfo), new ButtonEditPainter(), EditImageIndexes.MRUEdit);
            Register("ImageComboBoxEdit", typeof(ImageComboBoxEdit), typeof(RepositoryItemImageComboBox), typeof(ImageComboBoxEditViewInfo), new ButtonEditPainter(), EditImageIndexes.ImageComboBoxEdit);
            Register("LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit), typeof(LookUpEditViewInfo), new ButtonEditPainter(), EditImageIndexes.LookUpEdit);
            Register("DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit), typeof(DateEditViewInfo), new ButtonEditPainter(), EditImageIndexes.DateEdit);
            Register("TimeEdit", typeof(TimeEdit), typeof(RepositoryItemTimeEdit), typeof(BaseSpinEditViewInfo), new ButtonEditPainter(), EditImageIndexes.TimeEdit);
            Register("SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit), typeof(BaseSpinEditViewInfo), new ButtonEditPainter(), EditImageIndexes.SpinEdit);
            Register("CalcEdit", typeof(CalcEdit), typeof(RepositoryItemCalcEdit), typeof(CalcEditViewInfo), new ButtonEditPainter(), EditImageIndexes.CalcEdit);
            Register("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit), typeof(MemoEditViewInfo), new TextEditPainter(), EditImageIndexes.MemoEdit);
            Register("MemoExEdit", typeof(MemoExEdit), typeof(RepositoryItemMemoExEdit), typeof(MemoExEditViewInfo), new ButtonEditPainter(), EditImageIndexes.MemoExEdit);
            Register("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), EditImageIndexes.CheckEdit);
            Register("CheckedComboBoxEdit", typeof(CheckedComboBoxEdit), typeof(RepositoryItemCheckedComboBoxEdit), typeof(PopupContainerEditViewInfo), new ButtonEditPainter(), EditImageIndexes.CheckedComboBoxEdit);
            Register("RadioGroup", typeof(RadioGroup), typeof(RepositoryItemRadioGroup), typeof(RadioGroupViewInfo), new RadioGroupPainter(), EditImageIndexes.RadioGroup);
            Register("PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit), typeof(PictureEditViewInfo), new PictureEditPainter(), EditImageIndexes.PictureEdit);
            Register("HyperLinkEdit", typeof(HyperLinkEdit), typeof(RepositoryItemHyperLinkEdit), typeof(HyperLinkEditViewInfo), new ButtonEditPainter(), EditImageIndexes.HyperLinkEdit);
            Register("ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar), typeof(ProgressBarViewInfo), new ProgressBarPainter(), EditImageIndexes.ProgressBar);
            Register("ColorEdit", typeof(ColorEdit), typeof(RepositoryItemColorEdit), typeof(ColorEditViewInfo), new ColorEditPainter(), EditImageIndexes.ColorEdit);
            Register("FontEdit", typeof(FontEdit), typeof(RepositoryItemFontEdit), typeof(ComboBoxViewInfo), new ButtonEditPainter(), EditImageIndexes.FontEdit);
            // This stub registers ZoomTrackBarControl with the base BaseEditViewInfo and
            // BaseEditPainter. The library registers it with its own zoom track bar view info and
            // painter, so code here does not get the library's track bar layout or drawing.
            Register("ZoomTrackBarControl", typeof(ZoomTrackBarControl), typeof(RepositoryItemZoomTrackBar), typeof(BaseEditViewInfo), new BaseEditPainter(), EditImageIndexes.ZoomTrackBar);
        }
    }
}
