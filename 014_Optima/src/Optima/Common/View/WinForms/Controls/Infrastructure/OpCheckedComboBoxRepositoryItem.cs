/*
 * Configures a checked combo box editor that can cap how many items the user may check, and
 * registers it once under "OpCheckedComboBox". With no cap set, its handlers return at once and
 * the editor behaves like its base. With a cap set, each popup clears a cached flag and hooks the
 * list box's ItemCheck. The first GetItemEnabled call after that rebuilds the cache of checked
 * items and disables items that would go over the cap. OnItemCheck then keeps the cache in step,
 * disabling every unchecked item once the cap is reached and enabling all items again after an
 * uncheck.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    [UserRepositoryItem("Register")]

    public class OpCheckedComboBoxRepositoryItem : RepositoryItemCheckedComboBoxEdit, IGridColumnRepositoryItem
    {
        /// <summary>
        /// Null means no limit.
        /// </summary>
        private int? maximumCheckedItems;
        /// <summary>
        /// Items counted as checked: rebuilt from the list box on the first GetItemEnabled after
        /// each popup, then updated by OnItemCheck.
        /// </summary>
        private ICollection<CheckedListBoxItem> checkedItems;
        /// <summary>
        /// Cleared on each popup so the next GetItemEnabled call rebuilds checkedItems from the
        /// list's real state.
        /// </summary>
        private bool itemsSet;
        private IBestFittableGridColumn columnForBestFit;
        static OpCheckedComboBoxRepositoryItem()
        {

            // The static constructor runs once per type before the first instance, so registration
            // happens once.
            Register();
        }

        public OpCheckedComboBoxRepositoryItem()
        {
            maximumCheckedItems = null;
            checkedItems = new List<CheckedListBoxItem>();
            itemsSet = false;
            columnForBestFit = null;
            Popup += OnPopup;
            GetItemEnabled += OnGetItemEnabled;
        }

        public static void Register()
        {
            // Pairs the type name with the editor control, this repository item, the popup
            // container view info and a button painter.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpCheckedComboBox", typeof(OpCheckedComboBox), typeof(OpCheckedComboBoxRepositoryItem), typeof(PopupContainerEditViewInfo), (BaseEditPainter)new ButtonEditPainter(), true, null, typeof(DevExpress.Accessibility.ComboBoxEditAccessible)));
        }

        public override string EditorTypeName => "OpCheckedComboBox";

        [System.ComponentModel.Browsable(false)]
        public new OpCheckedComboBox OwnerEdit => base.OwnerEdit as OpCheckedComboBox;

        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit
        {
            get => columnForBestFit;
            set => columnForBestFit = value;
        }

        /// <summary>
        /// Maksymalna liczba zaznaczeń. Pusta wartość (null) oznacza brak limitu.
        /// </summary>
        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible),
        DefaultValue(null),
        Description("Maksymalna liczba zaznaczeń. Pusta wartość (null) oznacza brak limitu.")
        ]
        public int? MaximumCheckedItems
        {
            get { return maximumCheckedItems; }
            set
            {
                // A lifted comparison with null is false, so null clears the limit; 0 or a
                // negative value is ignored and the previous limit stays.
                if (value < 1)
                    return;

                maximumCheckedItems = value;

                // Maksymalną liczbę zaznaczeń można obsłużyć tylko w trybie Individual,
                // mamy więc dzięki temu gwarancję, że w trybie AllItems wartość nie będzie ustawiona.
                SelectAllItemVisible = false;
            }
        }

        void OnPopup(object sender, EventArgs e)
        {
            // Without a cap, ItemCheck is not hooked and items are never disabled.
            if (maximumCheckedItems == null)
                return;

            var popupControl = sender as IPopupControl;
            if (popupControl == null)
                return;
            var popupForm = popupControl.PopupWindow as CheckedPopupContainerForm;
            if (popupForm == null)
                return;
            var checkListBoxControl = popupForm.ActiveControl as CheckedListBoxControl;
            if (checkListBoxControl == null)
                return;

            // Forces the next GetItemEnabled to recount, since checks can change while the popup
            // is closed.
            itemsSet = false;

            // Removing before adding keeps a single subscription when the same list box is shown
            // again.
            checkListBoxControl.ItemCheck -= OnItemCheck;
            checkListBoxControl.ItemCheck += OnItemCheck;
        }

        void OnGetItemEnabled(object sender, GetCheckedComboBoxItemEnabledEventArgs e)
        {
            if (maximumCheckedItems == null)
                return;

            if (!itemsSet)
            {
                // Example: limit 2 and two items checked gives a count of 2, so 2 > 2 is false and
                // only those two items stay enabled.
                checkedItems = e.ListBox.Items.Where(i => i.CheckState == CheckState.Checked).ToList();
                itemsSet = true;
            }

            var item = e.ListBox.Items[e.Index];

            // Enabled while under the cap, or when the item is already checked so it can still be
            // unchecked.
            e.Enabled = maximumCheckedItems.Value > checkedItems.Count
                || checkedItems.Contains(item);

            // Also writes to the item itself, which OnItemCheck later toggles directly.
            item.Enabled = e.Enabled;
        }

        void OnItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            var checkListBoxControl = sender as CheckedListBoxControl;
            if (checkListBoxControl == null)
                return;

            if (e.State == CheckState.Checked)
            {
                checkedItems.Add(checkListBoxControl.Items[e.Index]);

                // Example: with limit 3, the third check makes the count 3, which is not below 3,
                // so every unchecked item is disabled.
                if (maximumCheckedItems == null || checkedItems.Count < maximumCheckedItems.Value)
                    return;

                foreach (CheckedListBoxItem item in checkListBoxControl.Items)
                {
                    if (!checkedItems.Contains(item))
                    {
                        item.Enabled = false;
                    }
                }
            }
            else
            {
                // After an uncheck the count is below the cap again, so every item is enabled.
                checkedItems.Remove(checkListBoxControl.Items[e.Index]);

            foreach (CheckedListBoxItem item in checkListBoxControl.Items)
                {
                    item.Enabled = true;
                }
            }

        }
    }
}
