using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using COM2Lookup;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Npgsql;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using OptimaCommonView.Tests;
using Priteno.Common.View.WinForms.Messages;
using Xunit;

namespace Optima.Tests.ComLookup
{
    /// <summary>
    /// The operator lookup as the native side calls it (COM2LookupClass.ExecuteLookup) over the configuration database of
    /// 013's tests, with the screens and lookups CommonViewInit registers, under Xvfb: the user picks an operator.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class COM2LookupOperatorTests
    {
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

        [Fact]
        public void OperatorLookupOpensTheOperatorListInLookupModeAndThePickReachesItsCodeRead()
        {
            using (var db = new NpgsqlConnection(ConfigDatabase.Connection.ConnectionString))
            using (var insert = new NpgsqlCommand("INSERT INTO CDN.Operatorzy (Ope_Kod, Ope_Nazwisko) SELECT 'KASIA', 'Kasia' WHERE NOT EXISTS (SELECT 1 FROM CDN.Operatorzy WHERE Ope_Kod = 'KASIA')", db))
            {
                db.Open();
                insert.ExecuteNonQuery();
            }
            var messages = new List<string>();
            string result = null, list = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    OptimaContext context = LoginPresenterTests.Context(null);
                    var registry = new ViewTypeRegistry();
                    new CommonViewInit().RegisterViews(registry);
                    new CommonViewInit().RegisterCallMembers(CallRegistry.Instance);
                    ListDataProviderBase.Context = context;
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var user = new System.Windows.Forms.Timer { Interval = 200 })
                    using (new TestMessageCloser(messages.Add))
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, registry, new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        context.MainThreadInvoker = new ControlThreadInvoker(root);
                        // The main window the lookup opens over is up, as in the program.
                        root.Show();
                        // The user, once the list is up: KASIA's row, then Select.
                        user.Tick += (s, e) =>
                        {
                            Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f is ILookupListView);
                            if (shown == null)
                                return;
                            user.Stop();
                            list = shown.GetType().Name + (((ILookupListView)shown).LookupMode ? " in lookup mode" : "");
                            var rows = (ColumnView)((GridControl)shown.Controls.Find("uxList", true).Single()).MainView;
                            rows.FocusedRowHandle = Enumerable.Range(0, rows.DataRowCount).Single(row => (string)rows.GetRowCellValue(row, "Ope_Kod") == "KASIA");
                            ((IButtonControl)shown.Controls.Find("uxSelectButton", true).Single()).PerformClick();
                        };
                        user.Start();
                        result = new COM2LookupClass().ExecuteLookup("CALLLOOKUPOPELISTA", "", "", "", "Ope_Kod");
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the lookup did not end");
            Assert.Null(error);
            Assert.Equal("OpeListaLoginView in lookup mode", list);
            // The pick reaches the lookup's code read (CallLookupList.ID2Code), whose given T-SQL (IF EXISTS ...) PostgreSQL refuses.
            Assert.True(messages.Any(message => message.Contains("42601: syntax error at or near \"IF\"")), string.Join(Environment.NewLine, messages));
            Assert.Equal("", result);
        }
    }
}
