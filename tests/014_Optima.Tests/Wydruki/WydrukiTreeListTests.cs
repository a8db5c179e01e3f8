using System.Runtime.Serialization;
using DevExpress.XtraTreeList;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Wydruki;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The printout tree stores each node's kind as an int in its "typ" column and reads it back with PobierzTypWezla.
    /// </summary>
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
    }
}
