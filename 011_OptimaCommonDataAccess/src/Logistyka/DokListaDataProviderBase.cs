/*
 * Base provider for document lists read from CDN.DokNagView joined to CDN.DokNag, with column
 * names built from a prefix passed in by derived classes. The constructor adds the common columns
 * and expressions for export status, kind, caretaker, stage code and counterparty. It also turns
 * on row processing, so derived classes can store a composite key in the DokNagKey column, which
 * GetRowKey returns. Setting WatekMailFiltr appends a cross apply that narrows the list to
 * documents linked to one mail thread.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Logistyka.Common;
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public class DokListaDataProviderBase : Logistyka_ListDataProviderBaseWithAttributesExpressions
    {
        #region ---Props.&Flds.

        protected string Prefix { get; set; }

        protected readonly OperatorHelper User;
        protected readonly Etapy Etapy;

        public static string KeyFieldColumnNameS
        {
            get { return "DokNagKey"; }
        }

        private string _watekMailFiltr;

        public string WatekMailFiltr
        {
            get { return _watekMailFiltr; }
            set { _watekMailFiltr = value; }
        }

        #endregion

        public DokListaDataProviderBase(IDataContext dataContext, [Localizable(false)] string prefix) : base(dataContext)
        {
            // Must be set first, because ValidFields and every expression below read Prefix.
            Prefix = prefix;

            User = new OperatorHelper(dataContext);
            // Uses stage type 3; the Status expression below reads EtapyLookup, so the stage
            // dictionary is loaded while this provider is constructed.
            this.Etapy = new Etapy(dataContext, 3);

            AddFields(ValidFields);
            // DoN_TS_Export is unprefixed and comes from the DokNag header table, so every From
            // has to join that table; 'E' marks a row that has an export timestamp.
            AddExpression("CASE WHEN DoN_TS_Export IS NULL THEN '' ELSE 'E' END", "StatusE");
            AddExpression(DokumentRodzajExpression(), "Rodzaj");
            AddExpression(LogistykaOpisy.SqlOpiekun(Prefix + "_OpiekunTyp", Prefix + "_OpiekunId", User.SqlCaseForOpeId(Prefix + "_OpiekunId", ItemsToShow.All)), "Opiekun");
            AddExpression(this.Etapy.SqlCaseGetKodEtapu(Prefix + "_Status"), "Status");

            AddExpression("cdn.DokNagKontrahent(" + Prefix + "_Typ," + Prefix + "_DoNID)", "Kontrahent");
            AddExpression("cdn.DokNagKontrahentNazwa(" + Prefix + "_Typ," + Prefix + "_DoNID)", "KontrahentNazwa");

            EnableRowProcessing = true;
        }

        public override string KeyFieldColumnName
        {
            get { return KeyFieldColumnNameS; }
        }

        protected override string CreateAttributeExpressionWhere(int attributeId)
        {
            // Attribute columns apply only to type 1 documents; with prefix DnV and attribute 7
            // the condition is DnV_Typ=1 AND DAt_DoNID = DnV_DoNID AND DAt_DeAId = 7.
            return string.Format(Prefix + "_Typ=1 AND DAt_DoNID = " + Prefix + "_DoNID AND DAt_DeAId = {0}", attributeId);
        }

        [Localizable(false)]
        protected string[] ValidFields
        {
            get
            {
                return new[] {Prefix + "_DoNID", Prefix + "_NumerPelny", 
                                            Prefix + "_Tytul", Prefix + "_NumerObcy", 
                                            Prefix + "_Dotyczy", Prefix + "_DataDok", 
                                            Prefix + "_OpiekunId", Prefix + "_OpiekunTyp", 
                                            Prefix + "_Status", Prefix + "_Typ", 
                                            Prefix + "_NumerString", Prefix + "_NumerNr", 
                                            Prefix + "_KatalogSymbol", Prefix + "_KatalogNazwa", "DoN_TS_Export"
                                         };
            }
        }

        [Localizable(false)]
        private string DokumentRodzajExpression()
        {
            // Type 1 shows the FJakoOznaczenieFirmowy text, and every other type shows the
            // WJakoOznaczenieWspolny text.
            return string.Format("CASE " + Prefix + "_Typ WHEN 1 THEN '{0}' ELSE '{1}' END",
                                                                                          ObiegDokumentowResources.FJakoOznaczenieFirmowy, 
                                                                                          ObiegDokumentowResources.WJakoOznaczenieWspolny);
        }

        #region ---Props.&Flds.

        [Localizable(false)]
        public static string FromTablesExpresion
        {
            get { return "CDN.DokNagView A JOIN cdn.DokNag B ON B.DoN_DoNID = A.DNV_DoNID"; }
        }

        #endregion

        protected override string From
        {
            get
            {
                // A null or empty filter keeps the plain join; otherwise the mail cross apply is
                // appended, so WatekMailFiltr must be set before the query text is built.
                if (string.IsNullOrEmpty(WatekMailFiltr))
                {
                    return FromTablesExpresion;
                }
                else
                {
                    return FromTablesExpresion + MailWiadomosciJoinString();
                }
            }
        }

        /// <summary>
        /// Zwraca SQL z JOINem na maile powiazane z dokumentami, wedlug parametru WatekMailFiltr
        /// </summary>
        protected string MailWiadomosciJoinString()
        {
            // CROSS APPLY keeps a document only when at least one related mail in the given thread
            // exists, and TOP 1 stops a document from repeating. The mail table is addressed by
            // the configuration database's server and name, and single quotes in the thread id are
            // doubled inside the literal.
            return
                string.Format(
                    @" CROSS APPLY( SELECT TOP 1 R.DoR_DokumentId FROM cdn.DokRelacje R  
inner join [{0}].[{1}].CDN.MailWiadomosci M on R.DoR_ParentGUID = M.MWD_IDWiadomosci 
WHERE R.DoR_DokumentTyp = 750 and R.DoR_DokumentId = A.DNV_DoNID and M.MWD_Watek = '{2}') CMWD ",
                    ListDataProviderBase.Context.OptimaAccess.ConfigDatabase.Server,
                    ListDataProviderBase.Context.OptimaAccess.ConfigDatabase.Database,
                    WatekMailFiltr.Replace("'", "''"));
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Keeps the default sort columns in every query, even when they are hidden.
            fields.AddIfNotContains(Prefix + "_NumerString");
            fields.AddIfNotContains(Prefix + "_NumerNr");
        }

        public override object GetRowKey(DataRow row)
        {
            // Returns the composite key object that a derived class stored in DokNagKey during row
            // processing, not a plain id.
            return row[KeyFieldColumnName];
        }

        protected override string[] DefaultSorting
        {
            get { return new[] { Prefix + "_NumerString", Prefix + "_NumerNr" }; }
        }
    }
}
