/*
 * Maps an identity column name such as KNT_KNTID to four SQL text fragments describing the object
 * a row stands for: a type expression, a subtype expression, a name expression and a table. Two
 * static tables hold the mappings, one read when _inConfigDB is false and one when it is true.
 * GetSqlExpressions picks the table from that flag, looks up the upper-cased column name and
 * copies the matching entry's four strings into its out parameters. The tables are built once,
 * when the class is first used, and in this class they are only read afterwards.
 */
using System.ComponentModel;

namespace Optima.Common.Helpers
{
    [Localizable(false)]
    public static class OptimaObjectTypeInfoSqlHelper
    {
        /// <summary>
        /// Each entry lists the type, subtype, name expression and table, in that order. A type or
        /// subtype is a constant such as "1103" (from Convert.ToString) or "0", a column name, or a
        /// CASE expression; the BDN_BDNID type, for example, formats to "CASE WHEN BDN_Typ = 222
        /// THEN 1002 ELSE 1134 END". Quotes inside the expressions are doubled, so they read as SQL
        /// only after one level of quote unescaping, where '''' becomes the empty literal ''. Keys
        /// compare ignoring case, so a new key equal to an existing one in any casing makes the
        /// initializer throw when the class is first used.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, OptimaObjectTypeInfoSql> _contextDict = new System.Collections.Generic.Dictionary<string, OptimaObjectTypeInfoSql>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "KNT_KNTID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1103), "0", "Knt_Kod", "cdn.Kontrahenci") },
            { "URZ_URZID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1105), "0", "Urz_Akronim", "cdn.Urzedy") },
            { "KAT_KATID", new OptimaObjectTypeInfoSql(System.Convert.ToString(4008), "0", "Kat_KodSzczegol", "cdn.Kategorie") },
            { "JPK_JPKID", new OptimaObjectTypeInfoSql(System.Convert.ToString(2000), "0", "JPK_Nazwa", "cdn.PlikiJPK") },
            { "BNA_BNAID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1102), "0", "BNa_Numer", "cdn.BnkNazwy") },
            { "BRA_BRAID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1120), "0", "BRa_Symbol", "cdn.BnkRachunki") },
            { "BZD_BZDID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1001), "BZd_Kierunek", "CASE WHEN IsNull(BZd_NumerPelny, '''')<>'''' THEN BZd_NumerPelny ELSE IsNull(BZd_NumerObcy, '''') END", "cdn.BnkZdarzenia") },
            { "BRP_BRPID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1122), "0", "BRp_NumerPelny", "cdn.BnkRaporty") },
            { "BZP_BZPID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1000), "BZp_Kierunek", "BZp_NumerPelny", "cdn.BnkZapisy") },
            { "BRK_BRKID", new OptimaObjectTypeInfoSql(string.Format("CASE WHEN BRK_RoznicaKursowaSys <> 0 THEN {0} ELSE {1} END", 1126, 1125), "0", "BRK_NumerPelny", "cdn.BnkRozKwoty") },
            { "BRKMW_BRKMWID", new OptimaObjectTypeInfoSql(string.Format("CASE WHEN BRKMW_RoznicaKursowaSys <> 0 THEN {0} ELSE {1} END", 1142, 1141), "0", "BRKMW_NumerPelny", "cdn.BnkRozKwotyMW") },
            { "NON_NONID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1130), "0", "NON_NumerPelny", "cdn.NotyOdsNag") },
            { "BDN_BDNID", new OptimaObjectTypeInfoSql(string.Format("CASE WHEN BDN_Typ = {0} THEN {1} ELSE {2} END", 222, 1002, System.Convert.ToString(1134)), "0", "BDN_NumerPelny", "cdn.BnkDokNag") },
            { "KPN_KPNID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1145), "0", "KPN_NumerPelny", "cdn.KompensatyNag") },
            { "BFN_BFNID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1150), "0", "BFN_Nazwa", "cdn.BnkFormatyNag") },
            { "KKR_KKRID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1101), "0", "KKr_Nazwa", "cdn.KartyKredytowe") },
            { "FPL_FPLID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1100), "0", "FPl_Nazwa", "cdn.FormyPlatnosci") },
            { "TRN_TRNID", new OptimaObjectTypeInfoSql("TrN_TypDokumentu", "case when trn_rodzaj in (302200,302202,310005)  then 1 else 0 end", "TrN_NumerPelny", "cdn.TraNag") },
            { "AWZ_AWZID", new OptimaObjectTypeInfoSql(System.Convert.ToString(380), "0", "AWZ_Numer", "cdn.Awizo") },
            { "Mag_MagID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1107), "0", "Mag_Symbol", "cdn.Magazyny") },
            { "PAI_PAIID", new OptimaObjectTypeInfoSql(System.Convert.ToString(390), "0", "PAI_NumerNr", "cdn.PodArkuszInwenNag") },
            { "ISN_ISNID", new OptimaObjectTypeInfoSql(System.Convert.ToString(391), "0", "convert(varchar(5),IsN_Rok) +'/' + convert(varchar(5),IsN_Miesiac)+', v.' + convert(varchar(5),IsN_Wersja) +'/'+ convert(varchar(5),IsN_Numer)", "cdn.IntrastatNag") },
            { "KCN_KCNID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1116), "0", "KCN_Kod", "cdn.KodyCN") },
            { "PDR_PDRID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1110), "0", "PdR_Kod", "cdn.ProdReceptury") },
            { "RAB_RABID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1118), "0", "", "cdn.Rabaty") },
            { "SON_SONID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1109), "0", "SON_Kod", "cdn.SchematyOpakNag") },
            { "TWR_TWRID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1106), "0", "Twr_Kod", "cdn.Towary") },
            { "ZTW_ZTWID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1108), "0", "ZTw_Kod", "cdn.ZestawyTwr") },
            { "SZL_SZLID", new OptimaObjectTypeInfoSql(System.Convert.ToString(370), "0", "SZL_NumerPelny", "cdn.SenditZleceniePrzesylki") },
            { "PRD_PRDID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1117), "0", "Prd_Kod", "cdn.Producenci") },
            { "MRK_MRKID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1113), "0", "Mrk_Nazwa", "cdn.Marki") },
            { "VAN_VANID", new OptimaObjectTypeInfoSql(System.Convert.ToString(999), "VaN_Typ", "VaN_Dokument", "cdn.VatNag") },
            { "EDN_EDNID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1003), "EDN_Typ", "EDN_NumerPelny", "cdn.EwidDodNag") },
            { "KPR_KPRID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1008), "0", "KPR_Dokument", "CDN.ZapisyKPR") },
            { "RYC_RYCID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1009), "0", "RYC_Dokument", "CDN.Ryczalt") },
            { "SRT_SRTID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1004), "SrT_Typ", "SrT_NrInwent", "cdn.Trwale") },
            { "SRH_SRHID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1007), "SrH_TypDokumentu", string.Format("CASE WHEN SrH_Numer<>'''' THEN SrH_Numer ELSE (CASE SrH_TypDokumentu WHEN {0} THEN ''O'' WHEN {1} THEN ''A'' WHEN {2} THEN ''U'' WHEN {3} THEN ''P'' WHEN {4} THEN ''T'' WHEN {5} THEN ''L'' ELSE '''' END) END", 4, 3, 1, 2, 6, 5), "cdn.TrwaleHist") },
            { "SRTAIN_SRTAINID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1160), "0", "SRTAIN_NumerPelny", "cdn.TrwaleAINag") },
            { "WYP_WYPID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1005), "0", "Wyp_NrInwent", "cdn.Wyposazenie") },
            { "WYPAIN_WYPAINID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1162), "0", "WYPAIN_NumerPelny", "cdn.WyposazenieAINag") },
            { "KDN_KDNID", new OptimaObjectTypeInfoSql("KDN_Typ", "0", "KDN_NumerPelny", "cdn.KsiDokNag") },
            { "KRO_KROID", new OptimaObjectTypeInfoSql(System.Convert.ToString(456), "KRo_Typ", "KRo_Dokument", "cdn.KsiRozrachunki") },
            { "ACC_ACCID", new OptimaObjectTypeInfoSql(System.Convert.ToString(450), "0", "Acc_Numer", "cdn.Konta") },
            { "DEN_DENID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1006), "DeN_Typ", "DeN_Dokument", "cdn.DekretyNag") },
            { "BON_BONID", new OptimaObjectTypeInfoSql(System.Convert.ToString(500), "0", "BON_NumerPelny", "cdn.BONag") },
            { "Zkn_ZknId", new OptimaObjectTypeInfoSql(System.Convert.ToString(24560), "0", "Zkn_Symbol", "cdn.ZestKsiNag") },
            { "Zkk_ZkkId", new OptimaObjectTypeInfoSql(System.Convert.ToString(24561), "0", "Zkk_Nazwa", "cdn.ZestKsiKol") },
            { "PWN_PWNId", new OptimaObjectTypeInfoSql(System.Convert.ToString(1038), "0", "PWN_Numer", "cdn.PrzeszacWalutNag") },
            { "BuN_BuNId", new OptimaObjectTypeInfoSql(System.Convert.ToString(451), "0", "BuN_AccNumer", "cdn.BudzetNag") },
            { "SKN_SKNID", new OptimaObjectTypeInfoSql(System.Convert.ToString(453), "0", "SKN_Symbol", "cdn.SchKsiNag") },
            { "OkN_OkNId", new OptimaObjectTypeInfoSql(System.Convert.ToString(110), "0", "OkN_Symbol", "cdn.OkresoweNag") },
            { "KKn_KKnID", new OptimaObjectTypeInfoSql(System.Convert.ToString(458), "0", "KKn_Symbol", "cdn.KragKosztNag") },
            { "DLN_DLNID", new OptimaObjectTypeInfoSql(System.Convert.ToString(114), "0", "DlN_NumerPelny", "cdn.DlgNag") },
            { "PRE_PRAID", new OptimaObjectTypeInfoSql(System.Convert.ToString(24000), "0", "PRE_Kod", "cdn.PracEtaty") },
            { "LPL_LPLID", new OptimaObjectTypeInfoSql(System.Convert.ToString(24300), "0", "LPL_NumerPelny", "cdn.ListyPlac") },
            { "UMW_UMWID", new OptimaObjectTypeInfoSql(System.Convert.ToString(24200), "0", "UMW_NumerPelny", "cdn.Umowy") },
            { "DKN_DKNID", new OptimaObjectTypeInfoSql(System.Convert.ToString(30000), "0", "", "cdn.DeklNag") },
        };

        /// <summary>
        /// Entries used when _inConfigDB is true. This table uses the default case-sensitive
        /// comparer while the lookup upper-cases the name, so a key added here is found only if it
        /// is written wholly in upper case. The WNO_WNOID name expression is '''', which after
        /// quote unescaping is the empty string literal.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, OptimaObjectTypeInfoSql> _configDBDict = new System.Collections.Generic.Dictionary<string, OptimaObjectTypeInfoSql>
        {
            { "WNA_WNAID", new OptimaObjectTypeInfoSql(System.Convert.ToString(4005), "0", "WNa_Symbol", "cdn.WalNazwy") },
            { "WKU_WUKID", new OptimaObjectTypeInfoSql(System.Convert.ToString(4006), "0", "WKu_Symbol", "cdn.WalKursy") },
            { "WNO_WNOID", new OptimaObjectTypeInfoSql(System.Convert.ToString(4007), "0", "''''", "cdn.WalNotowania") },
            { "KRST_KRSTID", new OptimaObjectTypeInfoSql(System.Convert.ToString(1200), "0", "KRST_Symbol", "cdn.KRST") },
        };

        /// <summary>
        /// Returns true and fills all four out parameters when the name has an entry in the table
        /// chosen by _inConfigDB; otherwise it returns false with all four left as empty strings.
        /// For example, _inConfigDB false with "knt_kntid" gives "1103", "0", "Knt_Kod" and
        /// "cdn.Kontrahenci", while the same name with _inConfigDB true gives false. A true result
        /// does not promise a non-empty name, since the RAB_RABID and DKN_DKNID entries hold an
        /// empty name expression. A null column name throws from ToUpper before any lookup.
        /// </summary>
        public static bool GetSqlExpressions(bool _inConfigDB, string _identitySqlColumnName, out string _objectType, out string _objectSubType, out string _objectName, out string _objectFrom)
        {
            OptimaObjectTypeInfoSql optimaObjectTypeInfoSql;

            // Defaults that make a failed lookup hand back empty strings rather than null in every
            // out parameter.
            _objectType = string.Empty;
            _objectSubType = string.Empty;
            _objectName = string.Empty;
            _objectFrom = string.Empty;

            // The name is upper-cased before the lookup. The company dictionary compares keys
            // ignoring case, so keys stored in mixed case are matched too.
            bool resultOk = _inConfigDB ?
                _configDBDict.TryGetValue(_identitySqlColumnName.ToUpper(), out optimaObjectTypeInfoSql) :
                _contextDict.TryGetValue(_identitySqlColumnName.ToUpper(), out optimaObjectTypeInfoSql);

            if (resultOk)
            {
                // The strings come straight from the shared entry; strings are immutable, so a
                // caller cannot alter the table through them.
                _objectType = optimaObjectTypeInfoSql.ObjectType;
                _objectSubType = optimaObjectTypeInfoSql.ObjectSubType;
                _objectName = optimaObjectTypeInfoSql.ObjectName;
                _objectFrom = optimaObjectTypeInfoSql.ObjectFrom;
            }
            return resultOk;
        }
    }
}

namespace Optima.Common.Helpers
{
    /// <summary>
    /// One mapping entry with its four SQL fragments; the static tables above create these and
    /// GetSqlExpressions reads them.
    /// </summary>
    internal class OptimaObjectTypeInfoSql
    {
        /// <summary>
        /// ObjectType and ObjectSubType hold SQL expressions for the type and subtype, ObjectName
        /// an expression for the object's name, and ObjectFrom the table that these expressions
        /// read from.
        /// </summary>
        public string ObjectType;
        public string ObjectSubType;
        public string ObjectName;
        public string ObjectFrom;

        public OptimaObjectTypeInfoSql(string objectType, string objectSubType, string objectName, string objectFrom)
        {
            ObjectType = string.Empty;
            ObjectSubType = string.Empty;
            ObjectName = string.Empty;
            ObjectFrom = string.Empty;

            // The arguments overwrite the defaults set above exactly as given, so a null argument
            // leaves that field null.
            ObjectType = objectType;
            ObjectSubType = objectSubType;
            ObjectName = objectName;
            ObjectFrom = objectFrom;
        }
    }
}
