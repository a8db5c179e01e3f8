/*
 * Extends the DevExpress grid menu options with three groups of settings. The first is a master
 * switch that shuts off the column, footer and group-panel context menus. The second is four
 * permissions for select-all, unselect-all, invert-selection and single-select. The third is six
 * localizable captions for add, add serial, edit, delete, preview and select items.
 * DisableDefaultMenu and the three Enable*Menu overrides share the disableDefaultMenu field: while
 * it is set, writes to those menus are ignored. A caption stored as an empty string means "use the
 * resource text". At run time the getter substitutes the text from OpGridViewResources; in design
 * mode it returns the raw stored value. Assign copies every setting from another instance inside
 * BeginUpdate/EndUpdate.
 */
using System.ComponentModel;
using System.Diagnostics;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.ViewResources;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    public abstract class OpGridOptionsMenuBase : GridOptionsMenu
    {
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XtraSerializableProperty]
        [NotifyParentProperty(true)]
        [Description("Czy domyślnie wyświetlane menu na być widoczne")]
        public virtual bool DisableDefaultMenu
        {
            get => disableDefaultMenu;
            // The order matters. The three menus are switched off before the flag is stored,
            // because once disableDefaultMenu is true the overrides below drop every write.
            // Setting false does not switch the menus back on: they stay off until each one is set
            // to true again.
            set
            {
                if (value)
                {
                    EnableColumnMenu = false;
                    EnableFooterMenu = false;
                    EnableGroupPanelMenu = false;
                }

                disableDefaultMenu = value;
            }
        }

        public override bool EnableColumnMenu
        {
            get => base.EnableColumnMenu;
            set
            {
                // While the master switch is on, any write is ignored, including a write of true,
                // and the base value stays as it was.
                if (!disableDefaultMenu) base.EnableColumnMenu = value;
            }
        }

        public override bool EnableFooterMenu
        {
            get => base.EnableFooterMenu;
            set
            {
                if (!disableDefaultMenu) base.EnableFooterMenu = value;
            }
        }

        public override bool EnableGroupPanelMenu
        {
            get => base.EnableGroupPanelMenu;
            set
            {
                if (!disableDefaultMenu) base.EnableGroupPanelMenu = value;
            }
        }

        [DefaultValue(true)]
        [Description("Gets or sets if end user can use select all option and CTRL+A key")]
        public bool AllowSelectAll
        {
            get => allowSelectAll;
            set => allowSelectAll = value;
        }

        [DefaultValue(true)]
        [Description("Gets or sets if end user can use unselect all option and CTRL+O key")]
        public bool AllowUnselectAll
        {
            get => allowUnselectAll;
            set => allowUnselectAll = value;
        }

        [DefaultValue(true)]
        [Description("Gets or sets if end user can use invert selection option and CTRL+R key")]
        public bool AllowInvertSelection
        {
            get => allowInvertSelection;
            set => allowInvertSelection = value;
        }

        [Description("Gets or sets if end user can use select option and SPACE key")]
        [DefaultValue(true)]
        public bool AllowSingleSelection
        {
            get => allowSingleSelection;
            set => allowSingleSelection = value;
        }

        [Localizable(true)]
        [DefaultValue("")]
        public string AddMenuItemCaption
        {
            // At run time, a null or empty stored caption falls back to the resource text; in
            // design mode the stored value is returned even when empty. In the setter, a value
            // equal to the resource text is stored as empty when in design mode. This way the
            // designer never records the resource text, and the caption keeps following the
            // resource. At run time every value is stored as given; for example, setting "" later
            // reads back as OpGridViewResources.Add.
            get => DesignModeCheck.DesignMode || !string.IsNullOrEmpty(addMenuItemText)
                ? addMenuItemText
                : OpGridViewResources.Add;
            set => addMenuItemText = DesignModeCheck.DesignMode && value == OpGridViewResources.Add
                ? string.Empty
                : value;
        }

        [Localizable(true)]
        [DefaultValue("")]
        public string AddSerialMenuItemCaption
        {
            // Same fallback and design-mode rules as AddMenuItemCaption, using the AddSerial
            // resource.
            get => DesignModeCheck.DesignMode || !string.IsNullOrEmpty(addSerialMenuItemText)
                ? addSerialMenuItemText
                : OpGridViewResources.AddSerial;
            set => addSerialMenuItemText = DesignModeCheck.DesignMode && value == OpGridViewResources.AddSerial
                ? string.Empty
                : value;
        }

        [Localizable(true)]
        [DefaultValue("")]
        public string EditMenuItemCaption
        {
            // Same fallback and design-mode rules as AddMenuItemCaption, using the Edit resource.
            get => DesignModeCheck.DesignMode || !string.IsNullOrEmpty(editMenuItemText)
                ? editMenuItemText
                : OpGridViewResources.Edit;
            set => editMenuItemText = DesignModeCheck.DesignMode && value == OpGridViewResources.Edit
                ? string.Empty
                : value;
        }

        [Localizable(true)]
        [DefaultValue("")]
        public string DeleteMenuItemCaption
        {
            // Same fallback and design-mode rules as AddMenuItemCaption, using the Delete
            // resource.
            get => DesignModeCheck.DesignMode || !string.IsNullOrEmpty(deleteMenuItemText)
                ? deleteMenuItemText
                : OpGridViewResources.Delete;
            set => deleteMenuItemText = DesignModeCheck.DesignMode && value == OpGridViewResources.Delete
                ? string.Empty
                : value;
        }

        [Localizable(true)]
        [DefaultValue("")]
        public string PreviewMenuItemCaption
        {
            // Same fallback and design-mode rules as AddMenuItemCaption, using the Preview
            // resource.
            get => DesignModeCheck.DesignMode || !string.IsNullOrEmpty(previewMenuItemText)
                ? previewMenuItemText
                : OpGridViewResources.Preview;
            set => previewMenuItemText = DesignModeCheck.DesignMode && value == OpGridViewResources.Preview
                ? string.Empty
                : value;
        }

        [Localizable(true)]
        [DefaultValue("")]
        public string SelectMenuItemCaption
        {
            // Same fallback and design-mode rules as AddMenuItemCaption, using the Select
            // resource.
            get => DesignModeCheck.DesignMode || !string.IsNullOrEmpty(selectMenuItemText)
                ? selectMenuItemText
                : OpGridViewResources.Select;
            set => selectMenuItemText = DesignModeCheck.DesignMode && value == OpGridViewResources.Select
                ? string.Empty
                : value;
        }

        private bool disableDefaultMenu;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool allowSelectAll, allowUnselectAll, allowInvertSelection, allowSingleSelection;

        /// <summary>
        /// An empty string in any of these fields means the matching caption getter returns
        /// resource text at run time.
        /// </summary>
        private string addMenuItemText,
            addSerialMenuItemText,
            editMenuItemText,
            deleteMenuItemText,
            previewMenuItemText,
            selectMenuItemText;

        /// <summary>
        /// The initial values match the DefaultValue attributes: the master switch is off, all four
        /// selection permissions are on, and all captions are empty.
        /// </summary>
        protected OpGridOptionsMenuBase()
        {
            disableDefaultMenu = false;
            allowSelectAll = true;
            allowUnselectAll = true;
            allowInvertSelection = true;
            allowSingleSelection = true;
            addMenuItemText = string.Empty;
            addSerialMenuItemText = string.Empty;
            editMenuItemText = string.Empty;
            deleteMenuItemText = string.Empty;
            previewMenuItemText = string.Empty;
            selectMenuItemText = string.Empty;
        }

        /// <summary>
        /// The master switch is copied straight to its field, so the setter's step that turns off
        /// the three menus does not run here. The menu states come from base.Assign instead. The
        /// captions are read through the source's getters: at run time an empty source caption is
        /// returned as resource text, and that text is then stored explicitly in this instance.
        /// </summary>
        public override void Assign(BaseOptions options)
        {
            BeginUpdate();
            try
            {
                base.Assign(options);
                var opGridOptionsMenu = options as OpGridOptionsMenuBase;
                if (opGridOptionsMenu != null)
                {
                    disableDefaultMenu = opGridOptionsMenu.DisableDefaultMenu;
                    AddMenuItemCaption = opGridOptionsMenu.AddMenuItemCaption;
                    EditMenuItemCaption = opGridOptionsMenu.EditMenuItemCaption;
                    DeleteMenuItemCaption = opGridOptionsMenu.DeleteMenuItemCaption;
                    PreviewMenuItemCaption = opGridOptionsMenu.PreviewMenuItemCaption;
                    AddSerialMenuItemCaption = opGridOptionsMenu.AddSerialMenuItemCaption;
                    SelectMenuItemCaption = opGridOptionsMenu.SelectMenuItemCaption;
                    AllowSelectAll = opGridOptionsMenu.AllowSelectAll;
                    AllowUnselectAll = opGridOptionsMenu.AllowUnselectAll;
                    AllowInvertSelection = opGridOptionsMenu.AllowInvertSelection;
                    AllowSingleSelection = opGridOptionsMenu.AllowSingleSelection;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
