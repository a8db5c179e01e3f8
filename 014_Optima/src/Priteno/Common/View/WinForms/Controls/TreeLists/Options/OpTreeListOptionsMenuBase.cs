/*
 * Menu options for the custom tree list. A master switch turns the column and footer menus off and
 * then locks them. Further flags switch selection commands on or off, and five captions label the
 * add, add-serial, edit, delete and preview entries with a fallback to localized resource text.
 * Captions are stored empty by default: at runtime an empty caption means the resource text is
 * used, while the designer sees the raw stored value, so only custom text ends up in designer
 * code. The auto-filter-row menu item is hidden by default.
 */
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.XtraTreeList;
using Priteno.Common.View.WinForms.ViewResources;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsMenuBase : TreeListOptionsMenu
    {
        private bool _disableDefaultMenu;
        private bool _allowSelectAll;
        private bool _allowUnSelectAll;
        private bool _allowInvertSelection;
        private bool _allowSingleSelection;
        private string _addItemCaption;
        private string _addSerialItemCaption;
        private string _editItemCaption;
        private string _deleteItemCaption;
        private string _previewItemCaption;
        /// <summary>
        /// Selection commands start allowed and every caption starts empty, so resource text is
        /// used at runtime. ShowAutoFilterRowItem is turned off to match its declared default.
        /// </summary>
        public OpTreeListOptionsMenuBase()
        {
            _disableDefaultMenu = false;
            _allowSelectAll = true;
            _allowUnSelectAll = true;
            _allowInvertSelection = true;
            _allowSingleSelection = true;
            _addItemCaption = string.Empty;
            _addSerialItemCaption = string.Empty;
            _editItemCaption = string.Empty;
            _deleteItemCaption = string.Empty;
            _previewItemCaption = string.Empty;
            ShowAutoFilterRowItem = false;
        }

        /// <summary>
        /// Setting true first turns both menus off and only then sets the flag. In the reverse
        /// order, the two overridden setters would see the flag and drop the writes. Setting false
        /// only unlocks the menus; they stay off until EnableColumnMenu or EnableFooterMenu is set
        /// again.
        /// </summary>
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        public virtual bool DisableDefaultMenu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _disableDefaultMenu; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value)
                {
                    EnableColumnMenu = false;
                    EnableFooterMenu = false;
                }
                _disableDefaultMenu = value;
            }
        }

        [DefaultValue(false)]
        public override bool ShowAutoFilterRowItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.ShowAutoFilterRowItem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.ShowAutoFilterRowItem = value;
            }
        }

        /// <summary>
        /// While DisableDefaultMenu is true, writes are ignored silently; the getter always reports
        /// the base value.
        /// </summary>
        public override bool EnableColumnMenu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.EnableColumnMenu;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_disableDefaultMenu)
                    return;

                base.EnableColumnMenu = value;
            }
        }

        public override bool EnableFooterMenu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.EnableFooterMenu;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_disableDefaultMenu)
                    return;

                base.EnableFooterMenu = value;
            }
        }

        /// <summary>
        /// This and the next three selection flags are plain stored values with no notification;
        /// the key shortcuts named in their descriptions are handled by code that reads them.
        /// </summary>
        [Description("Gets or sets if end user can use select all option and CTRL+A key")]
        [DefaultValue(true)]
        public bool AllowSelectAll
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowSelectAll; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _allowSelectAll = value; }
        }

        [Description("Gets or sets if end user can use unselect all option and CTRL+O key")]
        [DefaultValue(true)]
        public bool AllowUnselectAll
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowUnSelectAll; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowUnSelectAll = value;
            }
        }

        [Description("Gets or sets if end user can use invert selection option and CTRL+R key")]
        [DefaultValue(true)]
        public bool AllowInvertSelection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowInvertSelection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowInvertSelection = value;
            }
        }

        [Description("Gets or sets if end user can use select option and SPACE key")]
        [DefaultValue(true)]
        public bool AllowSingleSelection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowSingleSelection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowSingleSelection = value;
            }
        }

        /// <summary>
        /// At runtime the getter returns the stored text when it is non-empty, otherwise
        /// OpTreeListResources.Add; null and "" both fall back. In the designer it returns the raw
        /// stored value. A design-time value equal to the resource text is stored as "", so the
        /// caption keeps following the resource. Runtime values are stored as given.
        /// </summary>
        [Localizable(true)]
        [DefaultValue("")]
        public string AddMenuItemCaption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DesignModeCheck.DesignMode || !string.IsNullOrEmpty(_addItemCaption) ? _addItemCaption : OpTreeListResources.Add; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _addItemCaption = DesignModeCheck.DesignMode && value == OpTreeListResources.Add ? string.Empty : value; }
        }

        /// <summary>
        /// Same scheme as AddMenuItemCaption, with OpTreeListResources.AddSerial as the fallback.
        /// </summary>
        [Localizable(true)]
        [DefaultValue("")]
        public string AddSerialMenuItemCaption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DesignModeCheck.DesignMode || !string.IsNullOrEmpty(_addSerialItemCaption) ? _addSerialItemCaption : OpTreeListResources.AddSerial; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _addSerialItemCaption = DesignModeCheck.DesignMode && value == OpTreeListResources.AddSerial ? string.Empty : value; }
        }

        /// <summary>
        /// Same scheme as AddMenuItemCaption, with OpTreeListResources.Edit as the fallback.
        /// </summary>
        [Localizable(true)]
        [DefaultValue("")]
        public string EditMenuItemCaption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DesignModeCheck.DesignMode || !string.IsNullOrEmpty(_editItemCaption) ? _editItemCaption : OpTreeListResources.Edit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _editItemCaption = DesignModeCheck.DesignMode && value == OpTreeListResources.Edit ? string.Empty : value; }
        }

        /// <summary>
        /// Same scheme as AddMenuItemCaption, with OpTreeListResources.Delete as the fallback.
        /// </summary>
        [Localizable(true)]
        [DefaultValue("")]
        public string DeleteMenuItemCaption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DesignModeCheck.DesignMode || !string.IsNullOrEmpty(_deleteItemCaption) ? _deleteItemCaption : OpTreeListResources.Delete; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _deleteItemCaption = DesignModeCheck.DesignMode && value == OpTreeListResources.Delete ? string.Empty : value; }
        }

        /// <summary>
        /// Same scheme as AddMenuItemCaption, with OpTreeListResources.Preview as the fallback.
        /// </summary>
        [Localizable(true)]
        [DefaultValue("")]
        public string PreviewMenuItemCaption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DesignModeCheck.DesignMode || !string.IsNullOrEmpty(_previewItemCaption) ? _previewItemCaption : OpTreeListResources.Preview; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _previewItemCaption = DesignModeCheck.DesignMode && value == OpTreeListResources.Preview ? string.Empty : value; }
        }
    }
}
