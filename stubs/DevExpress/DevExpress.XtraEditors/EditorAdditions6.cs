// Stands in for more DevExpress.XtraEditors members the screens set: an editor's style controller (a layout control can be one),
// a radio group sized by its layout item, whether a drop-down button's menu is open.
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class BaseEdit
    {
        private IStyleController styleController;
        /// <summary>The shared style the editor takes (its border style, when the controller sets one).</summary>
        [DefaultValue(null)]
        public virtual IStyleController StyleController
        {
            get => styleController;
            set
            {
                styleController = value;
                if (value != null && value.BorderStyle != BorderStyles.Default) Properties.BorderStyle = value.BorderStyle;
            }
        }
    }

    public partial class RadioGroup
    {
        /// <summary>Whether a layout item sizes the group to its items (kept).</summary>
        [DefaultValue(false)] public bool AutoSizeInLayoutControl { get; set; }
    }

    public partial class DropDownButton
    {
        [Browsable(false)] public bool IsOpened => IsPopupOpen;
    }
}

namespace DevExpress.XtraLayout
{
    public partial class LayoutControl
    {
        private EventHandler propertiesChanged;
        DevExpress.XtraEditors.Controls.BorderStyles DevExpress.XtraEditors.IStyleController.BorderStyle => DevExpress.XtraEditors.Controls.BorderStyles.Default;
        event EventHandler DevExpress.XtraEditors.IStyleController.PropertiesChanged { add => propertiesChanged += value; remove => propertiesChanged -= value; }
    }
}
