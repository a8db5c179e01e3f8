/*
 * Resolves named dynamic variables to display strings. GetDynamicVariableValue upper-cases the
 * requested name and switches on it. Most branches read ETYP and EID through GetCurrentTypAndId,
 * have a helper build SQL text, and run that text as a scalar through GetSqlQueryResult. Other
 * branches hand the id to query objects that take the current login. All state comes from the
 * OptimaContext singleton, and the expression-bodied properties re-read it on every access.
 * Unrecognised names, and documents whose type fits no branch, yield an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CDNBase;
using Documents.BankAccountQueries;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using Services.ServiceOrderQueries;

namespace DynamicExpressions
{
    internal class DynamicExpressionHandler : IDynamicExpressionHandler
    {
        private readonly OptimaContext _context;
        
        public DateTime Today => _context.OptimaAccess.GlobalVariables.Today;
        
        public string FullFirmDatabaseName => _context.OptimaAccess.FullCompanyDatabaseName;
        
        public string FullConfigDatabaseName => _context.OptimaAccess.FullConfigDatabaseName;
        
        public bool CIV => _context.OptimaAccess.CIV;
        
        public int OperatorId => _context.LoginData.Login.OperatorID;
        
        /// <summary>
        /// Explicit cast: if OperatorParam holds any other type, reading this property throws
        /// InvalidCastException.
        /// </summary>
        public string OperatorKod => ((IParametryOperatora)_context.LoginData.Login.OperatorParam).Akronim;

        public DynamicExpressionHandler()
        {
            _context = OptimaContext.Instance;
        }

        /// <summary>
        /// With no login it falls back to the symbol held by OptimaAccess. With a login it reads
        /// the WalNazwy row whose WNa_WNaID is 1. This is the only query here that passes true as
        /// cicFirm.
        /// </summary>
        private string SystemCurrencySymbol
        {
            get
            {
                if (_context.LoginData.Login == null)
                {
                    return _context.OptimaAccess.SystemCurrencySymbol;
                }

                return GetSqlQueryResult("select WNa_Symbol from cdn.WalNazwy where WNa_WNaID = 1", true)
                    .ToString();
            }
        }

        /// <summary>
        /// Only the requested name is upper-cased, so eDoZaplaty and EDOZAPLATY reach the same
        /// case. Lookups into variables use fixed upper-case keys and depend on that dictionary's
        /// own comparer.
        /// </summary>
        public string GetDynamicVariableValue(string dynamicVariable, IDictionary<string, DynamicVariable> variables)
        {
            string variable = dynamicVariable.ToUpper();

            switch (variable)
            {
                case "EPODMIOTKOD":
                case "EPODMIOTNAZWA":
                    {
                        // EPODMIOTTYP and EPODMIOTID must both be present and non-zero. If either
                        // is missing or zero, an empty string is returned before any query runs.
                        var podTyp = 0;
                        var podId = 0;
                        DynamicVariable dv = null;
                        
                        if (variables.TryGetValue("EPODMIOTTYP", out dv))
                            podTyp = Convert.ToInt32(dv.Value);
                        
                        if (podTyp == 0)
                            return string.Empty;
                        
                        if (variables.TryGetValue("EPODMIOTID", out dv))
                            podId = Convert.ToInt32(dv.Value);

                        if (podId == 0)
                            return string.Empty;

                        string sql;

                        // In the name query, SPACE(SIGN(LEN(x))) inserts one space only when the
                        // next part is non-empty. For example, parts 'A', 'B' and '' give 'A B'
                        // with no trailing space.
                        if (dynamicVariable.ToUpper() == "EPODMIOTKOD")
                            sql = "SELECT Pod_Kod";
                        else
                            sql = "SELECT Pod_Nazwa1 + SPACE(SIGN(LEN(Pod_Nazwa2))) + Pod_Nazwa2 + SPACE(SIGN(LEN(Pod_Nazwa3))) + Pod_Nazwa3";
                        sql += " FROM cdn.PodmiotyView WHERE Pod_PodmiotTyp = " + podTyp.ToString() + " AND Pod_PodID = " + podId.ToString();

                        return Convert.ToString(GetSqlQueryResult(sql, false));
                    }

                // The sysCur flag chooses the variant. With false, the query covers events with a
                // non-empty BZd_Waluta, or reads the plain amount columns for type 1001. With
                // true, it covers events with an empty BZd_Waluta, or reads the Sys columns.
                case "EDOZAPLATYWAL":
                    {
                        string sql = GetSqlForDoZaplaty(false, variables);
                        return Convert.ToDecimal(GetSqlQueryResult(sql, false)).ToString();
                    }

                case "EDOZAPLATYSYS":
                    {
                        string sql = GetSqlForDoZaplaty(true, variables);
                        return Convert.ToDecimal(GetSqlQueryResult(sql, false)).ToString();
                    }

                case "EWALUTAROZ":
                    {
                        string sql = GetSqlForRozliczenie(variables);
                        // The IF EXISTS query returns '' when no event carries a currency, and the
                        // system symbol is used in its place.
                        string val = Convert.ToString(GetSqlQueryResult(sql, false));

                        if (val == string.Empty)
                            val = SystemCurrencySymbol;

                        return val;
                    }

                // valSum comes from the sysCur=false query and is shown with the event's currency.
                // valWal comes from the sysCur=true query and is shown with the system symbol; for
                // type 1001 that query is skipped and valWal stays 0. Example under an en-US
                // culture: valSum 100 with EUR and valWal 40 with USD give '100.00 EUR, 40.00
                // USD'. If valSum is 0, only the second part prints, even when it is also 0,
                // giving '0.00 USD'.
                case "EDOZAPLATY":
                    {
                        string txt = string.Empty;

                        TypAndId tid = GetCurrentTypAndId(variables);

                        string sql = GetSqlForDoZaplaty(false, variables);
                        decimal valSum = Convert.ToDecimal(GetSqlQueryResult(sql, false));
                        
                        sql = GetSqlForDoZaplaty(true, variables);
                        decimal valWal = default(decimal);
                        
                        if (tid.Typ != 1001)
                        {
                            valWal = Convert.ToDecimal(GetSqlQueryResult(sql, false));
                        }
                        
                        sql = GetSqlForRozliczenie(variables);
                        string valSym = SystemCurrencySymbol;
                        string valRoz = Convert.ToString(GetSqlQueryResult(sql, false));

                        if (valRoz == string.Empty)
                            valRoz = valSym;

                        if (valSum != decimal.Zero)
                        {
                            txt = string.Format("{0:n2} {1}", valSum, valRoz);
                            if (valWal != decimal.Zero)
                                txt += string.Format(", {0:n2} {1}", valWal, valSym);
                        }
                        else
                            txt = string.Format("{0:n2} {1}", valWal, valSym);
                        
                        return txt;
                    }

                case "EAPFINOLINK":
                    {
                        string sql = GetSqlForApfinoLink(variables);
                        return Convert.ToString(GetSqlQueryResult(sql, false));
                    }

                case "ESERWISWARTOSCZLECENIASERWISOWEGO":
                    {
                        return GetSerwisWartoscZleceniaSerwisowego(variables);
                    }

                case "ESERWISNAZWAURZADZENIANAZLECENIUSERWISOWYM":
                    {
                        return GetSerwisNazwaUrzadzeniaNaZleceniuSerwisowym(variables);
                    }

                case "ETERMINOD":
                    {
                        return GetTerminOd(variables);
                    }

                case "ETERMINDO":
                    {
                        return GetTerminDo(variables);
                    }

                case "ENUMERRACHUNKUDLAPLATNOSCI":
                    {
                        return GetNumerRachunkuDlaPlatnosci(variables);
                    }

                case "ENUMERKSEF":
                    {
                        return GetNumerKSeF(variables);
                    }

                default:
                    return string.Empty;
            }
        }


        public string GetConfigVariable(string name)
        {
            return _context.ConfigAccess.GetValue(name);
        }

        public object GetSqlQueryResult(string sql, bool cicFirm)
        {
            return _context.Data.SqlUtils.GetSqlScalar(sql, cicFirm);
        }


        #region HELPERS

        /// <summary>
        /// Builds the outstanding-amount SQL but does not run it; an empty type/id pair returns an
        /// empty string. Type 1001 reads one event by BZd_BZdID and signs its remainder by
        /// BZd_Kierunek. Other types sum the remainders of all the document's events, negating
        /// those whose direction differs from DDf_KierunekOrg, and IsNull turns no rows into 0.
        /// </summary>
        private string GetSqlForDoZaplaty(bool sysCur, IDictionary<string, DynamicVariable> variables)
        {
            TypAndId tid = GetCurrentTypAndId(variables);

            if (tid.IsEmpty)
                return string.Empty;

            // bank event for bank transaction history operation
            if (tid.Typ == 1001)
            {
                if (sysCur)
                    return $"SELECT BZd_Kierunek*(BZd_KwotaSys-BZd_KwotaRozSys) FROM cdn.BnkZdarzenia WHERE BZd_BZdID = {tid.Id}";
                else
                    return $"SELECT BZd_Kierunek*(BZd_Kwota-BZd_KwotaRoz) FROM cdn.BnkZdarzenia WHERE BZd_BZdID = {tid.Id}";
            }

            string where = "BZd_DokumentID = " + tid.Id;
                
            var typ = 0;
                
            if (variables.TryGetValue("ETYP", out DynamicVariable dv))
                typ = Convert.ToInt32(dv.Value);

            // typ is the raw ETYP value, whereas tid.Typ is the mapped document type, so this
            // check uses the raw number.
            if (typ == 302 || typ == 305)
            {
                string sql = $"SELECT COUNT(*) FROM cdn.BnkZdarzenia JOIN cdn.DokDefinicje ON DDf_DDfID " +
                             $"= BZd_DDfID WHERE BZd_DokumentTyp = 1 AND " + where;
                // If no event with BZd_DokumentTyp = 1 exists for this id, the filter switches to
                // documents linked through TraNagRelacje that have the other type of the pair. Raw
                // 302 looks up linked 305 documents, and 305 looks up linked 302 documents.
                if (Convert.ToInt32(GetSqlQueryResult(sql, false)) == 0)
                {
                    int docTyp = 0;
                    if (typ == 302) docTyp = 305;
                    if (typ == 305) docTyp = 302;
                    where = $"(BZd_DokumentID IN (select TrR_FaId from cdn.TraNagRelacje WHERE TrR_TrNTyp = {typ} AND TrR_TrNId={tid.Id} AND TrR_FaTyp = {docTyp}))";
                }
            }

            string sql2 =
                    $"SELECT IsNull(SUM(IsNull(CASE WHEN BZd_Kierunek = DDf_KierunekOrg THEN BZd_Kwota-BZd_KwotaRoz" +
                                        $" ELSE -(BZd_Kwota-BZd_KwotaRoz) END, 0)), 0) FROM " +
                                        $"cdn.BnkZdarzenia JOIN cdn.DokDefinicje ON " +
                                        $"DDf_DDfID = BZd_DDfID WHERE BZd_DokumentTyp = {tid.Typ} AND " + where;

            // Only the summed query gets a currency filter: true keeps events with an empty
            // BZd_Waluta, and false keeps events that have any currency code.
            if (sysCur)
                sql2 += $" AND BZd_Waluta = ''";
            else
                sql2 += $" AND BZd_Waluta <> ''";

            return sql2;
        }

        /// <summary>
        /// Returns the first non-empty BZd_Waluta for the event (type 1001) or for the document.
        /// The IF EXISTS wrapper makes a missing row produce '' instead of an empty result set.
        /// </summary>
        private string GetSqlForRozliczenie(IDictionary<string, DynamicVariable> variables)
        {
            TypAndId tid = GetCurrentTypAndId(variables);

            if (tid.IsEmpty)
                return string.Empty;
            
            string sql = string.Empty;
            
            if (tid.Typ == 1001)
            {
                sql = $"SELECT TOP 1 BZd_Waluta FROM cdn.BnkZdarzenia WHERE BZd_BZdID = {tid.Id} AND BZd_Waluta <> ''";
                sql = $"IF EXISTS ({sql}) {sql} ELSE SELECT ''";
            }
            else
            {
                sql = $"SELECT TOP 1 BZd_Waluta FROM cdn.BnkZdarzenia WHERE BZd_DokumentTyp = {tid.Typ} AND BZd_DokumentID = {tid.Id} " +
                      $"AND BZd_Waluta <> ''";
                sql = $"IF EXISTS ({sql}) {sql} ELSE SELECT ''";
            }

            return sql;
        }



        /// <summary>
        /// A missing key, or a null Value passed to Convert.ToInt32, gives 0. The type is mapped
        /// through DocumentTypeForOptimaType.DocumentType, so the checks for 1001, 900 and 700
        /// compare against the mapped value.
        /// </summary>
        private TypAndId GetCurrentTypAndId(IDictionary<string, DynamicVariable> variables)
        {
            int typ = 0;
            int id = 0;

            if (variables.TryGetValue("ETYP", out DynamicVariable dv))
                typ = Convert.ToInt32(dv.Value);

            if (variables.TryGetValue("EID", out dv))
                id = Convert.ToInt32(dv.Value);

            return new TypAndId(DocumentTypeForOptimaType.DocumentType(typ), id);
        }

        /// <summary>
        /// Same shape as GetSqlForRozliczenie, except IsNull turns a NULL BZd_ApfinoLink into ''.
        /// </summary>
        private string GetSqlForApfinoLink(IDictionary<string, DynamicVariable> variables)
        {
            TypAndId tid = GetCurrentTypAndId(variables);

            if (tid.IsEmpty)
                return string.Empty;

            string sql = string.Empty;

            // bank transaction
            if (tid.Typ == 1001)
            {
                sql = $"SELECT TOP 1 BZd_ApfinoLink = IsNull(BZd_ApfinoLink, '') FROM cdn.BnkZdarzenia WHERE BZd_BZdID = {tid.Id}";
                sql = $"IF EXISTS ({sql}) {sql} ELSE SELECT ''";
            }
            else
            {
                sql = $"SELECT TOP 1 BZd_ApfinoLink = IsNull(BZd_ApfinoLink, '') FROM cdn.BnkZdarzenia WHERE BZd_DokumentTyp = {tid.Typ} AND BZd_DokumentID = {tid.Id}";
                sql = $"IF EXISTS ({sql}) {sql} ELSE SELECT ''";
            }

            return sql;
        }

        /// <summary>
        /// Handles only mapped type 900; any other type, or an empty pair, returns '' without
        /// creating a ServiceOrderQuery.
        /// </summary>
        private string GetSerwisWartoscZleceniaSerwisowego(IDictionary<string, DynamicVariable> variables)
        {
            TypAndId tid = GetCurrentTypAndId(variables);

            if (tid.IsEmpty)
                return string.Empty;

            if (tid.Typ != 900)
                return string.Empty;

            return new ServiceOrderQuery(_context.LoginData.Login, tid.Id).GetGrossAmount();
        }

        /// <summary>
        /// Uses the same gate as the gross-amount helper but returns the device name.
        /// </summary>
        private string GetSerwisNazwaUrzadzeniaNaZleceniuSerwisowym(IDictionary<string, DynamicVariable> variables)
        {
            TypAndId tid = GetCurrentTypAndId(variables);

            if (tid.IsEmpty)
                return string.Empty;

            if (tid.Typ != 900)
                return string.Empty;

            return new ServiceOrderQuery(_context.LoginData.Login, tid.Id).GetDeviceName();
        }

        /// <summary>
        /// Handles only mapped type 700. CRMCYKLID, read through GetCrmMoney and 0 when absent, is
        /// passed as the provider's third argument. GetTerminDo mirrors this method but reads the
        /// term end.
        /// </summary>
        private string GetTerminOd(IDictionary<string, DynamicVariable> variables)
        {
            TypAndId tid = GetCurrentTypAndId(variables);

            if (tid.IsEmpty)
                return string.Empty;

            if (tid.Typ != 700)
                return string.Empty;

            int typBzpId = GetCrmMoney(variables);

            return new CrmContactSchedule.CrmContactTermProvider(_context.LoginData.Login, tid.Id, typBzpId).GetCrmTermStart(true);
        }

        private string GetTerminDo(IDictionary<string, DynamicVariable> variables)
        {
            TypAndId tid = GetCurrentTypAndId(variables);

            if (tid.IsEmpty)
                return string.Empty;

            if (tid.Typ != 700)
                return string.Empty;

            int typBzpId = GetCrmMoney(variables);
            
            return new CrmContactSchedule.CrmContactTermProvider(_context.LoginData.Login, tid.Id, typBzpId).GetCrmTermEnd(true);
        }

        /// <summary>
        /// Uses ETYP when it is a defined OptimaType value and falls back to EPODTYP otherwise. The
        /// table prefix, compared case-insensitively, decides between TraNag and VatNag; any other
        /// prefix returns ''. The id is bound as a SQL parameter and read through GetSqlString.
        /// </summary>
        private string GetNumerKSeF(IDictionary<string, DynamicVariable> variables)
        {
            int typ = 0;
            int podTyp = 0;
            int id = 0;

            if (variables.TryGetValue("ETYP", out DynamicVariable dv))
                typ = Optima.Common.Helpers.ObjectExtensions.ToInteger(dv.Value);

            if (variables.TryGetValue("EPODTYP", out dv))
                podTyp = Optima.Common.Helpers.ObjectExtensions.ToInteger(dv.Value);

            if (variables.TryGetValue("EID", out dv))
                id = Optima.Common.Helpers.ObjectExtensions.ToInteger(dv.Value);

            OptimaType eOptimaTyp = OptimaType.None;

            if (System.Enum.IsDefined(typeof(OptimaType), typ))
                eOptimaTyp = (OptimaType) typ;
            else if (System.Enum.IsDefined(typeof(OptimaType), podTyp))
                eOptimaTyp = (OptimaType) podTyp;

            string viewPrefix = ViewIdForOptimaType.OptimaTablePrefix(eOptimaTyp);

            if (string.Equals("trn", viewPrefix, StringComparison.InvariantCultureIgnoreCase))
            {
                string sql = "SELECT TrN_NrKSeF FROM CDN.TraNag WHERE Trn_TrnID=@TrnID";
                return OptimaContext.Instance.Data.SqlUtils.GetSqlString(sql, false, new SqlParameter("@TrnID", id));

            }
            else if (string.Equals("van", viewPrefix, StringComparison.InvariantCultureIgnoreCase))
            {
                string sql = "SELECT VaN_NrKSeF FROM CDN.VatNag WHERE VaN_VaNID=@VaNID";
                return OptimaContext.Instance.Data.SqlUtils.GetSqlString(sql, false, new SqlParameter("@VaNID", id));

            }

            return string.Empty;
        }

        private int GetCrmMoney(IDictionary<string, DynamicVariable> variables)
        {
            int typBzpId = 0;

            if (variables.TryGetValue("CRMCYKLID", out DynamicVariable dv))
                typBzpId = Convert.ToInt32(dv.Value);

            return typBzpId;
        }

        /// <summary>
        /// Resolves OptimaType the same way as GetNumerKSeF and returns '' for None. Otherwise it
        /// passes the table prefix to DocumentBankAccountQuery for the given id.
        /// </summary>
        private string GetNumerRachunkuDlaPlatnosci(IDictionary<string, DynamicVariable> variables)
        {
            int typ = 0;
            int podTyp = 0;
            int id = 0;

            if (variables.TryGetValue("ETYP", out DynamicVariable dv))
                typ = Optima.Common.Helpers.ObjectExtensions.ToInteger(dv.Value);

            if (variables.TryGetValue("EPODTYP", out dv))
                podTyp = Optima.Common.Helpers.ObjectExtensions.ToInteger(dv.Value);

            if (variables.TryGetValue("EID", out dv))
                id = Optima.Common.Helpers.ObjectExtensions.ToInteger(dv.Value);

            OptimaType eOptimaTyp = OptimaType.None;

            if (System.Enum.IsDefined(typeof(OptimaType), typ))
                eOptimaTyp = (OptimaType)typ;
            else if (System.Enum.IsDefined(typeof(OptimaType), podTyp))
                eOptimaTyp = (OptimaType)podTyp;

            if (eOptimaTyp == OptimaType.None)
                return string.Empty;

            string viewPrefix = ViewIdForOptimaType.OptimaTablePrefix(eOptimaTyp);

            return new DocumentBankAccountQuery(_context.LoginData.Login, id).GetBankAccountNumber(viewPrefix);
        }
        #endregion
    }
}
