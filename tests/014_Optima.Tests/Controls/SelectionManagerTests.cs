/*
 * Builds a two-row parent-child table, binds it to an OpTreeList, expands the root row and then
 * reloads inside BeginUpdate and EndUpdate. The check is that restoring the expanded row during
 * RefreshData leaves the caller's update lock held until the caller's own EndUpdate.
 */
using System.Data;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The tree list's selection manager puts back expanded and ticked rows after a reload, inside the caller's update.
    /// </summary>
    public class SelectionManagerTests
    {
        [Fact]
        public void ARefreshWithAnExpandedRowLeavesTheCallersUpdateOpen()
        {
            var table = new DataTable();
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("parent", typeof(int));
            table.Columns.Add("name", typeof(string));
            // Row 1's parent equals RootValue 0 and row 2's parent is 1, which gives one root node
            // with one child. Nodes[0] is row 1.
            table.Rows.Add(1, 0, "a");
            table.Rows.Add(2, 1, "b");

            using (var form = new Form())
            using (var tree = new OpTreeList())
            {
                form.Controls.Add(tree);
                tree.KeyFieldName = "id";
                tree.ParentFieldName = "parent";
                tree.RootValue = 0;
                tree.DataSource = table;
                tree.Nodes[0].Expanded = true;

                tree.BeginUpdate();
                tree.RefreshData();
                Assert.True(tree.IsLockUpdate);
                tree.EndUpdate();
                Assert.False(tree.IsLockUpdate);
            }
        }
    }
}
