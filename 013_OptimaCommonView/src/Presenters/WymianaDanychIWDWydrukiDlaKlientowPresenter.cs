/*
 * Reads and writes four print-option flags on one counterparty row in a client's accounting
 * database, matched by a database GUID. On load, PrepareCompanyDatabase decides whether the
 * current company sits on a client database and, if so, caches the accounting database name and
 * the GUID. The public read and save methods depend on that cached state and return at once when
 * the flag is false. Reading yields all-false options unless a matching row exists, and saving
 * sends one parameterized UPDATE.
 */
using System;
using Optima.Common.Logic;
using System.Data.SqlClient;

namespace Optima.Common.View.Presenters
{
    /// <summary>Prezenter widoku opcji z dodatkowego modułu "Wymiana IWD - wydruki dla kientów".</summary>
    public class WymianaDanychIWDWydrukiDlaKlientowPresenter : ComplexPresenter<IWymianaDanychIWDWydrukiDlaKlientowView>
    {
        /// <summary>Czy podmiot danej jest w bazie księgowej klienta.</summary>
        private bool _isAccountingDb = false;
        /// <summary>Ścieżka (fragment ciągu połączenia) do bazy księgowej klienta.</summary>
        private string _accountingDbName;
        /// <summary>Wartość pola Knt_BazaBR_GUID w Kontrahenci.Kontrahenci w bazie księgowej klienta.</summary>
        private string _client_Knt_BazaBR_GUID;

        /// <summary>Konstruktor prezentera.</summary>
        public WymianaDanychIWDWydrukiDlaKlientowPresenter(IWymianaDanychIWDWydrukiDlaKlientowView view) : base(view) { }

        /// <summary>Wczytanie.</summary>
        protected override void OnLoad()
        {
            // Runs before base.OnLoad so the cached database state is already set when the base
            // loading continues.
            PrepareCompanyDatabase();
            base.OnLoad();
        }

        #region inicjalizacja danych bazy księgowej
        /// <summary>Inicjalizacja danych bazy księgowej klienta.</summary>
        private void PrepareCompanyDatabase()
        {
            AccountOfficeHelper accountOfficeHelper = new AccountOfficeHelper(Context);
            // When this is false the name and GUID fields stay null and both public methods return
            // without touching the database.
            this._isAccountingDb = accountOfficeHelper.IsOnClientDB;

            if (this._isAccountingDb)
            {
                // The returned text is placed directly in front of "cdn.Kontrahenci" in both
                // statements, so it has to carry any separator it needs.
                this._accountingDbName = accountOfficeHelper.ComputeSqlAccessToAccountingDB(0);
                // The GUID is looked up from the logged-in company's id and becomes the WHERE key
                // in both the SELECT and the UPDATE.
                this._client_Knt_BazaBR_GUID = AccountOfficeHelper.GetDbGuidByID(this.Context, Context.LoginData.CompanyId);
            }
        }
        #endregion

        /// <summary>Odczytuje wartości wymaganych opcji z Kontrahenci.Kontrahenci w bazie księgowej klienta.</summary>
        public void ReadDataFromAccountingDbCounterpartyCard(out bool zapisyKsiegowe, out bool rejestrVatSprzedazy, out bool rejestrVatZakupu, out bool deklaracje)
        {
            // Out parameters must be assigned on every path, so all four start as false and stay
            // false on the early return or when no row is found.
            zapisyKsiegowe = false;
            rejestrVatSprzedazy = false;
            rejestrVatZakupu = false;
            deklaracje = false;

            if (!this._isAccountingDb)
                return;

            // Only the database name is formatted into the text; the GUID travels as a SQL
            // parameter.
            string commandText = string.Format("SELECT Knt_WydrukiBrZapKsieg, Knt_WydrukiBrRejVatSpr, Knt_WydrukiBrRejVatZak, Knt_WydrukiBrDekl FROM {0}cdn.Kontrahenci WHERE Knt_BazaBR_GUID = @Knt_BazaBR_GUID", this._accountingDbName);
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@Knt_BazaBR_GUID", System.Data.SqlDbType.VarChar) { Value = _client_Knt_BazaBR_GUID },
            };

            System.Data.DataTable dataTable = Context.Data.SqlUtils.GetSqlDataTable(commandText, false, parameters);

            // Only the first row is read if several share the GUID; with no rows the false
            // defaults are returned.
            if (dataTable.Rows.Count > 0)
                ConvertValuesToCounterpartyCardOptions(dataTable.Rows[0], out zapisyKsiegowe, out rejestrVatSprzedazy, out rejestrVatZakupu, out deklaracje);
        }
        /// <summary>Konwertuje odczytane wartości na opcje karty kontrahenta.</summary>
        private void ConvertValuesToCounterpartyCardOptions(System.Data.DataRow row, out bool zapisyKsiegowe, out bool rejestrVatSprzedazy, out bool rejestrVatZakupu, out bool deklaracje)
        {
            // Each column maps to true only when it equals 1, so 0 or 2 both give false; a DBNull
            // value makes Convert.ToInt32 throw InvalidCastException.
            zapisyKsiegowe = Convert.ToInt32(row["Knt_WydrukiBrZapKsieg"]) == 1;
            rejestrVatSprzedazy = Convert.ToInt32(row["Knt_WydrukiBrRejVatSpr"]) == 1;
            rejestrVatZakupu = Convert.ToInt32(row["Knt_WydrukiBrRejVatZak"]) == 1;
            deklaracje = Convert.ToInt32(row["Knt_WydrukiBrDekl"]) == 1;
        }

        /// <summary>Aktualizuje wartości wymaganych opcji w Kontrahenci.Kontrahenci w bazie księgowej klienta.</summary>
        public void SaveDataToAccountingDbCounterpartyCard(bool zapisyKsiegowe, bool rejestrVatSprzedazy, bool rejestrVatZakupu, bool deklaracje)
        {
            if (!this._isAccountingDb)
                return;

            string commandText = string.Format("UPDATE {0}cdn.Kontrahenci SET Knt_WydrukiBrZapKsieg = @Knt_WydrukiBrZapKsieg, Knt_WydrukiBrRejVatSpr = @Knt_WydrukiBrRejVatSpr, Knt_WydrukiBrRejVatZak = @Knt_WydrukiBrRejVatZak, Knt_WydrukiBrDekl = @Knt_WydrukiBrDekl WHERE Knt_BazaBR_GUID = @Knt_BazaBR_GUID", this._accountingDbName);
            // Booleans are written as TinyInt 1 or 0, which the read side turns back into true or
            // false through its equals-1 test.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@Knt_WydrukiBrZapKsieg", System.Data.SqlDbType.TinyInt) { Value = zapisyKsiegowe ? 1 : 0 },
                new SqlParameter("@Knt_WydrukiBrRejVatSpr", System.Data.SqlDbType.TinyInt) { Value = rejestrVatSprzedazy ? 1 : 0 },
                new SqlParameter("@Knt_WydrukiBrRejVatZak", System.Data.SqlDbType.TinyInt) { Value = rejestrVatZakupu ? 1 : 0 },
                new SqlParameter("@Knt_WydrukiBrDekl", System.Data.SqlDbType.TinyInt) { Value = deklaracje ? 1 : 0 },
                new SqlParameter("@Knt_BazaBR_GUID", System.Data.SqlDbType.VarChar) { Value = _client_Knt_BazaBR_GUID }
            };

            // The number of updated rows is not checked, so a GUID with no matching row changes
            // nothing and raises no error here.
            Context.Data.SqlUtils.ExecuteSqlQuery(commandText, parameters, false);
        }

    }
}
