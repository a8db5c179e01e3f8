// Stands in for the editors' localizer (DevExpress.XtraEditors.Controls.Localizer, StringId) and the text-menu item DXMenuItemTextEdit.
using System;
using System.Drawing;
using DevExpress.Utils.Localization;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors.Controls
{
    public enum StringId
    {
        None, TextEditMenuUndo, TextEditMenuCut, TextEditMenuCopy, TextEditMenuPaste, TextEditMenuDelete, TextEditMenuSelectAll,
        InvalidValueText, OK, Cancel, Apply, CheckChecked, CheckUnchecked, CheckIndeterminate, DateEditToday, DateEditClear, LookUpEditValueIsNull,
        CaptionError, PictureEditMenuCut, PictureEditMenuCopy, PictureEditMenuPaste, PictureEditMenuDelete, PictureEditMenuLoad, PictureEditMenuSave,
        XtraMessageBoxOkButtonText, XtraMessageBoxCancelButtonText, XtraMessageBoxYesButtonText, XtraMessageBoxNoButtonText,
        XtraMessageBoxAbortButtonText, XtraMessageBoxRetryButtonText, XtraMessageBoxIgnoreButtonText
    }

    public partial class Localizer : XtraLocalizer<StringId>
    {
        private static Localizer active;
        public static Localizer Active { get => active ?? (active = CreateDefaultLocalizer()); set => active = value; }
        public static Localizer CreateDefaultLocalizer() => new Localizer();

        protected override void PopulateStringTable()
        {
            base.PopulateStringTable();
            // Only these IDs get text in this stub, while the DevExpress localizer supplies
            // English text for every StringId, including CaptionError, the check states and the
            // message box buttons.
            AddString(StringId.TextEditMenuUndo, "&Undo"); AddString(StringId.TextEditMenuCut, "Cu&t"); AddString(StringId.TextEditMenuCopy, "&Copy");
            AddString(StringId.TextEditMenuPaste, "&Paste"); AddString(StringId.TextEditMenuDelete, "&Delete"); AddString(StringId.TextEditMenuSelectAll, "Select &All");
            AddString(StringId.InvalidValueText, "Invalid Value"); AddString(StringId.OK, "OK"); AddString(StringId.Cancel, "Cancel");
            AddString(StringId.DateEditToday, "Today"); AddString(StringId.DateEditClear, "Clear");
        }
    }

    /// <summary>A text editor menu item whose caption comes from the localizer.</summary>
    public partial class DXMenuItemTextEdit : DXMenuItem
    {
        public DXMenuItemTextEdit(StringId id, EventHandler click, Image image) : base(Localizer.Active.GetLocalizedString(id), click, image) { StringId = id; }
        public DXMenuItemTextEdit(StringId id, EventHandler click, Image image, Image imageDisabled) : base(Localizer.Active.GetLocalizedString(id), click, image, imageDisabled) { StringId = id; }
        public StringId StringId { get; }
    }
}
