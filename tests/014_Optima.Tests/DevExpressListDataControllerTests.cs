/*
 * Sorts a three-row table descending through a DevExpress BaseGridController. It then checks that
 * DevExpressListDataController.GetVisibleRows returns rows in that sorted order rather than in
 * table order.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using Optima.Common.View.WinForms.GridSupport;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The grid's list data controller hands out the rows the grid shows, in the grid's order.
    /// </summary>
    public class DevExpressListDataControllerTests
    {
        [Fact]
        public void VisibleRowsFollowTheGridsSortOrder()
        {
            var table = new DataTable();
            table.Columns.Add("Nazwa", typeof(string));
            table.Rows.Add("A");
            table.Rows.Add("B");
            table.Rows.Add("C");
            var gridController = new BaseGridController();
            gridController.DataSource = table.DefaultView;
            // A descending sort on Nazwa turns table order A, B, C into C, B, A.
            gridController.UpdateSortGroup(new[] { new DataColumnSortInfo(gridController.Columns["Nazwa"], ColumnSortOrder.Descending) }, 0, null);

            // The controller type is non-public, so it is loaded by its full name from
            // IListDataController's assembly, throwing if it is absent. It is then built through
            // its non-public constructor that takes the grid controller.
            var type = typeof(IListDataController).Assembly.GetType("App.GridData.DevExpressListDataController", true);
            var controller = (IListDataController)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { gridController }, null);

            Assert.Equal(new[] { "C", "B", "A" }, controller.GetVisibleRows().Select(row => (string)row["Nazwa"]).ToArray());
        }
    }
}
