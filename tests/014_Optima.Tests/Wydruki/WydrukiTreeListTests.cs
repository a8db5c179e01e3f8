using System;
using System.Reflection;
using System.Runtime.Serialization;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Wydruki;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The printout tree stores each node's kind as an int in its "typ" column and reads it back with PobierzTypWezla.
    /// Its search opens the search parameters dialog modally, and what the user saves there is the search it keeps.
    /// </summary>
    // The search dialog's ViewManager reads the program's context, as LoginPresenterTests make it: not beside them.
    [Collection("OptimaAccess sign-in")]
    public class WydrukiTreeListTests
    {
        private static TypWezlaWydruk ReadKind(object stored)
        {
            // Only the node is read, so the tree helper is made without its constructor (which needs the whole form).
            var helper = (WydrukiTreeList)FormatterServices.GetUninitializedObject(typeof(WydrukiTreeList));
            using (var tree = new TreeList())
            {
                var column = tree.Columns.Add();
                column.FieldName = "typ";
                var node = tree.AppendNode(new object[] { stored }, null);
                return helper.PobierzTypWezla(node);
            }
        }

        [Fact]
        public void SetConnectionAndFreePrintoutNodesKeepTheirOwnKinds()
        {
            Assert.Equal(TypWezlaWydruk.PodlaczenieZestawuWydrukow, ReadKind((int)TypWezlaWydruk.PodlaczenieZestawuWydrukow));
            Assert.Equal(TypWezlaWydruk.WydrukNiepodlaczony, ReadKind((int)TypWezlaWydruk.WydrukNiepodlaczony));
            Assert.Equal(TypWezlaWydruk.Kontekst, ReadKind((int)TypWezlaWydruk.Kontekst));
        }

        [Fact]
        public void UndefinedOrMissingKindReadsAsNone()
        {
            Assert.Equal(TypWezlaWydruk.None, ReadKind(42));
            Assert.Equal(TypWezlaWydruk.None, ReadKind(null));
            Assert.Equal(TypWezlaWydruk.None, (TypWezlaWydruk)typeof(WydrukiTreeList).GetMethod("PobierzTypWezla")
                .Invoke(FormatterServices.GetUninitializedObject(typeof(WydrukiTreeList)), new object[] { null }));
        }

        [Fact]
        public void SearchTextSavedInTheSearchDialogIsKept()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            // The tree helper without its constructor (which needs the whole form): the fields the search reads are set.
            var helper = (WydrukiTreeList)FormatterServices.GetUninitializedObject(typeof(WydrukiTreeList));
            EdycjaAnalizyViewTests.SaveInModalDialog<ParametrySzukaniaWydrukowView>(viewContext =>
            {
                var tree = new OpTreeList();
                typeof(WydrukiTreeList).GetField("viewContext", field).SetValue(helper, viewContext);
                typeof(WydrukiTreeList).GetField("treeList", field).SetValue(helper, tree);
                typeof(WydrukiTreeList).GetField("SearchMenuItem", field).SetValue(helper, new DXMenuItem());
                return tree;
            }, tree => helper.OtworzOknoSzukania(null, EventArgs.Empty), dialog => dialog.Tekst = "Faktura");

            Assert.Equal("Faktura", typeof(WydrukiTreeList).GetField("SearchText", field).GetValue(helper));
        }
    }
}
