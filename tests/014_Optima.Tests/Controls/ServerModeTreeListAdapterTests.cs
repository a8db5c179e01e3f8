using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Moq;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// A tree list in server mode takes its hierarchy, summaries and search keys from a tree data provider: here three
    /// top-level rows 1, 2 and 3 with amounts 10, 20 and 30.
    /// </summary>
    // The search filter is built with the program context's data context: not beside the tests that sign in.
    [Collection("OptimaAccess sign-in")]
    public class ServerModeTreeListAdapterTests
    {
        private static readonly Dictionary<object, decimal> Amounts = new Dictionary<object, decimal> { { 1, 10m }, { 2, 20m }, { 3, 30m } };

        private static Mock<ITreeDataProvider> Provider()
        {
            var provider = new Mock<ITreeDataProvider>();
            provider.Setup(p => p.LoadHierarchy(It.IsAny<TreeListHierarchy>(), It.IsAny<string>(), It.IsAny<string[]>()))
                .Callback<TreeListHierarchy, string, string[]>((hierarchy, filter, sort) =>
                {
                    hierarchy.BeginLoading();
                    foreach (var key in Amounts.Keys)
                        hierarchy.Add(key, NodeData.RootValue);
                    hierarchy.EndLoading();
                });
            // As the SQL providers do: the rows of the keys, or with forKeys false every other row.
            provider.As<ITreeSummaryProvider>()
                .Setup(p => p.GetSummary(It.IsAny<SummaryExpression>(), It.IsAny<string>(), It.IsAny<object[]>(), It.IsAny<bool>()))
                .Returns<SummaryExpression, string, object[], bool>((expression, filter, keys, forKeys) =>
                    Amounts.Where(row => keys.Contains(row.Key) == forKeys).Sum(row => row.Value));
            return provider;
        }

        private static object Adapter(OpTreeList tree, ITreeDataProvider provider)
        {
            // The grid makes its scroll bars on first use; the adapter restores their position after each layout.
            Assert.NotNull(((TreeList)tree).ScrollInfo);
            tree.ServerMode = true;
            tree.OptionsSelection.CheckBoxMultiSelect = true;
            tree.DataSource = provider;
            return typeof(OpTreeList).GetMethod("GetServerModeSource", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, null);
        }

        [Fact]
        public void FooterSumForTheSelectedNodesSumsTheSelectedRows()
        {
            using (var form = new Form())
            using (var tree = new OpTreeList())
            {
                form.Controls.Add(tree);
                var adapter = Adapter(tree, Provider().Object);
                tree.SummariesForSelectedNodes = true;
                tree.AddItemsToSelection(new object[] { 1 });

                var sum = adapter.GetType().GetMethod("GetSummaryValue")
                    .Invoke(adapter, new object[] { tree.Nodes, "amount", SummaryItemType.Sum, TreeListSummaryMode.AllNodes });
                Assert.Equal(10m, sum);
            }
        }

        [Fact]
        public void SearchInAnotherColumnFindsThatColumnsRows()
        {
            var provider = Provider();
            // Row 1 has a name starting with "A", row 3 a code starting with "A".
            provider.Setup(p => p.GetAllMatchingKeys(It.Is<string>(filter => filter.Contains("name")), It.IsAny<string[]>())).Returns(new List<object> { 1 });
            provider.Setup(p => p.GetAllMatchingKeys(It.Is<string>(filter => filter.Contains("code")), It.IsAny<string[]>())).Returns(new List<object> { 3 });
            var context = OptimaContext.Instance;
            var data = context.Data == null ? new MsSqlDataContext(new Mock<IOptimaAccess>().Object, null) : null;
            if (data != null)
                context.Data = data;
            try
            {
                using (var form = new Form())
                using (var tree = new OpTreeList())
                {
                    form.Controls.Add(tree);
                    var adapter = Adapter(tree, provider.Object);
                    var search = adapter.GetType().GetMethod("GetKeysForRange");

                    Assert.Equal(new object[] { 1 }, search.Invoke(adapter, new object[] { "name", "A" }));
                    Assert.Equal(new object[] { 3 }, search.Invoke(adapter, new object[] { "code", "A" }));
                }
            }
            finally
            {
                if (data != null && context.Data == data)
                    context.Data = null;
            }
        }
    }
}
