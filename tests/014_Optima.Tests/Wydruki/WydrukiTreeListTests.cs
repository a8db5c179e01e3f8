using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Wydruki;
using OptimaCommonView.Tests;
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
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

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
            bool dialogSeen = false;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    var context = LoginPresenterTests.Context(null);
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var tree = new OpTreeList())
                    using (var user = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        typeof(WydrukiTreeList).GetField("viewContext", field).SetValue(helper, viewContext);
                        typeof(WydrukiTreeList).GetField("treeList", field).SetValue(helper, tree);
                        typeof(WydrukiTreeList).GetField("SearchMenuItem", field).SetValue(helper, new DXMenuItem());
                        user.Tick += (s, e) =>
                        {
                            var dialog = Application.OpenForms.OfType<ParametrySzukaniaWydrukowView>().FirstOrDefault(f => f.Visible);
                            if (dialog == null)
                                return;
                            user.Stop();
                            dialogSeen = true;
                            dialog.Tekst = "Faktura";
                            ((IButtonControl)dialog.Controls.Find("uxSaveButton", true).Single()).PerformClick();
                            if (dialog.Visible)
                                dialog.Close();
                        };
                        user.Start();
                        helper.OtworzOknoSzukania(null, EventArgs.Empty);
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)));
            Assert.Null(error);
            Assert.True(dialogSeen);
            Assert.Equal("Faktura", typeof(WydrukiTreeList).GetField("SearchText", field).GetValue(helper));
        }
    }
}
