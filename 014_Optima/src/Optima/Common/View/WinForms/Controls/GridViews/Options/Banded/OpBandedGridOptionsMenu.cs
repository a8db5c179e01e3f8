/*
 * Extends the grid menu options with a master switch that turns off the column, footer and group
 * panel menus, and with five captions for the add, serial add, edit, delete and preview menu
 * items. At runtime each caption falls back to a resource text when left empty. In design mode a
 * caption stores and returns an empty string for the resource default, so only custom captions are
 * kept. Once DisableDefaultMenu is true, the three Enable overrides ignore writes, so those menus
 * stay off until the flag is cleared and they are enabled again.
 */
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using Optima.Common.View.WinForms.ViewResources;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Banded {
    public class OpBandedGridOptionsMenu : GridOptionsMenu {
        /// <summary>
        /// The Enable setters read this field directly, and Assign writes it directly, bypassing
        /// the DisableDefaultMenu setter.
        /// </summary>
        private bool disableDefaultMenu;
        private string addMenuItemCaption;
        private string addSerialMenuItemCaption;
        private string editMenuItemCaption;
        private string deleteMenuItemCaption;
        private string previewMenuItemCaption;
        public OpBandedGridOptionsMenu() {
            DisableDefaultMenu = false;
            AddMenuItemCaption = string.Empty;
            AddSerialMenuItemCaption = string.Empty;
            EditMenuItemCaption = string.Empty;
            DeleteMenuItemCaption = string.Empty;
            PreviewMenuItemCaption = string.Empty;
        }
        [XtraSerializableProperty, NotifyParentProperty(true), DefaultValue(false), Description("Czy domyślnie wyświetlane menu na być widoczne"), RefreshProperties(RefreshProperties.Repaint)]
        public virtual bool DisableDefaultMenu {
            get { return disableDefaultMenu; }
            // The three menus are switched off before the field is updated, because once the field
            // is true the Enable setters drop every write. Clearing the flag does not turn the
            // menus back on.
            set {
                if (value) {
                    EnableColumnMenu = false;
                    EnableFooterMenu = false;
                    EnableGroupPanelMenu = false;
                }
                disableDefaultMenu = value;
            }
        }
        public override bool EnableColumnMenu {
            get { return base.EnableColumnMenu; }
            // Writes are dropped silently while the default menu is disabled, and the getter still
            // returns the base value.
            set {
                if (!disableDefaultMenu)
                    base.EnableColumnMenu = value;
            }
        }
        public override bool EnableFooterMenu {
            get { return base.EnableFooterMenu; }
            set {
                if (!disableDefaultMenu)
                    base.EnableFooterMenu = value;
            }
        }
        public override bool EnableGroupPanelMenu {
            get { return base.EnableGroupPanelMenu; }
            set {
                if (!disableDefaultMenu)
                    base.EnableGroupPanelMenu = value;
            }
        }
        [DefaultValue(""), Localizable(true)]
        public string AddMenuItemCaption {
            // At runtime, a null or empty stored caption yields OpGridViewResources.Add. In design
            // mode the raw stored value is returned, so the designer sees the empty default.
            get {
                if (DesignModeCheck.DesignMode) return addMenuItemCaption;
                return string.IsNullOrEmpty(addMenuItemCaption) ? OpGridViewResources.Add : addMenuItemCaption;
            }
            // In design mode, a value equal to the resource text is stored as empty. For example,
            // entering exactly the Add resource text leaves an empty caption that matches
            // DefaultValue and follows the resource at runtime. At runtime any value, including
            // null, is stored as given.
            set {
                if (DesignModeCheck.DesignMode && value == OpGridViewResources.Add)
                    addMenuItemCaption = string.Empty;
                else
                    addMenuItemCaption = value;
            }
        }
        [DefaultValue(""), Localizable(true)]
        public string AddSerialMenuItemCaption {
            get {
                if (DesignModeCheck.DesignMode) return addSerialMenuItemCaption;
                return string.IsNullOrEmpty(addSerialMenuItemCaption) ? OpGridViewResources.AddSerial : addSerialMenuItemCaption;
            }
            set {
                if (DesignModeCheck.DesignMode && value == OpGridViewResources.AddSerial)
                    addSerialMenuItemCaption = string.Empty;
                else
                    addSerialMenuItemCaption = value;
            }
        }
        [DefaultValue(""), Localizable(true)]
        public string EditMenuItemCaption {
            get {
                if (DesignModeCheck.DesignMode) return editMenuItemCaption;
                return string.IsNullOrEmpty(editMenuItemCaption) ? OpGridViewResources.Edit : editMenuItemCaption;
            }
            set {
                if (DesignModeCheck.DesignMode && value == OpGridViewResources.Edit)
                    editMenuItemCaption = string.Empty;
                else
                    editMenuItemCaption = value;
            }
        }
        [DefaultValue(""), Localizable(true)]
        public string DeleteMenuItemCaption {
            get {
                if (DesignModeCheck.DesignMode) return deleteMenuItemCaption;
                return string.IsNullOrEmpty(deleteMenuItemCaption) ? OpGridViewResources.Delete : deleteMenuItemCaption;
            }
            set {
                if (DesignModeCheck.DesignMode && value == OpGridViewResources.Delete)
                    deleteMenuItemCaption = string.Empty;
                else
                    deleteMenuItemCaption = value;
            }
        }
        [DefaultValue(""), Localizable(true)]
        public string PreviewMenuItemCaption {
            get {
                if (DesignModeCheck.DesignMode) return previewMenuItemCaption;
                return string.IsNullOrEmpty(previewMenuItemCaption) ? OpGridViewResources.Preview : previewMenuItemCaption;
            }
            set {
                if (DesignModeCheck.DesignMode && value == OpGridViewResources.Preview)
                    previewMenuItemCaption = string.Empty;
                else
                    previewMenuItemCaption = value;
            }
        }
        /// <summary>
        /// After the base options, copies the source's flag and captions only when the source is
        /// also OpBandedGridOptionsMenu. The flag is written to the field, so the setter's
        /// switching off of the three menus does not run here. Captions are read through the source
        /// getters, so at runtime an empty source caption arrives as the resolved resource text and
        /// is stored that way.
        /// </summary>
        public override void Assign(BaseOptions options) {
            BeginUpdate();
            try {
                base.Assign(options);
                var opinfo = options as OpBandedGridOptionsMenu;
                if (opinfo == null) return;
                disableDefaultMenu = opinfo.DisableDefaultMenu;
                AddMenuItemCaption = opinfo.AddMenuItemCaption;
                EditMenuItemCaption = opinfo.EditMenuItemCaption;
                DeleteMenuItemCaption = opinfo.DeleteMenuItemCaption;
                PreviewMenuItemCaption = opinfo.PreviewMenuItemCaption;
                AddSerialMenuItemCaption = opinfo.AddSerialMenuItemCaption;
            } finally { EndUpdate(); }
        }
    }
}
