/*
 * Reads and removes settlement records in CDN.KsiRozrachunki and the data linked to them, using
 * SQL text and stored procedures run through optimaContext, plus the CDN.RozliczenieR2R COM object
 * for bank and cash clearings in BnkRozKwoty. Usun(KRoId) is the central delete path. It reads the
 * linked decrees and the document ids, runs KRo_KasujRozliczenie, refreshes the status on both
 * sides, removes the accounting entries and then the clearing. UsunZapisKsiegowy can call Usun
 * again on other records through new instances. Each instance caches configuration values and the
 * user's yes/no answer about deleting clearings, and nested instances receive and hand back that
 * answer. Messages and errors go to the log when one is set, otherwise to the MessageShower,
 * usually by way of the main-thread invoker.
 */
using System;
using System.ComponentModel;
using System.Text;
using ADODB;
using CDNBase;
using CDNR2R;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Logic.Properties;
using Optima.Common.Messages;
using ValueConversions;

namespace Optima.Common.Logic.Services
{
    using Resources = Optima.Common.Logic.Properties.Resources;
    /// <summary>
    /// The cached fields autoRozliczeniaRozrachunki and symbolWalutySystemowej are loaded on first
    /// use and never reset by this class, so they hold for the lifetime of one instance.
    /// </summary>
    public class RozrachunkiUtils
    {
        /// <summary>
        /// Niepodlega is 0 and the other members follow as 1 to 3. StatusRozrachunkuShortString
        /// maps each member to a one-letter code.
        /// </summary>
        public enum StatusRozrachunku
        {
            Niepodlega = 0,
            Nierozliczony,
            RozliczonyCzesciowo,
            RozliczonyCalkowicie
        }

        /// <summary>
        /// Dekret is 1 and BO is 2, matching the KRo_Typ and ADokTyp checks below, where 1 selects
        /// the DeEID column and any other type selects the BoEID column.
        /// </summary>
        public enum DokTyp
        {
            Dekret = 1,
            BO
        }

        /// <summary>
        /// Undefined means the user has not been asked yet. CheckUsuwanieRozliczen replaces it with
        /// Yes or No after the first question.
        /// </summary>
        public enum UsuwanieRozliczenType
        {
            Undefined = 0,
            Yes,
            No
        }

        public ILog log;
        /// <summary>
        /// The value 0 means not yet loaded. OkresObrachunkowyID then fills it from the
        /// "BiezOkresObr" setting. Being public, a non-zero value set from outside overrides the
        /// configuration.
        /// </summary>
        public int okresObrachunkowyID;
        protected OptimaContext optimaContext;
        /// <summary>
        /// The value -1 means not yet read. A configured 0 makes UpdateBrkId and RozliczDokumentyKB
        /// return early and makes UsunRozliczenieKB only unlink the clearing.
        /// </summary>
        protected int autoRozliczeniaRozrachunki = -1;
        /// <summary>
        /// An empty value means not loaded. If the database yields '', the query runs again on
        /// every access.
        /// </summary>
        protected string symbolWalutySystemowej = "";
        /// <summary>
        /// Copied into and back from the nested instances in UsunZapisKsiegowy, so one answer
        /// covers a whole chain of deletions.
        /// </summary>
        protected UsuwanieRozliczenType usuwanieRozliczen;

        [Localizable(false)]
        public string StatusRozrachunkuShortString(StatusRozrachunku AStatusRozrachunku)
        {
            if (AStatusRozrachunku == StatusRozrachunku.Niepodlega)
                return "-";
            if (AStatusRozrachunku == StatusRozrachunku.Nierozliczony)
                return "N";
            if (AStatusRozrachunku == StatusRozrachunku.RozliczonyCzesciowo)
                return "C";
            if (AStatusRozrachunku == StatusRozrachunku.RozliczonyCalkowicie)
                return "R";
            return "";
        }

        /// <summary>
        /// Leaves usuwanieRozliczen at Undefined, so the first clearing deletion with automatic
        /// clearing enabled shows the confirmation dialog.
        /// </summary>
        public RozrachunkiUtils(OptimaContext AOptimaContext, ILog ALog)
        {
            this.log = ALog;
            optimaContext = AOptimaContext;
        }

        /// <summary>
        /// Passing Yes or No presets the answer, and CheckUsuwanieRozliczen then never shows the
        /// dialog.
        /// </summary>
        public RozrachunkiUtils(OptimaContext AOptimaContext, UsuwanieRozliczenType AUsuwanieRozliczen, ILog ALog)
        {
            this.log = ALog;
            optimaContext = AOptimaContext;
            usuwanieRozliczen = AUsuwanieRozliczen;
        }

        /// <summary>
        /// Callers read this after a deletion to carry the user's answer forward, as
        /// UsunZapisKsiegowy does.
        /// </summary>
        public UsuwanieRozliczenType UsuwanieRozliczen
        {
            get { return usuwanieRozliczen; }
            set { usuwanieRozliczen = value; }
        }

        public string SymbolWalutySystemowej
        {
            get
            {
                if (string.IsNullOrEmpty(symbolWalutySystemowej))
                {
                    // ISNULL turns a missing row for WNa_WNaID = 1 into an empty string instead of
                    // no value.
                    var sql = "SELECT ISNULL((SELECT WNa_Symbol FROM CDN.WalNazwy WHERE WNa_WNaID = 1),'')";
                    symbolWalutySystemowej = GetSqlScalar(sql, true).ToString();
                }

                return symbolWalutySystemowej;
            }
        }

        [Localizable(false)]
        public bool ZrodloRoznicyKursowej(int InKRoId, int InDeEId, int lowerGreater, ref int KRoId, ref int DekTyp, ref int DekId)
        {
            string sql = "";
            if (InKRoId != 0)
                sql = string.Format("exec CDN.KRo_ZrodloRoznicyKursowej {0}, NULL", InKRoId);
            else
                sql = string.Format("exec CDN.KRo_ZrodloRoznicyKursowej NULL, {0}", InDeEId);

            Recordset RS = optimaContext.Data.SqlUtils.GetSqlRecordset(sql, false);
            bool Znaleziono = RS.RecordCount > 0;
            if (Znaleziono)
            {
                // Reads the current row of the recordset without calling MoveFirst, so the values
                // come from wherever the recordset is positioned.
                int AB = ObjectExtensions2.ToInt(RS.Fields["AB"].Value);
                string s = "A";
                if (lowerGreater == 1)
                {
                    if (AB == 1)
                        s = "A";
                    else
                        s = "B";
                }
                else
                {
                    if (AB == 1)
                        s = "B";
                    else
                        s = "A";
                }

                string kRoId = "KRoId" + s;
                string typ = "Typ" + s;
                string dekId = "DekId" + s;

                KRoId = ObjectExtensions2.ToInt(RS.Fields[kRoId].Value);
                DekTyp = ObjectExtensions2.ToInt(RS.Fields[typ].Value);
                DekId = ObjectExtensions2.ToInt(RS.Fields[dekId].Value);
            }

            return Znaleziono;
        }
        [Localizable(false)]
        public bool DekretyRozliczen(DokTyp ATyp, int ADokID, ref string NumerDokumentu, ref int TypRozliczenia)
        {
            bool Result = false;
            string sql = "";
            if (ATyp == DokTyp.Dekret)
                sql = string.Format("select * from cdn.KRo_DekretyRozliczen({0}, null)", ADokID);
            else if (ATyp == DokTyp.BO)
                sql = string.Format("select * from cdn.KRo_DekretyRozliczen(null, {0})", ADokID);

            Recordset RS = optimaContext.Data.SqlUtils.GetSqlRecordset(sql, false);
            if (RS.RecordCount > 0)
            {
                RS.MoveFirst();
                NumerDokumentu = RS.Fields["RozliczenieDokument"].Value.ToString();
                TypRozliczenia = ObjectExtensions2.ToInt(RS.Fields["DokumentTyp"].Value);
                string boN_Bufor = ATyp == DokTyp.Dekret ? "DeN_Bufor" : "BoN_Bufor";
                Result = ObjectExtensions2.ToInt(RS.Fields[boN_Bufor].Value) != 1;
            }


            return Result;
        }

        [Localizable(false)]
        public int RozliczoneRozrachunki(DokTyp ATyp, int ADokID)
        {
            int result = 0;
            string sql = "";
            if (ATyp == DokTyp.Dekret)
                sql = "if exists(select * from CDN.KsiRozrachunki inner join CDN.DekretyElem on (KRo_DeEID = DeE_DeEID) " +
                      "where DeE_DeNID= " + ADokID + " and KRo_Kwota<>0.00) select 1 else select 0";
            else if (ATyp == DokTyp.BO)
                sql = "if exists(select * from CDN.KsiRozrachunki inner join CDN.BOElem on (KRo_BOEID = BOE_BOEID) " +
                      "where BOE_BONID= " + ADokID + " and KRo_Kwota<>0.00) select 1 else select 0 ";
            object v = GetSqlScalar(sql, false);
            if (v != null)
                result = int.Parse(v.ToString());
            else
                result = 0;

            return result;
        }

        [Localizable(false)]
        public bool PodajDokumenty(int AKRoID, ref object ASrcDokTyp, ref object ASrcDokID,
            ref object ADstDokTyp, ref object ADstDokID, ref int BRKID)
        {
            string sql = string.Format("select KRo_Typ, " +
                "case KRo_Typ when 1 then KRo_DeEID else  KRo_BoEID end as KRo_DokID, " +
                "IsNull(KRo_BRKID, 0) as BRKID " +
                "from CDN.KsiRozrachunki where KRo_KRoID = {0} or KRo_RozliczenieID = {0}",
                AKRoID);
            Recordset RS = optimaContext.Data.SqlUtils.GetSqlRecordset(sql, false);
            BRKID = 0;
            if (RS.RecordCount > 0)
            {
                RS.MoveFirst();
                int i = 0;
                while (!RS.EOF)
                {
                    int Typ = ObjectExtensions2.ToInt(RS.Fields["KRo_Typ"].Value);
                    int DokID = ObjectExtensions2.ToInt(RS.Fields["KRo_DokID"].Value);

                    if (BRKID == 0)
                        BRKID = ObjectExtensions2.ToInt(RS.Fields["BRKID"].Value);

                    if (i == 0)
                    {
                        ASrcDokTyp = Typ;
                        ASrcDokID = DokID;
                    }
                    else
                    {
                        ADstDokTyp = Typ;
                        ADstDokID = DokID;
                    }

                    RS.MoveNext();

                    i++;
                }
            }

            return RS.RecordCount > 0;
        }

        public void AktualizujStatusRozrachunku(int ATyp, int ADokID)
        {
            // A zero type or id means there is nothing to refresh, so the procedure is not called.
            if (ATyp == 0)
                return;
            if (ADokID == 0)
                return;
            string sql = string.Format("exec CDN.KRo_AktualizujStatusRozrachunku {0}, {1}", ATyp, ADokID);
            GetSqlRecordset(sql);
        }

        [Localizable(false)]
        public void AktualizujStatusRozrachunku(int AKRoID)
        {
            string sql = string.Format("select distinct KRo_Typ, " +
                "case KRo_Typ when 1 then KRo_DeEID else  KRo_BoEID end as KRo_DokID " +
                "from CDN.KsiRozrachunki where KRo_KRoID = {0} or KRo_RozliczenieID = {0}",
                AKRoID);
            Recordset RS = optimaContext.Data.SqlUtils.GetSqlRecordset(sql, false);
            if (RS.RecordCount > 0)
            {
                RS.MoveFirst();
                while (!RS.EOF)
                {
                    object Typ = RS.Fields["KRo_Typ"].Value;
                    object DokID = RS.Fields["KRo_DokID"].Value;
                    if (!(Typ.IsNullOrDBNull() || DokID.IsNullOrDBNull()))
                        AktualizujStatusRozrachunku(ObjectExtensions2.ToInt(Typ), ObjectExtensions2.ToInt(DokID));
                    RS.MoveNext();
                }
            }
        }

        public int UsunRozrachunki(DokTyp ATyp, int ADokID)
        {
            return UsunRozrachunek(ATyp, ADokID);
        }

        [Localizable(false)]
        public int UsunRozrachunek(DokTyp ATyp, int ADokID)
        {
            int result = 0;
            string sql = "";
            if (ATyp == DokTyp.Dekret)
                sql = "select KRo_KRoID from CDN.KsiRozrachunki inner join CDN.DekretyElem on (KRo_DeEID = DeE_DeEID)" +
                      " where DeE_DeNID= " + int.Parse(ADokID.ToString());
            else
                sql = "select KRo_KRoID from CDN.KsiRozrachunki inner join CDN.BOElem on (KRo_BOEID = BOE_BOEID) " +
                      "where BOE_BONID= " + ADokID;

            Recordset RS = optimaContext.Data.SqlUtils.GetSqlRecordset(sql, false);
            if (RS.RecordCount > 0)
            {
                RS.MoveFirst();
                while (!RS.EOF)
                {
                    int KRoID = ObjectExtensions2.ToInt(RS.Fields["KRo_KRoID"].Value);

                    UsunRozliczenie(KRoID);

                    RS.MoveNext();
                }
            }

            return result;
        }

        [Localizable(false)]
        public int UsunRozrachunekFromDeEID(int ADokID)
        {
            var result = 0;
            string sql = string.Format(
                "select " +
                "Dok.KRo_KRoID as DokKroId, " +
                "Dok.KRo_Typ as DokTyp, " +
                " case when Dok.KRo_Typ = 1 then Dok.KRo_DeEId else Dok.KRo_BoEId end as DokDokId, " +
                "Roz.KRo_KRoID as RozKRoId, " +
                "Roz.KRo_Typ as RozTyp, " +
                " case when Roz.KRo_Typ = 1 then Roz.KRo_DeEId else Roz.KRo_BoEId end as RozDokId " +
                "from CDN.KsiRozrachunki Dok " +
                "left outer join CDN.KsiRozrachunki Roz on (Dok.KRo_KRoId = Roz.KRo_RozliczenieId) " +
                "where Dok.KRo_DeEID = {0}",
                ADokID);
            Recordset RS = optimaContext.Data.SqlUtils.GetSqlRecordset(sql, false);
            if (RS.RecordCount > 0)
            {
                RS.MoveFirst();
                while (!RS.EOF)
                {
                    int dokKroId = ObjectExtensions2.ToInt(RS.Fields["DokKroId"].Value);
                    if (dokKroId != 0)
                        this.Usun(dokKroId);
                    RS.MoveNext();
                }
            }

            return result;
        }

        public int OkresObrachunkowyID
        {
            get
            {
                // Loads the current period from the "BiezOkresObr" setting while the field is 0. A
                // configured 0 therefore causes a re-read on each access.
                okresObrachunkowyID = okresObrachunkowyID == 0 ? optimaContext.ConfigAccess.GetIntValue("BiezOkresObr") : okresObrachunkowyID;
                return okresObrachunkowyID;
            }
        }

        public int AutoRozliczeniaRozrachunki
        {
            get
            {
                // Reads the setting only while the field holds the -1 sentinel. A configured 0 is
                // cached like any other value.
                autoRozliczeniaRozrachunki = autoRozliczeniaRozrachunki == -1 ? optimaContext.ConfigAccess.GetIntValue("AutoRozliczeniaRozrachunki") : autoRozliczeniaRozrachunki;
                return autoRozliczeniaRozrachunki;
            }
        }


        public int UsunRozliczenie(int AKRoID)
        {
            // Runs KRo_KasujRozliczenie for this single record with the current period and a final
            // argument of 1, then returns 1 without checking the outcome.
            string sql = string.Format("exec CDN.KRo_KasujRozliczenie {0}, {1}, 1", AKRoID, OkresObrachunkowyID);
            GetSqlRecordset(sql);
            return 1;
        }

        [Localizable(false)]
        public string StatusRozrachunkuShortString(int ARozrachunek, decimal AKwotaDokumentu, int ADeEID)
        {
            string result = "-";

            if (ARozrachunek != 0)
            {
                string sql = "if exists(select * from CDN.KsiRozrachunki where KRo_Typ = 1 and KRo_DeEId = " + ADeEID + ") " +
                             " select top 1 isnull(KRo_SumRozliczen, 0) from CDN.KsiRozrachunki where KRo_Typ = 1 and KRo_DeEId = " + ADeEID +
                             " else " +
                             " select 0.0";
                decimal SumaRozliczen = ObjectExtensions2.ToDecimal(GetSqlScalar(sql, false));
                decimal Roznica = AKwotaDokumentu - SumaRozliczen;
                if (AKwotaDokumentu != 0.0M)
                {
                    if (Roznica == 0.0M || Roznica < 0.0M)
                        return "R";
                }

                if (Roznica < AKwotaDokumentu)
                    result = "C";
                else
                    result = "N";
            }

            return result;
        }

        [Localizable(false)]
        public int DokumentyKsiegoweCount(long ADekID, long ANO, long APS, long APZ)
        {
            string sql = "select count(*) from " +
                " CDN.KsiRozrachunki L " +
                "left outer join  CDN.KsiRozrachunki R on (L.KRo_KRoID = R.KRo_RozliczenieID) " +
                "where (L.KRo_DeEID = {0} or L.KRo_BOEID = {0}) " +
                "and exists( " +
                "select * from CDN.KsiDokElem " +
                "join CDN.KsiDokNag on (KDE_KDNID = KDN_KDNID) " +
                "where KDN_Bufor <> -1 and KDN_Typ = {1} and (KDE_KRoID = L.KRo_KRoID or KDE_KRoID = L.KRo_RozliczenieID) " +
                "or KDN_Typ in ({2}, {3}) and (KDE_DeEID = L.KRo_DeEID or KDE_BoEID = L.KRo_BoEID " +
                "or KDE_DeEID = R.KRo_DeEID or KDE_BoEID = R.KRo_BoEID)" +
                ")";

            sql = string.Format(sql, ADekID, ANO, APS, APZ);
            return ObjectExtensions2.ToInt(GetSqlScalar(sql, false));
        }

        [Localizable(false)]
        private void SprawdzZdarzenia(int ADokTyp, int AID, ref int AZdarzTyp, ref int AIdZdarzen)
        {
            AZdarzTyp = 0;
            AIdZdarzen = 0;

            if (ADokTyp == 1)
            {
                string sql = string.Format("select IsNull(DeE_BZdId, 0) from cdn.DekretyElem where DeE_DeEId = {0}", AID);
                AIdZdarzen = ObjectExtensions2.ToInt(GetSqlScalar(sql, false));
                if (AIdZdarzen != 0)
                {
                    AZdarzTyp = 1;
                    return;
                }

                sql = string.Format("select BZd_BZdID from cdn.BnkZdarzenia where BZd_DokumentTyp in (27, 28) and BZd_DokumentID = {0}", AID);
                AIdZdarzen = ObjectExtensions2.ToInt(GetSqlScalar(sql, false));
                if (AIdZdarzen != 0)
                {
                    AZdarzTyp = 1;
                    return;
                }

                sql = string.Format("if exists(select DeE_DokumentId from cdn.DekretyElem where DeE_DokumentTyp = 14 and DeE_DeEId = {0}) " +
                      "select DeE_DokumentId from cdn.DekretyElem where DeE_DokumentTyp = 14 and DeE_DeEId = {0}; else select 0;", AID);
                AIdZdarzen = ObjectExtensions2.ToInt(GetSqlScalar(sql, false));
                if (AIdZdarzen != 0)
                    AZdarzTyp = 2;
            }
            else if (ADokTyp == 2)
            {
                string sql = string.Format("select BZd_BZdID from cdn.BnkZdarzenia where BZd_DokumentTyp in (39, 40) and BZd_DokumentID = {0}", AID);
                AIdZdarzen = ObjectExtensions2.ToInt(GetSqlScalar(sql, false));
                if (AIdZdarzen != 0)
                    AZdarzTyp = 1;
            }
        }

        public bool RozliczenieKBExists(int BRKId)
        {
            string sql = string.Format("if exists (select * from cdn.BnkRozKwoty where BRK_BRKID = {0}) select 1; else select 0;", BRKId);
            return ObjectExtensions2.ToInt(GetSqlScalar(sql, false)) != 0;
        }

        public void UsunRozliczenieKB(int BRKId)
        {
            // Does nothing for a zero id or for an id with no BnkRozKwoty row. The session is
            // disposed when the using block ends.
            if (BRKId == 0)
                return;

            if (!RozliczenieKBExists(BRKId))
                return;

            using (AdoSessionClass Session = optimaContext.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                IRozliczenieR2R Rozliczenie = Session.CreateObject("CDN.RozliczenieR2R", Type.Missing) as IRozliczenieR2R;
                // The user is asked only when automatic clearing is enabled. On Yes, the clearing
                // is deleted through Usun(BRKId, 1). On No, or when automatic clearing is
                // disabled, only the link to the settlement record is removed.
                if (AutoRozliczeniaRozrachunki != 0)
                {
                    if (CheckUsuwanieRozliczen())
                        Rozliczenie.Usun(BRKId, 1);
                    else
                        Rozliczenie.UsunPowiazanieDoRozrachunku(BRKId);
                }
                else
                {
                    Rozliczenie.UsunPowiazanieDoRozrachunku(BRKId);
                }
            }
        }

        private bool CheckUsuwanieRozliczen()
        {
            // The dialog is shown at most once per instance. The answer is then reused for every
            // later deletion, including those made by nested instances that received it.
            if (usuwanieRozliczen == UsuwanieRozliczenType.Undefined)
            {
                if (ShowConfirm(Resources.RozrachunkiUtils_Zaznaczone_rozrachunki_sa_polaczone_z_rozliczeniami, Resources.RozrachunkiUtils_Usuwanie_rozrachunkow))
                    usuwanieRozliczen = UsuwanieRozliczenType.Yes;
                else
                    usuwanieRozliczen = UsuwanieRozliczenType.No;
            }

            return usuwanieRozliczen == UsuwanieRozliczenType.Yes;
        }

        public bool BezRozliczenia(Recordset InputRecordSet)
        {
            // Reads the flags from the recordset's current row. A null or empty recordset counts
            // as true, which makes UpdateBrkId and RozliczDokumentyKB skip their work.
            bool Result = true;

            if (InputRecordSet != null && InputRecordSet.RecordCount > 0)
            {
                int BezRozliczeniaDok = ObjectExtensions2.ToInt(InputRecordSet.Fields["Dok_BezRozliczenia"].Value);
                int BezRozliczeniaRoz = ObjectExtensions2.ToInt(InputRecordSet.Fields["Roz_BezRozliczenia"].Value);
                Result = (BezRozliczeniaDok != 0 || BezRozliczeniaRoz != 0);
            }

            return Result;
        }

        public void UpdateBrkId(Recordset InputRecordSet, int BrkId)
        {
            // Returns early when automatic clearing is off, when BrkId is 0, or when either side
            // is flagged as having no clearing. Only then does it move to the first row. Example:
            // with BrkId 7, Dok_KRoId 10 and Roz_KRoId 11, two updates set KRo_BRKID = 7 on
            // records 10 and 11.
            if (AutoRozliczeniaRozrachunki == 0)
                return;
            if (BrkId == 0)
                return;
            if (BezRozliczenia(InputRecordSet))
                return;

            if (InputRecordSet != null && InputRecordSet.RecordCount > 0)
            {
                InputRecordSet.MoveFirst();

                int KRoId = ObjectExtensions2.ToInt(InputRecordSet.Fields["Dok_KRoId"].Value);
                int KRoId2 = ObjectExtensions2.ToInt(InputRecordSet.Fields["Roz_KRoId"].Value);

                string sql = string.Format("update cdn.KsiRozrachunki set KRo_BRKID = {0} where KRo_KRoId = {1}", BrkId, KRoId);
                string sql2 = string.Format("update cdn.KsiRozrachunki set KRo_BRKID = {0} where KRo_KRoId = {1}", BrkId, KRoId2);
                GetSqlRecordset(sql);
                GetSqlRecordset(sql2);
            }
        }

        [Localizable(false)]
        public int RozliczDokumentyKB(Recordset InputRecordSet, int RoznicaKursowaId, int KompensataId, ref ITryvialLog RefPresenter)
        {
            int Result = 0;
            if (AutoRozliczeniaRozrachunki == 0)
                return Result;
            if (BezRozliczenia(InputRecordSet))
                return Result;

            if (InputRecordSet != null && InputRecordSet.RecordCount > 0)
            {
                int DokTyp = ObjectExtensions2.ToInt(InputRecordSet.Fields["Dok_Typ"].Value);
                int DokDeEId = ObjectExtensions2.ToInt(InputRecordSet.Fields["Dok_DeEId"].Value);
                int DokBOEId = ObjectExtensions2.ToInt(InputRecordSet.Fields["Dok_BOEId"].Value);
                // The element id depends on the side's type: type 1 uses the DeEId column, and any
                // other type uses BOEId.
                int DokDeEId2 = DokTyp == 1 ? DokDeEId : DokBOEId;
                int RozTyp = ObjectExtensions2.ToInt(InputRecordSet.Fields["Roz_Typ"].Value);
                int RozDeEId = ObjectExtensions2.ToInt(InputRecordSet.Fields["Roz_DeEId"].Value);
                int RozBOEId = ObjectExtensions2.ToInt(InputRecordSet.Fields["Roz_BOEId"].Value);
                int RozDeEId2 = RozTyp == 1 ? RozDeEId : RozBOEId;
                string WalSymb = InputRecordSet.Fields["Dok_Waluta"].Value.ToString();
                // An empty currency symbol on the row falls back to the system currency read from
                // CDN.WalNazwy.
                if (WalSymb.Length == 0)
                    WalSymb = SymbolWalutySystemowej;
                int ADstZdarzTyp = 0, ASrcZdarzTyp = 0, ADstIdZdarzen = 0, ASrcIdZdarzen = 0;
                SprawdzZdarzenia(DokTyp, DokDeEId2, ref ADstZdarzTyp, ref ADstIdZdarzen);
                if (ADstZdarzTyp != 0 && ADstIdZdarzen != 0)
                {
                    SprawdzZdarzenia(RozTyp, RozDeEId2, ref ASrcZdarzTyp, ref ASrcIdZdarzen);
                    if (ASrcZdarzTyp != 0 && ASrcIdZdarzen != 0)
                    {
                        RefPresenter.Write2Log();
                        decimal KwotaWal = ObjectExtensions2.ToDecimal(InputRecordSet.Fields["Dok_KwotaWal"].Value);
                        decimal Kwota = ObjectExtensions2.ToDecimal(InputRecordSet.Fields["Dok_Kwota"].Value);
                        decimal KwotaWal2 = ObjectExtensions2.ToDecimal(InputRecordSet.Fields["Roz_Kwota"].Value);
                        DateTime DataRozliczenia = ObjectExtensions2.ToDateTime(InputRecordSet.Fields["Dok_DataRoz"].Value);
                        int KRoId = ObjectExtensions2.ToInt(InputRecordSet.Fields["Dok_KRoId"].Value);

                        using (AdoSessionClass Session = optimaContext.OptimaAccess.CreateSession() as AdoSessionClass)
                        {
                            IRozliczenieR2R Rozliczenie = Session.CreateObject("CDN.RozliczenieR2R", Type.Missing) as IRozliczenieR2R;
                            int APopBRK = 0;
                            // Rozlicz receives the Dok amounts, the Roz amount, the Dok clearing
                            // date and the Dok record id. It returns the new clearing id through
                            // APopBRK, and that id becomes the method's result.
                            Rozliczenie.Rozlicz(ADstZdarzTyp, ADstIdZdarzen, ASrcZdarzTyp, ASrcIdZdarzen, WalSymb, KwotaWal, Kwota,
                                KwotaWal2, DataRozliczenia, KRoId, RoznicaKursowaId,
                                KompensataId, 1, ref APopBRK);
                            Result = APopBRK;
                        }
                    }
                }
            }

            return Result;
        }

        private bool DekretyPowiazaneExists(int DeNId)
        {
            // Checks only that a decree header with this id exists in cdn.dekretyNag.
            string sql = string.Format("if exists(select * from cdn.dekretyNag where DeN_DeNId = {0}) select 1; else select 0;", DeNId);
            return ObjectExtensions2.ToInt(GetSqlScalar(sql, false)) != 0;
        }

        private Recordset DekretyPowiazane(long DeEId)
        {
            // Usun passes a KRo_KRoID here, and the procedure returns the rows that
            // UsunZapisKsiegowy reads: DeNId, KRoId and DokumentTyp.
            string sql = string.Format("exec CDN.KRo_DekretyPowiazane {0}", DeEId);
            return GetSqlRecordset(sql);
        }

        public string UsunZapisKsiegowy(Recordset RS, bool ShowErrorMessage)
        {
            string Result = "";

            if (RS != null && RS.RecordCount > 0)
            {
                RS.MoveFirst();
                while (!RS.EOF)
                {
                    int DeNId = ObjectExtensions2.ToInt(RS.Fields["DeNId"].Value);
                    int KRoId = ObjectExtensions2.ToInt(RS.Fields["KRoId"].Value);
                    int DokTyp = ObjectExtensions2.ToInt(RS.Fields["DokumentTyp"].Value);

                    if (DokTyp == 1 && KRoId != 0)
                    {
                        RozrachunkiUtils Rozrachunki = new RozrachunkiUtils(optimaContext, usuwanieRozliczen, log);
                        Rozrachunki.Usun(KRoId);
                        UsuwanieRozliczen = Rozrachunki.UsuwanieRozliczen;
                    }
                    else if (DokTyp == 44 && KRoId != 0)
                    {
                        RozrachunkiUtils Rozrachunki = new RozrachunkiUtils(optimaContext, usuwanieRozliczen, log);
                        Rozrachunki.Usun(KRoId);
                        UsuwanieRozliczen = Rozrachunki.UsuwanieRozliczen;
                    }

                    UsunZapisKsiegowyDekretu(DeNId, ShowErrorMessage);

                    RS.MoveNext();
                }
            }

            return Result;
        }

        public string UsunZapisKsiegowy(int BrkId, bool ShowErrorMessage)
        {
            string Result = "";

            if (BrkId != 0)
            {
                string sql = string.Format("select BRK_DekId from cdn.BnkRozKwoty where BRK_BRKID = {0}", BrkId);
                int DeNId = ObjectExtensions2.ToInt(GetSqlScalar(sql, false));

                sql = string.Format("select BRK_Dek2Id from cdn.BnkRozKwoty where BRK_BRKID = {0}", BrkId);
                int DeNId2 = ObjectExtensions2.ToInt(GetSqlScalar(sql, false));

                UsunZapisKsiegowyDekretu(DeNId, true);
                UsunZapisKsiegowyDekretu(DeNId2, true);
            }

            return Result;
        }



        private string UsunZapisKsiegowyDekretu(int DeNId, bool ShowErrorMessage)
        {
            string Result = "";

            try
            {
                if (DeNId != 0)
                {
                    if (DekretyPowiazaneExists(DeNId))
                        optimaContext.Ksiegowosc.UsunZapisKsiegowy(DeNId, 0, 0, 0, false, log, false);
                }
            }
            catch (Exception E)
            {
                Result = E.GetErrorMessage();
                if (ShowErrorMessage)
                    ShowErrMessage(E);
            }

            return Result;
        }

        private Recordset GetSqlRecordset(String SQL)
        {
            return optimaContext.Data.SqlUtils.GetSqlRecordset(SQL, false);
        }

        private Object GetSqlScalar([Localizable(false)] String SQL, bool showException)
        {
            object result = null;
            try
            {
                result = optimaContext.Data.SqlUtils.GetSqlScalar(SQL, showException);
            }
            catch (Exception e)
            {
                ShowErrMessage(e);
            }

            return result;
        }

        public bool RozliczenieRoznicyKursowej(int KRoId, int DekTyp, int DekId)
        {
            string sql = string.Format("select * from CDN.KRo_RozliczenieRoznicyKursowej ({0}, {1}, {2})", KRoId, DekTyp, DekId);
            object RRORezult = GetSqlScalar(sql, false);
            return ObjectExtensions2.ToInt(RRORezult) != 0;
        }

        public bool JestToRoznicaKursowa(int KRoId, int DeEId)
        {
            string sql = string.Format("if exists(select * from cdn.KsiRozrachunki where " +
                "(KRo_KRoId = {0} or KRo_RozliczenieId = {1}) " +
                "and KRo_DeEid = {2} and (IsNull(KRo_Waluta, '') <> '' and KRo_KwotaDok <> 0 and KRo_KwotaDokWal = 0 )) " +
                "select 1; else select 0;", KRoId, KRoId, DeEId);
            object RRORezult = GetSqlScalar(sql, false);
            return ObjectExtensions2.ToInt(RRORezult) != 0;
        }

        public bool JestToRoznicaKursowa(int DeEId)
        {
            // A zero id returns false without a query. Otherwise the same currency and amount test
            // is applied to the decree element itself.
            if (DeEId == 0)
                return false;

            string sql = string.Format("if exists(select * from cdn.DekretyElem where " +
                "DeE_DeEId = {0} " +
                "and (IsNull(DeE_Waluta, '') <> '' and DeE_Kwota <> 0 and DeE_KwotaWal = 0 )) " +
                "select 1; else select 0;", DeEId);
            object RRORezult = GetSqlScalar(sql, false);
            return ObjectExtensions2.ToInt(RRORezult) != 0;
        }


        public void Usun(int KRoId)
        {
            object ASrcDokTyp = null,
                ASrcDokID = null,
                ADstDokTyp = null,
                ADstDokID = null;
            int BRKID = 0;

            if (KRoId != 0)
            {
                // The linked decrees and the document ids are read before KRo_KasujRozliczenie
                // runs, so the status refresh and the entry removal that follow work from the
                // state before the deletion.
                Recordset RS = DekretyPowiazane(KRoId);
                PodajDokumenty(KRoId, ref ASrcDokTyp, ref ASrcDokID, ref ADstDokTyp,
                    ref ADstDokID, ref BRKID);

                string sql = string.Format("exec CDN.KRo_KasujRozliczenie {0}, {1}, 1", KRoId, OkresObrachunkowyID);
                GetSqlRecordset(sql);

                // Refreshes both sides of the removed link. The null checks skip a side that
                // PodajDokumenty did not fill.
                if (!ASrcDokTyp.IsNullOrDBNull() && !ASrcDokID.IsNullOrDBNull())
                    AktualizujStatusRozrachunku(ObjectExtensions2.ToInt(ASrcDokTyp), ObjectExtensions2.ToInt(ASrcDokID));
                if (!ADstDokTyp.IsNullOrDBNull() && !ADstDokID.IsNullOrDBNull())
                    AktualizujStatusRozrachunku(ObjectExtensions2.ToInt(ADstDokTyp), ObjectExtensions2.ToInt(ADstDokID));

                // Removes the accounting entries of the linked decrees first, then those
                // referenced by the clearing, and finally the clearing itself.
                UsunZapisKsiegowy(RS, true);
                UsunZapisKsiegowy(BRKID, true);

                try
                {
                    // Errors from removing the clearing are reported on the main thread instead of
                    // being thrown, so the rest of the deletion already done stands.
                    UsunRozliczenieKB(BRKID);
                }
                catch (Exception e)
                {
                    string message = string.Format(Resources.RozrachunkiUtils_Wystapil_blad_podczas_usuwania_rozliczen_kasowych_bankowych_0, e.GetErrorMessage());
                    ShowMessageThroughMainThread(message);
                }
            }
        }

        public void UsunRozrachunekFromDeNID(int DeNId)
        {
            // Proceeds only when the result of the permission script converts to 1. Every refusal
            // code is negative, so a refused header removes nothing.
            if (ObjectExtensions2.ToInt(GetSqlScalar(CheckDeletePermissionSql(DeNId), false)) == 1)
            {
                // Only records with a non-null KRo_RozliczenieId on the header's elements are
                // passed to Usun, once per distinct id.
                string sql = string.Format("select distinct KRo_KRoId from cdn.DekretyNag " +
                                           "join cdn.DekretyElem on (DeN_DeNId = DeE_DeNId) " +
                                           "join cdn.KsiRozrachunki on (DeE_DeEId = KRo_DeEId) " +
                                           "where KRo_RozliczenieId Is Not Null and DeN_DeNId = {0}", DeNId);
                Recordset RS = optimaContext.Data.SqlUtils.GetSqlRecordset(sql, false);
                if (RS.RecordCount > 0)
                {
                    RS.MoveFirst();
                    while (!RS.EOF)
                    {
                        int KRoId = ObjectExtensions2.ToInt(RS.Fields["KRo_KRoId"].Value);
                        if (KRoId != 0)
                            Usun(KRoId);

                        RS.MoveNext();
                    }
                }
            }
        }

        public string KRoIdFromDeNIdSql(int DeNId)
        {
            return string.Format("select distinct KRo_KRoId from cdn.DekretyNag " +
                                       "join cdn.DekretyElem on (DeN_DeNId = DeE_DeNId) " +
                                       "join cdn.KsiRozrachunki on (DeE_DeEId = KRo_DeEId) " +
                                       "where KRo_RozliczenieId Is Not Null and DeN_DeNId = {0}", DeNId);
        }

        [Localizable(false)]
        public string CheckDeletePermissionSql(int denId)
        {
            int operatorId = optimaContext.OptimaAccess.LoginInfo.OperatorID;
            int backDate = optimaContext.ConfigAccess.GetIntValue("BiezOkresObr");
            StringBuilder Loc = new StringBuilder(@"
                SET ANSI_NULLS ON;
			    SET ANSI_PADDING ON;
			    SET ANSI_WARNINGS ON;
			    SET ARITHABORT ON;
			    SET CONCAT_NULL_YIELDS_NULL ON;
			    SET QUOTED_IDENTIFIER ON;
			    SET NUMERIC_ROUNDABORT OFF;
                SET NOCOUNT ON;",1000);
            Loc.AppendFormat("DECLARE @DekId INT;SET @DekId={0};", denId); //DekretId
            Loc.AppendFormat("DECLARE @document nvarchar(30); select @document = DeN_Dokument from cdn.DekretyNag where DeN_DeNId = {0};", denId); //DekretId

			Loc.Append("IF EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_DeNId=@DekId AND DeN_Bufor=0) ");
			Loc.Append("OR EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_OrgId=@DekId AND DeN_Bufor=0) ");
			Loc.Append("select -1 ");
			Loc.AppendFormat("ELSE IF EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_DeNId=@DekId AND DeN_OObId<>{0}) ", backDate);
			Loc.AppendFormat("OR EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_OrgId=@DekId AND DeN_OObId<>{0}) ", backDate);
			Loc.Append("select -2 ");
			Loc.Append("ELSE IF EXISTS (SELECT * FROM CDN.DekretyNag Join CDN.DziennikZakazy ON DeN_DziId=DzZ_DziId WHERE DeN_DeNId=@DekId AND ");
			Loc.AppendFormat("DzZ_OpeId={0} AND (DzZ_KasowanieWlas=1 AND DeN_OpeZalId={0} OR DzZ_KasowanieInne=1 AND DeN_OpeZalId<>{0})) ", operatorId);
			Loc.Append("OR EXISTS (SELECT * FROM CDN.DekretyNag Join CDN.DziennikZakazy ON DeN_DziId=DzZ_DziId WHERE DeN_OrgId=@DekId AND ");
			Loc.AppendFormat("DzZ_OpeId={0} AND (DzZ_KasowanieWlas=1 AND DeN_OpeZalId={0} OR DzZ_KasowanieInne=1 AND DeN_OpeZalId<>{0})) ", operatorId);
			Loc.Append("select -4 ");
			Loc.Append("ELSE IF EXISTS (SELECT * FROM CDN.DekretyNag Join CDN.DekretyKonta ON DeN_DeNId=DeK_DeNId join CDN.KontaZakazy on (AcZ_AccId=DeK_AccId) ");
			Loc.AppendFormat("WHERE DeN_DeNId=@DekId  and AcZ_OpeId = {0}) ", operatorId);
			Loc.Append("OR EXISTS (SELECT * FROM CDN.DekretyNag Join CDN.DekretyKonta ON DeN_DeNId=DeK_DeNId join CDN.KontaZakazy on (AcZ_AccId=DeK_AccId) ");
			Loc.AppendFormat("WHERE DeN_OrgId=@DekId AND AcZ_OpeId = {0}) ", operatorId);
			Loc.Append("select -5 ");
			Loc.Append("ELSE IF EXISTS (SELECT * FROM cdn.DekretyNag join cdn.DekretyElem on (DeN_DeNId = DeE_DeNId) join cdn.KsiRozrachunki on (DeE_DeEId = KRo_DeEId) WHERE DeN_DeNId=@DekId AND DeN_Bufor=1 AND KRo_RozliczenieId Is Not Null) BEGIN ");
			Loc.Append("select 1 ");
			Loc.Append("END ");
			Loc.Append("ELSE select -6 ;");

			Loc.Append("SET NOCOUNT OFF;SELECT A=1");
            return Loc.ToString();
        }

        void ShowMessage(String Message)
        {
            // With a log set, the text is appended as an error entry and no dialog appears.
            // Without a log, an error message box is shown.
            if (log != null)
            {
                log.Append(EventType.Error, Message);
            }
            else
            {
                optimaContext.MessageShower.ShowMessage(MessageType.Error, Message);
            }
        }



        private void ShowMessageThroughMainThread(string message)
        {
            // Uses the main-thread invoker whenever a context exists and calls directly only
            // without one.
            if (optimaContext == null)
                ShowMessage(message);
            else
                optimaContext.MainThreadInvoker.Invoke(new Action(() => ShowMessage(message)));
        }

        private bool MessageQuestion(String Message, String AContext)
        {
            // Only a Yes answer counts as confirmation. Any other result of the dialog gives
            // false.
            return optimaContext.MessageShower.ShowMessage(MessageType.Question, Message, AContext, MessageButtons.YesNo) == ViewResult.Yes;
        }

        private bool ShowConfirm(String Message, String AContext)
        {
            bool dialogResult = false;
            // The lambda assigns the captured local, and that value is returned once Invoke has
            // run it.
            if (optimaContext != null)
                optimaContext.MainThreadInvoker.Invoke(new Action(() => dialogResult = MessageQuestion(Message, AContext)));
            else
                dialogResult = MessageQuestion(Message, AContext);

            return dialogResult;
        }


        void ShowMessage(Exception E)
        {
            // Same routing as the text overload: the log takes the exception when present,
            // otherwise the MessageShower displays it.
            if (log != null)
            {
                log.Append(E);
            }
            else
            {
                optimaContext.MessageShower.ShowMessage(E);
            }
        }

        private void ShowErrMessage(Exception E)
        {
            // Used by GetSqlScalar and UsunZapisKsiegowyDekretu, so errors caught there appear in
            // the log or on the main thread.
            if (optimaContext == null)
                ShowMessage(E);
            else
                optimaContext.MainThreadInvoker.Invoke(new Action(() => ShowMessage(E)));
        }
    }
}
