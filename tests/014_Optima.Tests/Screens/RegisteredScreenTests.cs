using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.Filters;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Filters.Parser;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Tests012;
using OptimaCommonView.Tests;
using Priteno.Common.View.WinForms.Messages;
using Xunit;

namespace Optima.Tests.WinFormsScreens
{
    /// <summary>
    /// Registered screens opened as the program opens them: by ViewId through the ViewTypeRegistry and the
    /// ViewManager, with the view context, over the program's context on the configuration database of 013's
    /// tests, shown under Xvfb. A message the screen shows while it opens (ViewContext's modal MessageView) is
    /// closed at once and fails the test with its text.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class RegisteredScreenTests
    {
        /// <summary>The main window the screens open over (the ViewManager's root view).</summary>
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

        /// <summary>Every screen, registered by CommonViewInit as the start registers them (ApplicationInitializer.RegisterViews).</summary>
        private static ViewTypeRegistry Registry()
        {
            var registry = new ViewTypeRegistry();
            registry.BeginInit();
            new CommonViewInit().RegisterViews(registry);
            registry.EndInit();
            return registry;
        }

        /// <summary>
        /// Opens the screen on an STA thread and returns the names of the given controls that are missing or not
        /// shown once it has loaded; throws with the texts of the messages the screen showed.
        /// </summary>
        private static List<string> Open(ViewId viewId, Func<Form, IEnumerable<string>> check, Func<string, bool> expectedMessage = null, Func<OptimaContext> signIn = null)
        {
            List<string> missing = null;
            var messages = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException, true);
                    OptimaContext context = signIn?.Invoke() ?? LoginPresenterTests.Context(null);
                    ViewTypeRegistry registry = Registry();
                    // As ApplicationInitializer.InitOptimaContextWithoutViewManager prepares the context for the screens.
                    context.FilterParserFactory = new FilterParserFactory();
                    context.FilterRepositoryFactory = new FilterRepositoryFactory();
                    context.ApplicationInfo = new ApplicationInfo();
                    context.ProcedureViewConverter = registry;
                    ListDataProviderBase.Context = context;
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, registry, new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        // A message window is modal: its own loop runs the closer's timer, which notes its text and closes it.
                        using (var closer = new TestMessageCloser(messages.Add))
                        {
                            var form = (Form)viewContext.ViewManager.CreateView(viewId);
                            try
                            {
                                form.Show();
                                for (int i = 0; i < 20; i++)
                                {
                                    Application.DoEvents();
                                    Thread.Sleep(25);
                                }
                                missing = check(form).ToList();
                            }
                            finally
                            {
                                form.Close();
                                form.Dispose();
                                closer.Stop();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), viewId + " did not open within two minutes");
            messages.RemoveAll(message => expectedMessage != null && expectedMessage(message));
            Assert.True(messages.Count == 0, viewId + " showed: " + string.Join(Environment.NewLine, messages));
            if (error != null)
                throw new Exception(viewId + " failed: " + error, error);
            return missing;
        }

        /// <summary>The named controls that are not on the form or not shown.</summary>
        private static IEnumerable<string> NotShown(Form form, params string[] names) =>
            names.Where(name => !form.Controls.Find(name, true).Any(control => control.Visible));

        [Fact]
        public void LoginViewShowsItsOperatorPasswordCompanyAndButtons()
        {
            // With no licence key the plan is neither perpetual nor subscription, which 010's
            // ModuleCollection.GetLicensePlanModules refuses: the login's load shows that one message (as in start.Tests).
            Assert.Empty(Open(ViewId.LoginView, form => NotShown(form,
                "uxOperatorTextbox", "uxPasswordTextbox", "uxCompanyDropDown", "uxAcceptButton", "uxCancelButton"),
                message => message.Contains(nameof(NotImplementedException)) && message.Contains("GetLicensePlanModules")));
        }

        /// <summary>The values of a field in the rows a grid of the form shows.</summary>
        private static IEnumerable<object> Column(Form form, string grid, string fieldName)
        {
            var view = (ColumnView)((GridControl)form.Controls.Find(grid, true).Single()).MainView;
            return Enumerable.Range(0, view.DataRowCount).Select(row => view.GetRowCellValue(row, fieldName)).ToList();
        }

        [Fact]
        public void CompanyListShowsItsGridWithTheCompaniesAndItsButtons()
        {
            // The configuration database of 013's tests holds the company "Firma Demo".
            Assert.Empty(Open(ViewId.BazListaView, form => NotShown(form,
                "uxList", "uxInsert", "uxChange", "uxRegister", "uxRestore", "uxCloseButton")
                .Concat(Column(form, "uxList", "Baz_Nazwa").Contains("Firma Demo") ? new string[0] : new[] { "the row of Firma Demo" })));
        }

        [Fact]
        public void ConnectCompanyWizardShowsItsFirstPage()
        {
            // Connecting an existing company database (ConnectSheetPresenter adds its pages on Initialize): the information page first.
            Assert.Empty(Open(ViewId.ConnectSheet, form => NotShown(form,
                "mainWizard", "pageConnectInfo", "label_connectInfoInfo1", "label_connectInfoInfo2")));
        }

        [Fact]
        public void CompanyListAddRegisterAndRestoreOpenTheirWizards()
        {
            // Add and Register open the connect wizard (ViewId.WyborFirmyView), Restore the restore wizard
            // (ViewId.ZamienFirmaView), each as a modal dialog: a timer of its loop notes it and closes it.
            var opened = new List<string>();
            Assert.Empty(Open(ViewId.BazListaView, form =>
            {
                using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f is ConnectSheet || f is RestoreFirmSheet).ToList()
                        .ForEach(sheet => { opened.Add(sheet.GetType().Name); sheet.Close(); });
                    closer.Start();
                    foreach (string button in new[] { "uxInsert", "uxRegister", "uxRestore" })
                        ((IButtonControl)form.Controls.Find(button, true).Single()).PerformClick();
                }
                return new[] { "ConnectSheet", "ConnectSheet", "RestoreFirmSheet" }.SequenceEqual(opened) ? new string[0] : new[] { "opened: " + string.Join(", ", opened) };
            }));
        }

        [Fact]
        public void ConnectCompanyWizardsNextLeadsFromItsFirstPageToTheServerCheck()
        {
            // Next on the information page moves on in the wizard's own page order (ConnectSheetPresenter: information,
            // database, name, test): the database page first reads the company databases of the MS SQL server, which is
            // not found here.
            Exception error = null;
            Assert.Empty(Open(ViewId.ConnectSheet, form =>
            {
                var wizard = (DevExpress.XtraWizard.WizardControl)form.Controls.Find("mainWizard", true).Single();
                var next = wizard.Controls.OfType<DevExpress.XtraEditors.SimpleButton>().Single(button => button.Text == wizard.NextText);
                if (!next.Visible || !next.Enabled)
                    return new[] { "Next on " + wizard.SelectedPage.Name };
                error = Record.Exception(() => next.PerformClick());
                return new string[0];
            }));
            Assert.IsType<System.Data.SqlClient.SqlException>(error);
            Assert.Contains("LoadFirmDatatabaseList", error.StackTrace);
        }

        [Fact]
        public void LogOverviewShowsItsEventTreeFilterAndButtons()
        {
            // A tree-list screen: its images come through the part's resource manager (no .resx here), and its tree
            // list raises the base TreeList's data-source lock by reflection while it is bound.
            Assert.Empty(Open(ViewId.LogOverviewView, form => NotShown(form,
                "uxBrowseQueue", "uxTypZdarzenia", "uxClose", "uxExportDoText")));
        }

        [Fact]
        public void FunctionReferenceDialogTakesTheCallUnderTheCursorUpToItsClosingParenthesis()
        {
            // The reference the registered function-reference dialog replaces when nothing is selected (ZaznaczonyTekst):
            // with the cursor just after the call's "(", it is "Today()", not the rest of the text.
            using (var view = new Optima.Common.View.WinForms.Analizy.DodanieOdwolaniaDoFunkcjiLubProceduryView())
            {
                Assert.Equal("Today()", view.PobierzOdwolanie("Today()+1", 6, out int start, out int length));
                Assert.Equal(new[] { 0, 7 }, new[] { start, length });
            }
        }

        [Fact]
        public void CompanyListShowsVisibleColumnsHoldingTheRowsOfCdnBazy()
        {
            // The forms' .resx (column visibility, captions, sizes) are not in the first commit: the placeholder layout
            // shows the designer's columns, captioned, in a grid with room for rows.
            var companies = new List<string>();
            using (var db = new Npgsql.NpgsqlConnection(ConfigDatabase.Connection.ConnectionString))
            using (var command = new Npgsql.NpgsqlCommand("SELECT Baz_Nazwa FROM CDN.Bazy", db))
            {
                db.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        companies.Add(reader.GetString(0));
            }
            Assert.Empty(Open(ViewId.BazListaView, form =>
            {
                var shown = form.Controls.Find("uxList", true).Single().Controls.OfType<DataGridView>().Single();
                var columns = shown.Columns.Cast<DataGridViewColumn>().Where(column => column.Displayed && column.HeaderText.Length > 0).ToList();
                var names = Enumerable.Range(0, shown.DisplayedRowCount(false))
                    .Select(row => shown["uxList_Nazwa", row].FormattedValue as string).OrderBy(name => name).ToList();
                return columns.Count == 2 && names.SequenceEqual(companies.OrderBy(name => name)) ? new string[0]
                    : new[] { $"columns [{string.Join(", ", columns.Select(column => column.HeaderText))}], rows [{string.Join(", ", names)}]" };
            }));
        }

        [Fact]
        public void OperationsRegisterOpensForASignedInOperatorUpToItsListsTSql()
        {
            // The company's own data the form reads for a signed-in operator, made by hand as 012's tests make theirs: no
            // cooperation with XL (the ribbon's BI analyses button).
            LoginServiceTests.Execute("WITH f AS (INSERT INTO CDN.CfgKlucze (CFK_ParentId, CFK_Nazwa) SELECT 1, 'ROOT2' WHERE NOT EXISTS (SELECT 1 FROM CDN.CfgKlucze WHERE CFK_Nazwa = 'Współpraca z XL') RETURNING CFK_CfkId)," +
                " p AS (INSERT INTO CDN.CfgKlucze (CFK_ParentId, CFK_Nazwa) SELECT CFK_CfkId, 'Płace' FROM f RETURNING CFK_CfkId)," +
                " r AS (INSERT INTO CDN.CfgKlucze (CFK_ParentId, CFK_Nazwa) SELECT CFK_CfkId, 'Parametry' FROM p RETURNING CFK_CfkId)," +
                " x AS (INSERT INTO CDN.CfgKlucze (CFK_ParentId, CFK_Nazwa) SELECT CFK_CfkId, 'Współpraca z XL' FROM r RETURNING CFK_CfkId)" +
                " INSERT INTO CDN.CfgWartosci (CFW_CfkId, CFW_Nazwa, CFW_Typ, CFW_Wartosc) SELECT CFK_CfkId, '', 0, '0' FROM x");
            var error = Assert.Throws<Exception>(() => Open(ViewId.RejestrOperacjiListaView, form => new string[0], signIn: () =>
            {
                var service = LoginServiceTests.Start(out OptimaContext context);
                service.GetOperatorProperties("ADMIN", true);
                service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
                context.Version = VersionFactory.GetAssemblyFileVersion(); // as the start's LoginService sets it
                LoginServiceTests.UseTestServerCredential(context);
                return context;
            }));
            // Its ribbon, stored filters and MRU lists read the configuration database; the list's own T-SQL (ISNULL) then
            // stops on PostgreSQL as the grid binds.
            Assert.Contains("42883: function isnull", error.InnerException.Message);
            Assert.Contains("BindListPart", error.InnerException.StackTrace);
        }
    }
}
