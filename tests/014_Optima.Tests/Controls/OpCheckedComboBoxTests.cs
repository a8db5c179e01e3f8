/*
 * CreateForm puts a combo with values 3, 5 and 7, all unchecked, on a shown form. The caller's
 * using disposes the form and, with it, the combo. The tests then set the CheckedItems text and
 * read back the checked values, or toggle ReadOnly and count ReadOnlyChanged events.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The checked combo on a shown form: its CheckedItems text ("3,7", "ALL", empty) checks the items it names,
    /// and read-only changes are announced only when the value really changes.
    /// </summary>
    public class OpCheckedComboBoxTests
    {
        /// <summary>
        /// The form is returned for disposal, and the combo comes back through the out parameter.
        /// </summary>
        private static Form CreateForm(out OpCheckedComboBox combo)
        {
            var form = new Form();
            combo = new OpCheckedComboBox { Name = "uxRodzaje" };
            form.Controls.Add(combo);
            // The keys 3, 5 and 7 are the values that CheckedItems names. Starting unchecked makes
            // CheckedItems begin as "".
            combo.InitializeComboBox(new Dictionary<int, string> { { 3, "Faktury" }, { 5, "Paragony" }, { 7, "Korekty" } }, CheckState.Unchecked);
            form.Show();
            return form;
        }

        [Fact]
        public void CheckedItemsTextChecksTheNamedValuesAllOrNone()
        {
            using (var form = CreateForm(out var combo))
            {
                Assert.Equal("", combo.CheckedItems);

                combo.CheckedItems = "3,7";
                Assert.Equal(new[] { 3, 7 }, combo.CheckedItemsValues);
                // The checked values read back as a comma-joined text in key order.
                Assert.Equal("3,7", combo.CheckedItems);

                // A token must match the value exactly: " 5" names nothing.
                combo.CheckedItems = "7, 5";
                // Setting the text replaces the earlier selection, so 3 is no longer checked and
                // only 7 remains.
                Assert.Equal("7", combo.CheckedItems);

                // "ALL" checks every value, and the text reads back as all keys in order.
                combo.CheckedItems = "ALL";
                Assert.Equal("3,5,7", combo.CheckedItems);

                combo.CheckedItems = "";
                Assert.Empty(combo.CheckedItemsValues);
            }
        }

        [Fact]
        public void ReadOnlyChangeIsAnnouncedOnlyOnARealChange()
        {
            using (var form = CreateForm(out var combo))
            {
                int raised = 0;
                combo.ReadOnlyChanged += (s, e) => raised++;

                combo.ReadOnly = true;
                // Setting the same value again is no change, so the count stays at 1.
                combo.ReadOnly = true;
                Assert.True(combo.Properties.ReadOnly);
                Assert.Equal(1, raised);

                // Going back to false is a real change, so the count reaches 2.
                combo.ReadOnly = false;
                Assert.Equal(2, raised);
            }
        }
    }
}
