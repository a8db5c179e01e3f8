/*
 * Generic base for commands that create a customer document in a chosen currency, under the
 * cash-bank licenses. ExecuteCore checks the payload, opens a session, resolves exactly one
 * customer by partial name and resolves the currency by symbol. It then calls the subclass's
 * CreateDocument. The new document goes to GetDocumentElements and, if that yields a recordset, to
 * SetDocumentElements before the session is saved. Subclasses only build the document object;
 * lookup, element generation, saving and filling the result stay here.
 */
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using AiAssistantCommands;
using CustomerCurrencyItems;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using static OP_KASBOLib.IRozrachunekExt2;

namespace CustomerDocuments
{
    abstract class CustomerDocumentCommand<TPayload> : LicensedCommandBase<TPayload> where TPayload : CustomerCurrencyItemBase, new()
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { ProcedureId.CashBankDocuments };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new License[]{
                License.CashBankPlus, License.CashBank
            };
        }

        /// <summary>
        /// Checks only that the key is present and its value is non-null; empty text is caught
        /// after ToString in CheckPayload.
        /// </summary>
        private static bool HasValidIdentifier(IDictionary<string, object> payload, string name)
        {
            return payload.ContainsKey(name) && payload[name] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> payload, TPayload result)
        {

            // The result is disabled first, so any return before the end leaves it reporting
            // failure.
            result.IsEnabled(false);
            string kontrahentNazwa;
            string waluta;

            if (!CheckPayload(payload, out kontrahentNazwa, out waluta))
            {
                return;
            }

            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                var kontrahent = WyszukajKontrahenta(kontrahentNazwa, session);
                // If no single customer matches, nothing is created or saved and the result stays
                // disabled.
                if (kontrahent != null)
                {
                    // Single quotes are doubled because the currency symbol is placed into a SQL
                    // filter as text.
                    var getWaluta = waluta.Replace("'", "''");
                    var getWalutaSql = $"WNa_Symbol = '{getWaluta}'";

                    var walutaObj = session.CreateObject("CDN.Waluty", getWalutaSql) as CDNHeal.Waluta;

                    object document = CreateDocument(session, kontrahent, walutaObj);

                    // Elements are prepared only after CreateDocument has set the customer and
                    // currency, and before Save, so the saved document already holds them.
                    ADODB.Recordset rs = GetDocumentElements(document);
                    
                    if (rs != null)
                    {
                        SetDocumentElements(document, rs);
                    }

                    session.Save();

                    result.IsEnabled(true);
                    result.kontrahent_nazwa = kontrahentNazwa;
                    result.waluta = waluta;
                }

            }

        }
        
        /// <summary>
        /// Returns true only when both keys are present, non-null and non-empty. On failure it
        /// returns false, and the out values hold whatever was set so far, possibly null.
        /// </summary>
        private bool CheckPayload(IDictionary<string, object> payload, out string nazwaKontrahenta, out string waluta)
        {
            nazwaKontrahenta = waluta = null;

            if (!HasValidIdentifier(payload, "kontrahent_nazwa"))
            {
                return false;
            }

            nazwaKontrahenta = payload["kontrahent_nazwa"].ToString();
            if (string.IsNullOrEmpty(nazwaKontrahenta))
            {
                return false;
            }

            if (!HasValidIdentifier(payload, "waluta"))
            {
                return false;
            }

            waluta = payload["waluta"].ToString();
            if (string.IsNullOrEmpty(waluta))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Przygotowuje elementy dla wstępnie utworzonego dokumentu
        /// </summary>
        /// <param name="document">utworzony wstępnie dokument</param>
        protected virtual ADODB.Recordset GetDocumentElements(object document)
        {

            // NotaOdsetkowa is tested before DokumentKK. Any other document type returns null, and
            // element generation is skipped.
            var notaOdsetkowa = document as OP_KASBOLib.NotaOdsetkowa;

            if (notaOdsetkowa != null)
            {
                return notaOdsetkowa.PrzygotujElementy(0);
            }

            var dokumentKK = document as OP_KASBOLib.DokumentKK;

            if (dokumentKK != null)
            {
                return dokumentKK.PrzygotujElementy(0);
            }

            return null;
        }

        /// <summary>
        /// Generuje elementy dla wstępnie utworzonego dokumentu
        /// </summary>
        /// <param name="document">dokument</param>
        /// <param name="rs">recordset z podstawowymi elementami</param>
        protected virtual void SetDocumentElements(object document, ADODB.Recordset rs)
        {
            // Mirrors GetDocumentElements: the same two types are recognized, and any other object
            // is left untouched.
            var notaOdsetkowa = document as OP_KASBOLib.NotaOdsetkowa;

            if (notaOdsetkowa != null)
            {
                notaOdsetkowa.GenerujElementy(rs);
                return;
            }

            var dokumentKK = document as OP_KASBOLib.DokumentKK;

            if (dokumentKK != null)
            {
                dokumentKK.GenerujElementy(rs);
            }
        }

        /// <summary>
        /// Wyszukuje kontrahenta tylko wtedy gdy wyczyta jednego kontrahenta
        /// </summary>
        /// <param name="nazwaKontrahenta">Nazwa Kontrahenta</param>
        /// <param name="session">Sesja</param>
        /// <returns>Zwraca null w przypadku braku wyczytania pojedynczego kontrahenta</returns>
        private CDNHeal.Kontrahent WyszukajKontrahenta(string nazwaKontrahenta, CDNBase.AdoSessionClass session)
        {

            var query = new Optima.Common.Logic.DataReaders.Handel.KntListaDataReader(Context);
            // Counts customers whose Knt_Nazwa1 contains the text anywhere. For example, "Abc"
            // matches both "Abc Ltd" and "XAbc", so the count is 2 and no customer is returned.
            var dataReaderResult = query.Select("COUNT(*)").FromDefaultSource().Where("Knt_Nazwa1 LIKE '%' + @KntNazwa + '%'");

            var result = dataReaderResult.GetSqlInt(new SqlParameter("@KntNazwa", System.Data.SqlDbType.NVarChar)
            {
                Value = nazwaKontrahenta
            });

            if (result == 1)
            {
                // The object is loaded with the same contains filter, so with a count of exactly 1
                // it is that single customer. Quotes are doubled for the inline SQL text.
                return session.CreateObject("CDN.Kontrahenci", $"Knt_Nazwa1 LIKE '%{nazwaKontrahenta.Replace("'", "''")}%'") as CDNHeal.Kontrahent;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Subclasses create the document in the session and set its customer and currency. The
        /// returned object must be a type that GetDocumentElements recognizes, or no elements are
        /// generated.
        /// </summary>
        protected abstract object CreateDocument(CDNBase.AdoSessionClass session, CDNHeal.Kontrahent kontrahent, CDNHeal.Waluta waluta);
    }
}
