/*
 * Supplies lookup data for the accounting module. DziennikiDataSource reads CDN.Dzienniki rows for
 * one accounting period, with the current operator's restrictions left-joined, and keeps only the
 * unrestricted rows as DziennikItem keys mapped to their symbol. SchematKsiegowyDataSource does
 * the same for active CDN.SchKsiNag rows of one type and subtype. Both inherit from
 * BaseKHDataSource, which reads the period id from configuration and the operator id from login
 * data on first use and then caches them. KHToysPresenter answers licence and configuration
 * questions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ADODB;

namespace Optima.Common.View.Common
{
    public class DziennikItem
    {

        private readonly int _dziId;
        private readonly string _nazwa;
        private readonly int _zakaz;

        /// <summary>
        /// Parses Dzi_DziId, Dzi_Symbol and Dzi_MaZakaz from the record under the cursor through
        /// their text, so both numeric fields must hold integers. The cursor is not moved.
        /// </summary>
        public DziennikItem(Recordset ARecordset)
        {
            _dziId = Int32.Parse(ARecordset.Fields["Dzi_DziId"].Value.ToString());
            _nazwa = ARecordset.Fields["Dzi_Symbol"].Value.ToString();
            _zakaz = Int32.Parse(ARecordset.Fields["Dzi_MaZakaz"].Value.ToString());
        }

        /// <summary>
        /// Builds a placeholder with only a name; ID and Zakaz stay 0.
        /// </summary>
        public DziennikItem(string ANazwa)
        {
            _nazwa = ANazwa;
        }

        public int ID
        {
            get { return _dziId; }
        }

        public string Nazwa { get { return _nazwa; } }
        public int Zakaz { get { return _zakaz; } }

        public override string ToString()
        {
            return _nazwa;
        }

        /// <summary>
        /// Equality compares id, name and restriction flag together, so two placeholders with the
        /// same text are equal and share one dictionary key.
        /// </summary>
        public override bool Equals(Object obj)
        {
            var item = obj as DziennikItem;
            if (item == null)
            {
                return false;
            }
            return Equals(item);
        }

        protected bool Equals(DziennikItem other)
        {
            return _dziId == other._dziId && String.Equals(_nazwa, other._nazwa) && _zakaz == other._zakaz;
        }

        public override int GetHashCode()
        {
            // Mixes the same three fields that Equals compares, so equal items get equal hashes.
            // For example, id 2 with a null name and Zakaz 0 gives (914 ^ 0)*457 ^ 0 = 417698.
            return ((_dziId*457) ^ (_nazwa != null ? _nazwa.GetHashCode() : 0))*457 ^ _zakaz;
        }
    }

    public class BaseKHDataSource
    {
        /// <summary>
        /// Null until the first read. The getters then fill these from configuration or login data
        /// and keep the value.
        /// </summary>
        protected long? okresObrachunkowyID;
        protected long? operatorID;

        public BaseKHDataSource()
        {
        }

        public Optima.Common.Logic.OptimaContext Context
        {
            get { return Optima.Common.Logic.OptimaContext.Instance; }
        }

        /// <summary>
        /// Identyfikator okresu obrachunkowego
        /// Domyślna wartość to wartość z konfiguracji (BiezOkresObr)
        /// </summary>
        public virtual long OkresObrachunkowyID
        {
            get
            {
                // The first read takes BiezOkresObr from configuration. Later reads, or a value
                // set earlier, skip the lookup.
                okresObrachunkowyID =
                    (!okresObrachunkowyID.HasValue)
                        ? Context.ConfigAccess.GetIntValue(@"BiezOkresObr")
                        : okresObrachunkowyID;
                return okresObrachunkowyID.Value;
            }
            set { okresObrachunkowyID = value; }
        }

        // Właściwość tylko do odczytu "OperatorID"
        public long OperatorID
        {
            get
            {
                // There is no setter, so the id comes from the login data once and stays cached
                // for this instance.
                operatorID = (!operatorID.HasValue) ? Context.LoginData.OperatorId : operatorID;
                return operatorID.Value;
            }
        }
    }
    
    public class DziennikiDataSource : BaseKHDataSource
    {
        /// <summary>
        /// Null until DataSource() or the period setter builds it. Keys are items and values are
        /// their display names.
        /// </summary>
        protected IDictionary<DziennikItem, string> dataSource;
        /// <summary>
        /// Reset to 0 on each build; it stays 0 before the first one.
        /// </summary>
        protected long zakazy = 0;
        protected bool addEmptyItem;
        protected string emptyItemText;
        /// <summary>
        /// 0 means no exclusion. Any other value adds a Dzi_DziId&lt;&gt; filter on the next build,
        /// and setting it does not start a build.
        /// </summary>
        private int _toExcludeDziId;

        public DziennikiDataSource()
        {
            emptyItemText = @"<" + Optima.Common.View.ViewResources.CommonViewResources.brakW + @">";
        }

        public int ToExcludeDziId
        {
            get { return _toExcludeDziId; }
            set { _toExcludeDziId = value; }
        }

        /// <summary>
        /// Identyfikator okresu obrachunkowego
        /// Domyślna wartość to wartość z konfiguracji (BiezOkresObr)
        /// </summary>
        public override long OkresObrachunkowyID
        {
            get { return base.OkresObrachunkowyID; }
            // Setting the period rebuilds the dictionary at once with the current AddEmptyItem and
            // ToExcludeDziId, so set those first.
            set
            {
                okresObrachunkowyID = value;
                CreateDziennikiDictionary(AddEmptyItem);
            }
        }

        public string EmptyItemText
        {
            get { return emptyItemText; }
        }

        public bool AddEmptyItem
        {
            get { return addEmptyItem; }
            set { addEmptyItem = value; }
        }

        public long Zakazy
        {
            get { return zakazy; }
        }

        /// <summary>
        /// Builds only on the first call. Later changes to AddEmptyItem or ToExcludeDziId take
        /// effect only when the period setter rebuilds.
        /// </summary>
        public IDictionary<DziennikItem, string> DataSource()
        {
            if (dataSource == null)
            {
                CreateDziennikiDictionary(AddEmptyItem);
            }

            return dataSource;
        }

        protected void CreateDziennikiDictionary(bool AAddEmptyItem)
        {
            // For example, ToExcludeDziId 5 appends " and Dzi_DziId<>5", while 0 appends nothing.
            string excludeDziIdWarunek = ToExcludeDziId == 0 ? "" : " and Dzi_DziId<>" + ToExcludeDziId;
            // The left join keeps journals the operator has no restriction row for, and IsNull
            // turns their missing DzZ_Podglad into 0, so Dzi_MaZakaz is 0 for them.
            string SQL = @"SELECT Dzi_DziId, Dzi_Symbol, IsNull(DzZ_Podglad, 0) As Dzi_MaZakaz " +
                      "FROM CDN.Dzienniki " +
                      "LEFT OUTER JOIN (SELECT DzZ_DziId, DzZ_Podglad FROM CDN.DziennikZakazy WHERE DzZ_OpeId = " + OperatorID.ToString() + " ) As Zakazy " +
                      "ON Dzi_DziId = DzZ_DziId " +
                      "WHERE Dzi_OObId = " + OkresObrachunkowyID.ToString() + excludeDziIdWarunek +
                      " ORDER BY Dzi_Symbol";

            // A new dictionary is assigned on each build, so a dictionary returned earlier keeps
            // its old contents.
            dataSource = new Dictionary<DziennikItem, string>();

            if (AAddEmptyItem)
            {
                // The placeholder goes in before any rows and uses the same text as EmptyItemText.
                var item = new DziennikItem("<" + Optima.Common.View.ViewResources.CommonViewResources.brakW + ">");
                dataSource[item] = item.Nazwa;
            }

            zakazy = 0;
            Recordset tmpRecordset = Context.Data.SqlUtils.GetSqlRecordset(SQL, false);
            // An empty result leaves only the placeholder, if one was added, and Zakazy stays 0.
            if (tmpRecordset.RecordCount != 0)
            {
                tmpRecordset.MoveFirst();
                while (!tmpRecordset.EOF)
                {
                    var zaZak = Int32.Parse(tmpRecordset.Fields[2].Value.ToString());
                    // Zakazy counts restrictions of the current build, while
                    // restricted ledgers are left out of the list.
                    zakazy += zaZak;
                    // Only rows with flag 0 become items, so restricted journals cannot be chosen
                    // or found by the lookups below.
                    if (zaZak == 0)
                    {
                        var item = new DziennikItem(tmpRecordset);
                        dataSource[item] = item.Nazwa;
                    }
                    tmpRecordset.MoveNext();
                }
            }
        }

        public DziennikItem DziennikItemFromSymbol(string ASymbol)
        {
            // Linear search by name, and the placeholder matches its own text. It expects the
            // dictionary to have been built already.
            foreach (var key in dataSource.Keys)
            {
                if (ASymbol == key.Nazwa)
                {
                    return key;
                }
            }
            return null;
        }


        public DziennikItem DziennikItemFromID(long? AID)
        {
            if (!AID.HasValue)
            {
                return null;
            }
            foreach (var key in dataSource.Keys)
            {
                // Compares the long with the int id. The placeholder's ID is 0, so an argument of
                // 0 can return it.
                if (AID == key.ID)
                {
                    return key;
                }
            }
            return null;
        }
    }

    public class SchematKsiegowyDataSource : BaseKHDataSource
    {
        /// <summary>
        /// These numeric values go into the SKN_Typ filter as they stand.
        /// </summary>
        public enum TypDokumentu
        {
            Undefined = 0,
            TraNag = 1,
            VatNag = 2,
            DeklNag = 6,
            TrwaleHist = 7,
            BnkRaporty = 9,
            ListyPlac = 10,
            NotaOdsetkowa = 11,
            EwidDodatkowa = 12,
            BnkRozKwoty = 13,
            BnkRozKwotyMW = 43, // Bank Rozrachunek Kwoty Many walutowe
            NagNotaOdsetkowaKH = 49,
            Kompensata = 50,
            Delegacje = 108,
            PonaglenieZaplatyKB = 222
        }

        protected IDictionary<Presenters.Lookups.SchematItem, string> schematy;
        protected SchematKsiegowyDataSource.TypDokumentu typ;
        /// <summary>
        /// Used as SKN_PodTyp, except for DeklNag, where DataSource uses 1.
        /// </summary>
        protected long podTyp = 0;

        public SchematKsiegowyDataSource()
        {
        }

        public SchematKsiegowyDataSource.TypDokumentu Typ
        {
            get { return typ; }
            set { typ = value; }
        }

        public long PodTyp
        {
            get { return podTyp; }
            set { podTyp = value; }
        }

        [Localizable(false)]
        public IDictionary<Presenters.Lookups.SchematItem, string> DataSource()
        {
            // Built once, so changing Typ or PodTyp afterwards does not rebuild it.
            if (schematy == null)
            {
                long PodT = PodTyp;
                if(Typ == SchematKsiegowyDataSource.TypDokumentu.DeklNag)
                    PodT = 1;
                string SQL = "select SKN_SKNID, SKN_PodTyp, SKN_Symbol, SKN_Nazwa, SKN_Uwagi, SKN_Dziennik " +
                             "from CDN.SchKsiNag " +
                             "where " +
                             " SKN_NieAktywny = 0 " +
                             " and SKN_Typ = " + ((int) Typ).ToString() + 
                             " and SKN_PodTyp = " + PodT.ToString() +
                             " order by SKN_Symbol asc";

                schematy = new Dictionary<Presenters.Lookups.SchematItem, string>();

                Recordset Dzienniki = Context.Data.SqlUtils.GetSqlRecordset(SQL, false);
                if (Dzienniki.RecordCount != 0)
                {
                    Dzienniki.MoveFirst();
                    while (!Dzienniki.EOF)
                    {
                        var item = new Presenters.Lookups.SchematItem(Dzienniki);
                        schematy[item] = item.Symbol;
                        Dzienniki.MoveNext();
                    }
                }
            }
            return schematy;
        }

        public Presenters.Lookups.SchematItem SchematItemFromId(long? AID)
        {
            if (!AID.HasValue) return null;
            // An id of 0, or a dictionary not yet built, returns null without searching.
            if (AID == 0) return null;
            if (schematy == null) return null;
            foreach (var key in schematy.Keys)
            {
                if(AID == key.ID)
                    return key;
            }
            return null;
        }
    }

    public class KHToysPresenter
    {
        public KHToysPresenter()
        {
        }

        public Optima.Common.Logic.OptimaContext Context
        {
            get { return Optima.Common.Logic.OptimaContext.Instance; }
        }

        /// <summary>
        /// True only when the Analizy licence is present and neither KH nor KHPlus is.
        /// </summary>
        public bool OnlyAnalizyLicence
        {
            get
            {
                return
                    Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.Analizy) &&
                    (!Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.KH)) &&
                    (!Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.KHPlus));
            }
        }

        /// <summary>
        /// Słownik jest dostępny tylko do odczytu.
        /// </summary>
        public bool KHReadOnly
        {
            get { return Context.ConfigService.KHReadOnly; }
        }

        public bool IsKsiegowoscKontowa
        {
            get
            {
                // Requires a KH or KHPlus licence and, in addition, the Kontowa accountancy kind.
                return (Context.LicenseManager.HasAnyOfLicense(Optima.Common.Licensing.License.KH, Optima.Common.Licensing.License.KHPlus))
                    && (Context.Ksiegowosc.RodzajKsi == (int)Optima.Common.Enums.RodzajKsiegowosci.Kontowa);
                    
            }
        }

        public bool ObslugaKontWalutowych
        {
            // Returns true when the setting differs from the "nieaktywne" value, as the comparison is
            // written.
            get { return (Context.ConfigService.ObslugaKontWalutowych != (int)Optima.Common.Enums.ObslugaKontWalutowych.nieaktywne); }
        }
    }
}
