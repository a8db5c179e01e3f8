/*
 * Checks that OpTreeList.RefreshData calls its adapter's Refresh again after an earlier call
 * threw. Tree overrides CreateDataAdapter to hand out the test Adapter, which counts calls and
 * throws on the first only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// A tree list reloads its data through its adapter (RefreshData).
    /// </summary>
    public class OpTreeListBaseTests
    {
        /// <summary>An adapter whose first reload fails, as a lost connection makes it fail.</summary>
        private class Adapter : ITreeListDataAdapter
        {
            /// <summary>
            /// Incremented before the check, so failed calls are counted too.
            /// </summary>
            public int Refreshes;
            public string ActiveFilterExpression => string.Empty;
            public IListDataProvider DataProvider => null;
            public object GetNodeKey(object node) => null;
            public DataRow GetRowByKey(object key) => null;
            public object[] InvertedKeys(IList<object> keys) => new object[0];
            public void Refresh()
            {
                // Only the first call throws; later calls succeed and just add to the count.
                if (++Refreshes == 1)
                    throw new InvalidOperationException("connection lost");
            }
        }

        private class Tree : OpTreeList
        {
            public readonly Adapter Adapter = new Adapter();
            protected override ITreeListDataAdapter CreateDataAdapter(object dataSource) => Adapter;
        }

        [Fact]
        public void RefreshAfterAFailedRefreshReloadsAgain()
        {
            using (var tree = new Tree())
            {
                // Any table will do, since the adapter ignores its data source.
                tree.DataSource = new DataTable();
                Assert.Throws<InvalidOperationException>(() => tree.RefreshData());
                tree.RefreshData();
                // A count of two shows the failed first reload did not stop the second one from
                // reaching the adapter.
                Assert.Equal(2, tree.Adapter.Refreshes);
            }
        }
    }
}
