/*
 * Tests BazListaPresenter, which backs the login window's company list, against the configuration
 * database through Npgsql. The first test adds a company and module rows that give ADMIN every
 * module except KP for that company only. It then checks DBIdsModulesFilter: the filter is empty
 * while only KH is chosen, and becomes a NOT IN clause naming the new company once KP is chosen as
 * well. Its rows are deleted in finally. The second test checks that accepting with many items
 * allowed and no current row still accepts.
 */
using Moq;
using Npgsql;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The company list of the login window hides the companies whose per-operator module settings (CDN.BazModulyOperatora)
    /// lack a module chosen at sign-in: BazListaPresenter.DBIdsModulesFilter over the configuration database.
    /// </summary>
    // Signs in through the shared OptimaAccess as LoginPresenterTests do: not beside them.
    [Collection("OptimaAccess sign-in")]
    public class BazListaPresenterTests
    {
        [Fact]
        public void CompanyWithoutChosenModuleIsHidden()
        {
            // Builds the shared context with a signed-in core session and no message shower.
            var context = LoginPresenterTests.Context(null, loggedIn: true);
            int company, admin;
            using (var db = new NpgsqlConnection(ConfigDatabase.Connection.ConnectionString))
            {
                db.Open();
                Execute(db, "INSERT INTO CDN.Bazy (Baz_Nazwa) VALUES ('Firma bez KP')");
                // The new company's id is read back by its name, since the INSERT does not return
                // it.
                company = Scalar(db, "SELECT Baz_BazID FROM CDN.Bazy WHERE Baz_Nazwa = 'Firma bez KP'");
                admin = Scalar(db, "SELECT Ope_OpeID FROM CDN.Operatorzy WHERE Ope_Kod = 'ADMIN'");
                // Own settings of the operator for every company (else the operator's sign-in parameters count): every
                // module, and for the new company every module but KP (Ksiega Podatkowa).
                Execute(db, "INSERT INTO CDN.BazModulyOperatora (BMO_OpeID, BMO_BazID, BMO_UstawieniaOgolne, BMO_ModulKP, BMO_ModulKH, BMO_ModulST, BMO_ModulFA, BMO_ModulHA, BMO_ModulPK, BMO_ModulPKP, BMO_ModulANL, BMO_ModulANLP, BMO_ModulCRM, BMO_ModulCRMP, BMO_ModulKHP, BMO_ModulSRW, BMO_ModulOBD, BMO_ModulKB, BMO_ModulKBP, BMO_ModulHAP)"
                    + " SELECT " + admin + ", Baz_BazID, 0, CASE WHEN Baz_BazID = " + company + " THEN 0 ELSE 1 END, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 FROM CDN.Bazy"
                    + " WHERE NOT EXISTS (SELECT 1 FROM CDN.BazModulyOperatora WHERE BMO_OpeID = " + admin + " AND BMO_BazID = Baz_BazID)");
                try
                {
                    context.LoginData.OperatorId = admin;
                    // ADMIN's id is used with IsAdmin set to false, so the module rows inserted
                    // above are the ones the filter is checked against.
                    context.LoginData.IsAdmin = false;

                    context.LoginData.ModulesSelectedOnLoginWindow.Add(Module.KsiegaHandlowa);
                    // Every company has BMO_ModulKH = 1, so choosing only KH excludes nothing and
                    // the filter is an empty string.
                    Assert.Equal(string.Empty, BazListaPresenter.DBIdsModulesFilter(context));

                    context.LoginData.ModulesSelectedOnLoginWindow.Add(Module.KsiegaPodatkowa);
                    // The new company has BMO_ModulKP = 0, so once KP is also chosen its id must
                    // appear in a NOT IN list. ToUpperInvariant lets either letter case pass.
                    string filter = BazListaPresenter.DBIdsModulesFilter(context);
                    Assert.Contains("NOT IN", filter.ToUpperInvariant());
                    Assert.Contains(company.ToString(), filter);
                }
                finally
                {
                    // Module rows are deleted before the company, whatever the assertions did.
                    Execute(db, "DELETE FROM CDN.BazModulyOperatora WHERE BMO_OpeID = " + admin);
                    Execute(db, "DELETE FROM CDN.Bazy WHERE Baz_BazID = " + company);
                }
            }
        }

        [Fact]
        public void AcceptingManyCompaniesWithNoCurrentRowAcceptsTheChoice()
        {
            LoginPresenterTests.Context(null, loggedIn: true);
            var view = new Mock<IBazListaView>();
            view.SetupGet(v => v.CanAcceptManyItems).Returns(true);

            // No row is current in the list; with CanAcceptManyItems true, the view's
            // OnItemAccepted must still be called exactly once.
            new BazListaPresenter(view.Object).AcceptItem();

            view.Verify(v => v.OnItemAccepted(), Times.Once());
        }

        private static void Execute(NpgsqlConnection connection, string sql)
        {
            using (var command = new NpgsqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }

        private static int Scalar(NpgsqlConnection connection, string sql)
        {
            using (var command = new NpgsqlCommand(sql, connection))
                return System.Convert.ToInt32(command.ExecuteScalar());
        }
    }
}
