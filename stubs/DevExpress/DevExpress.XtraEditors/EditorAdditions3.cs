// Stands in for further DevExpress.XtraEditors members the screens use: the checked combo's popup (a CheckedListBoxControl,
// items enabled through GetItemEnabled), the popup editor as IPopupControl, the customization list box, the list-item type
// converter, the drop-down button's ShowDropDownControl arguments and the grid look-up's view info.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public partial class CheckedListBoxItemCollection : IEnumerable<CheckedListBoxItem>
    {
        IEnumerator<CheckedListBoxItem> IEnumerable<CheckedListBoxItem>.GetEnumerator() => InnerList.Cast<CheckedListBoxItem>().GetEnumerator();
    }

    /// <summary>Asks whether an item of a checked combo's list may be checked.</summary>
    public class GetCheckedComboBoxItemEnabledEventArgs : EventArgs
    {
        public GetCheckedComboBoxItemEnabledEventArgs(CheckedListBoxControl listBox, int index, bool enabled) { ListBox = listBox; Index = index; Enabled = enabled; }
        public CheckedListBoxControl ListBox { get; }
        public int Index { get; }
        public bool Enabled { get; set; }
    }
    public delegate void GetCheckedComboBoxItemEnabledEventHandler(object sender, GetCheckedComboBoxItemEnabledEventArgs e);

    /// <summary>Converts list items (radio group items and the like) for the property grid: expandable, nothing more.</summary>
    public class ListItemConverter : ExpandableObjectConverter { }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckedComboBoxEdit
    {
        private static readonly object getItemEnabled = new object();
        public event GetCheckedComboBoxItemEnabledEventHandler GetItemEnabled { add => Events.AddHandler(getItemEnabled, value); remove => Events.RemoveHandler(getItemEnabled, value); }
        protected internal virtual void RaiseGetItemEnabled(GetCheckedComboBoxItemEnabledEventArgs e) => (Events[getItemEnabled] as GetCheckedComboBoxItemEnabledEventHandler)?.Invoke(EventSender, e);
    }
}

namespace DevExpress.XtraEditors
{
    public partial class PopupBaseEdit : DevExpress.Utils.Win.IPopupControl
    {
        Control DevExpress.Utils.Win.IPopupControl.PopupWindow => PopupForm;
        bool DevExpress.Utils.Win.IPopupControl.AllowMouseClick(Control control, Point mousePosition) => PopupForm != null && PopupForm.Bounds.Contains(mousePosition);
        void DevExpress.Utils.Win.IPopupControl.ClosePopup() => ClosePopup();
        bool DevExpress.Utils.Win.IPopupControl.SuppressCloseOnOuterClick => Properties != null && !Properties.CloseOnOuterMouseClick;
    }

    public partial class CheckedComboBoxEdit
    {
        /// <summary>After the Popup handlers ran, every item asks GetItemEnabled whether it may be checked.</summary>
        protected override void DoShowPopup()
        {
            base.DoShowPopup();
            (PopupForm as CheckedPopupContainerForm)?.UpdateItemsEnabled();
        }
    }

    /// <summary>Arguments of DropDownButton.ShowDropDownControl.</summary>
    public class ShowDropDownControlEventArgs : EventArgs
    {
        public ShowDropDownControlEventArgs(object dropDownControl) { DropDownControl = dropDownControl; }
        public object DropDownControl { get; set; }
    }
    public delegate void ShowDropDownControlEventHandler(object sender, ShowDropDownControlEventArgs e);
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The popup of a CheckedComboBoxEdit: its items in a CheckedListBoxControl (the active control), OK/Cancel below.</summary>
    public class CheckedPopupContainerForm : CustomBlobPopupForm
    {
        private readonly CheckedListBoxControl list = new CheckedListBoxControl { Dock = DockStyle.Fill };
        private bool updating;

        public CheckedPopupContainerForm(CheckedComboBoxEdit ownerEdit) : base(ownerEdit)
        {
            Controls.Add(list);
            list.BringToFront();
            list.ItemCheck += (s, e) =>
            {
                OwnerEdit.Properties.RaiseItemCheck(e);
                if (!updating) UpdateItemsEnabled();
            };
        }
        public new CheckedComboBoxEdit OwnerEdit => (CheckedComboBoxEdit)base.OwnerEdit;
        public CheckedListBoxControl CheckedListBox => list;
        /// <summary>The active control, the list box standing for the inner box that holds the focus.</summary>
        public new Control ActiveControl
        {
            get => base.ActiveControl != null && list.Contains(base.ActiveControl) ? list : base.ActiveControl;
            set => base.ActiveControl = value;
        }

        public override void ShowPopupForm()
        {
            updating = true;
            try
            {
                list.Items.BeginUpdate();
                try
                {
                    list.Items.Clear();
                    foreach (CheckedListBoxItem i in OwnerEdit.Properties.Items) { i.Enabled = true; list.Items.Add(i); }
                }
                finally { list.Items.EndUpdate(); }
            }
            finally { updating = false; }
            Height = Math.Min(OwnerEdit.Properties.DropDownRows, Math.Max(1, list.Items.Count)) * 18 + BottomPanel.Height + 8;
            base.ShowPopupForm();
            ActiveControl = list;
        }

        /// <summary>Asks GetItemEnabled for each item; a disabled item keeps its check state.</summary>
        public void UpdateItemsEnabled()
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                var e = new GetCheckedComboBoxItemEnabledEventArgs(list, i, list.Items[i].Enabled);
                OwnerEdit.Properties.RaiseGetItemEnabled(e);
                list.Items[i].Enabled = e.Enabled;
            }
        }

        public override object ResultValue
        {
            get
            {
                for (int i = 0; i < list.Items.Count; i++) list.Items[i].CheckState = list.GetItemCheckState(i);
                return OwnerEdit.Properties.GetCheckedItems();
            }
        }
    }
}

namespace DevExpress.XtraEditors.Customization
{
    /// <summary>The list of hidden columns/fields on a customization form (a ListBox).</summary>
    public class CustomizationListBoxBase : ListBox
    {
        public CustomizationListBoxBase() { Dock = DockStyle.Fill; IntegralHeight = false; }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>View info of a grid look-up editor (kept values; the popup draws itself).</summary>
    public class GridLookUpEditBaseViewInfo : LookUpEditViewInfo
    {
        public GridLookUpEditBaseViewInfo(RepositoryItem item) : base(item) { }
    }
}
