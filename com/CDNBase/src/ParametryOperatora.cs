// The program's own COM library CDNBase, written from its .NET callers: the logged operator's parameters.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CDNBase
{
    /// <summary>Parameters (rights, modules, settings) of the logged operator.</summary>
    public interface IParametryOperatora
    {
        /// <summary>
        /// Exposes the logged operator's parameters as read-only numbers and texts taken from one
        /// row of CDN.Operatorzy, plus two writable texts. The constructor receives the row as a
        /// column-name-to-value dictionary and stores it once under normalized keys. Each property
        /// then turns its own name, obtained through CallerMemberName, into a column name,
        /// normalizes that name the same way and looks it up. Number and Text both use Value for
        /// the lookup and turn a missing, null or DBNull value into 0 or an empty string, so a
        /// column the row lacks never throws. Set writes into the same dictionary, so a later read
        /// of that property sees the new value.
        /// </summary>
        int Administrator { get; }
        string Akronim { get; }
        int AnkietyPrawoDoOdblokowaniaAnkietyZatwierdzonej { get; }
        int Apfino_PrawoDoPrzekazywaniaFaktur { get; }
        int Apfino_PrawoDoSprawdzaniaKntWRejDluzn { get; }
        int Apfino_PrawoDoZglaszaniaFinansowania { get; }
        int Apfino_PrawoDoZglaszaniaWindykacji { get; }
        int AutomatyczneWysylanieFakturDoKSeF { get; }
        int AutoUruchamianieKalkulatora { get; }
        int BlokadaDanychPlacowych { get; }
        int BlokadaDanychPlacowychStawka { get; }
        int BlokadaFAPADoBufora { get; }
        int BlokadaPlac { get; }
        int BlokadaSeryjnegoUsuwania { get; }
        int BlokadaTylkoWynagrodzen { get; }
        int BlokadaZmianMagazynu { get; }
        /// <summary>
        /// Writable: the setter stores into the in-memory values under the Ope_HasloChk key, and
        /// the getter then returns that value.
        /// </summary>
        string Chk { get; set; }
        int CRM_DostepDoZadanInnychOperatorowRO { get; }
        int CRM_UczestnikMaPrawoZmieniacZadanie { get; }
        int DostepDoKontInnychOperatorow { get; }
        int DostepDoZadanInnychOpe { get; }
        string Email { get; }
        int EMailAccountDefined { get; }
        int ID { get; }
        int iKsg24_PrawoDoKorespondowaniaZKlientamiBiura { get; }
        int iKsg24_PrawoDoPowiadomienOPotencjalnychKlientach { get; }
        int iKsg24_PrawoDoPrzegladaniaIDodawaniaKlientow { get; }
        string KodDlaDF { get; }
        int KonfigProgressLoga { get; }
        int KSeF_PrawoDoOdbieraniaeFaktur { get; }
        int KSeF_PrawoDoOdbieraniaeFakturSprzedazy { get; }
        int KSeF_PrawoDoOdbieraniaeFakturZakupu { get; }
        int ListaZadanDostepDoListyZadanInnychOpe { get; }
        int ListaZadanPrawoDoModZadanInnychOpe { get; }
        string Magazyn { get; }
        int ModulANL { get; }
        int ModulBIU { get; }
        int ModulCRM { get; }
        int ModulCRMP { get; }
        int ModulDET { get; }
        int ModulDODATKOWY_CRM { get; }
        int ModulDODATKOWY_FA { get; }
        int ModulDODATKOWY_KH { get; }
        int ModulDODATKOWY_OBD { get; }
        int ModulDODATKOWY_OW { get; }
        int ModulFA { get; }
        int ModulFINANSEBASICFA { get; }
        int ModulFINANSEBASICKP { get; }
        int ModulFINANSEPRO { get; }
        int ModulFINANSEPROKHP { get; }
        int ModulFINANSEPROST { get; }
        int ModulHAP { get; }
        int ModulHRBASIC { get; }
        int ModulHRPRO { get; }
        int ModulHRPROPKP { get; }
        int ModulKB { get; }
        int ModulKBP { get; }
        int ModulKH { get; }
        int ModulKHP { get; }
        int ModulKP { get; }
        int ModulLOGISTYKABASIC { get; }
        int ModulLOGISTYKAPRO { get; }
        int ModulLOGISTYKAPROHAP { get; }
        int ModulLOGISTYKAPROSRW { get; }
        int ModulMAG { get; }
        int ModulOBD { get; }
        int ModulPK { get; }
        int ModulPKXL { get; }
        int ModulPODSTAWOWY { get; }
        int ModulPODSTAWOWYFA { get; }
        int ModulPODSTAWOWYKP { get; }
        int ModulRETAILBASIC { get; }
        int ModulRETAILPRO { get; }
        int ModulRETAILPROHAP { get; }
        int ModulRETAILPROSRW { get; }
        int ModulSRW { get; }
        int ModulST { get; }
        string Nazwisko { get; }
        int PelneMenu { get; }
        int PrawoDoPobrCzesciMagLok { get; }
        int PrawoDoPobrCzesciMagSerw { get; }
        int PrawoOdblokowaniaKontaktu { get; }
        int RaportProgressLoga { get; }
        string SSOLogin { get; }
        /// <summary>
        /// Also writable; it has no alias, so it maps to Ope_SSOToken, and a value set here is what
        /// the getter returns afterwards.
        /// </summary>
        string SSOToken { get; set; }
        int UproszczoneFakturowanie { get; }
        int WysylanieFakturDoKSeF { get; }
        int ZakazCenyZak { get; }
        int ZmianaLimituKred { get; }
        int ZmianaPoprzedniegoCzasu { get; }
    }

    /// <summary>
    /// Names ParametryOperatoraClass as the class that stands behind this interface for COM.
    /// </summary>
    [CoClass(typeof(ParametryOperatoraClass))]
    public interface ParametryOperatora : IParametryOperatora
    {
    }

    /// <summary>
    /// The operator's parameters read from the operator's row of CDN.Operatorzy: a parameter is the column named
    /// Ope_ + its name (compared without case and underscores); Akronim is Ope_Kod, ID is Ope_OpeID and Chk is
    /// Ope_HasloChk. A parameter with no column reads as 0 (or an empty text).
    /// </summary>
    [ProgId("CDNBase.ParametryOperatora")]
    public class ParametryOperatoraClass : ParametryOperatora
    {
        /// <summary>
        /// Only these three property names map to a column other than Ope_ plus the name; Value and
        /// Set both check this table first. The lookup ignores case, so akronim also maps to
        /// Ope_Kod.
        /// </summary>
        private static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Akronim", "Ope_Kod" }, { "ID", "Ope_OpeID" }, { "Chk", "Ope_HasloChk" }
        };

        /// <summary>
        /// Holds the row keyed by Key(column), so Ope_ModulFA, OPE_MODULFA and OpeModulFA all land
        /// on one entry. The case-insensitive comparer adds nothing, because the keys are already
        /// upper case.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Leaves the dictionary empty, so every numeric parameter reads 0 and every text reads
        /// empty until Chk or SSOToken is set.
        /// </summary>
        public ParametryOperatoraClass()
        {
        }

        /// <summary>Takes the operator's row (column name to value).</summary>
        public ParametryOperatoraClass(IDictionary<string, object> row)
        {
            // A null row makes foreach throw NullReferenceException. Two columns that differ only
            // in case or underscores share one key, and the one enumerated later wins.
            foreach (var column in row)
                _values[Key(column.Key)] = column.Value;
        }

        private static string Key(string column)
        {
            // Removes every underscore and upper-cases with the invariant culture, so the current
            // culture cannot change the key. Example: the property ModulDODATKOWY_CRM gives the
            // column Ope_ModulDODATKOWY_CRM and the key OPEMODULDODATKOWYCRM, which is also the
            // key of a row column named Ope_ModulDodatkowyCRM.
            return column.Replace("_", string.Empty).ToUpperInvariant();
        }

        private object Value(string name)
        {
            string column;
            // Example: ID resolves to Ope_OpeID, while Administrator has no alias and becomes
            // Ope_Administrator.
            if (!Aliases.TryGetValue(name, out column))
                column = "Ope_" + name;
            object value;
            // Returns null in three cases alike: no entry for the key, an entry holding null, or
            // an entry holding DBNull, which database readers use for an empty column.
            return _values.TryGetValue(Key(column), out value) && value != null && !(value is DBNull) ? value : null;
        }

        /// <summary>
        /// When no argument is given, the compiler fills name with the calling member's name, for
        /// example Administrator when called from that getter. The method is internal, so other
        /// code in the assembly can pass a name explicitly.
        /// </summary>
        internal int Number([CallerMemberName] string name = null)
        {
            object value = Value(name);
            // Convert.ToInt32 accepts any IConvertible value: true gives 1, the double 2.5 rounds
            // to even and gives 2, and the string 7 gives 7. A string that is not a number throws
            // FormatException, and a value outside the int range throws OverflowException.
            return value == null ? 0 : Convert.ToInt32(value);
        }

        private string Text([CallerMemberName] string name = null)
        {
            object value = Value(name);
            // Convert.ToString turns a number into text under the current culture; an empty string
            // comes back only for a missing, null or DBNull value.
            return value == null ? string.Empty : Convert.ToString(value);
        }

        /// <summary>
        /// Resolves the column exactly as Value does, so the getter of the same property reads back
        /// a value set through that property.
        /// </summary>
        private void Set(object value, [CallerMemberName] string name = null)
        {
            string column;
            if (!Aliases.TryGetValue(name, out column))
                column = "Ope_" + name;
            // Overwrites or adds the entry without any conversion; storing null makes Text return
            // an empty string again. Only this object's dictionary changes.
            _values[Key(column)] = value;
        }

        /// <summary>
        /// Each expression-bodied getter passes its own name through CallerMemberName, so renaming
        /// a property changes the column it reads. For example, renaming Administrator to Admin
        /// would make it read Ope_Admin.
        /// </summary>
        public int Administrator => Number();
        /// <summary>
        /// Aliased: reads Ope_Kod, not Ope_Akronim.
        /// </summary>
        public string Akronim => Text();
        public int AnkietyPrawoDoOdblokowaniaAnkietyZatwierdzonej => Number();
        public int Apfino_PrawoDoPrzekazywaniaFaktur => Number();
        public int Apfino_PrawoDoSprawdzaniaKntWRejDluzn => Number();
        public int Apfino_PrawoDoZglaszaniaFinansowania => Number();
        public int Apfino_PrawoDoZglaszaniaWindykacji => Number();
        public int AutomatyczneWysylanieFakturDoKSeF => Number();
        public int AutoUruchamianieKalkulatora => Number();
        public int BlokadaDanychPlacowych => Number();
        public int BlokadaDanychPlacowychStawka => Number();
        public int BlokadaFAPADoBufora => Number();
        public int BlokadaPlac => Number();
        public int BlokadaSeryjnegoUsuwania => Number();
        public int BlokadaTylkoWynagrodzen => Number();
        public int BlokadaZmianMagazynu => Number();
        /// <summary>
        /// Inside a property setter, CallerMemberName still supplies the property name, Chk, so the
        /// getter and setter meet on the Ope_HasloChk key.
        /// </summary>
        public string Chk { get { return Text(); } set { Set(value); } }
        public int CRM_DostepDoZadanInnychOperatorowRO => Number();
        public int CRM_UczestnikMaPrawoZmieniacZadanie => Number();
        public int DostepDoKontInnychOperatorow => Number();
        public int DostepDoZadanInnychOpe => Number();
        public string Email => Text();
        public int EMailAccountDefined => Number();
        /// <summary>
        /// Aliased to Ope_OpeID, the row's key; reads 0 when the row has no such column.
        /// </summary>
        public int ID => Number();
        public int iKsg24_PrawoDoKorespondowaniaZKlientamiBiura => Number();
        public int iKsg24_PrawoDoPowiadomienOPotencjalnychKlientach => Number();
        public int iKsg24_PrawoDoPrzegladaniaIDodawaniaKlientow => Number();
        public string KodDlaDF => Text();
        public int KonfigProgressLoga => Number();
        /// <summary>
        /// No alias: reads Ope_KSeF_PrawoDoOdbieraniaeFaktur, whose key
        /// OPEKSEFPRAWODOODBIERANIAEFAKTUR also matches a column written without the underscore.
        /// </summary>
        public int KSeF_PrawoDoOdbieraniaeFaktur => Number();
        public int KSeF_PrawoDoOdbieraniaeFakturSprzedazy => Number();
        public int KSeF_PrawoDoOdbieraniaeFakturZakupu => Number();
        public int ListaZadanDostepDoListyZadanInnychOpe => Number();
        public int ListaZadanPrawoDoModZadanInnychOpe => Number();
        public string Magazyn => Text();
        public int ModulANL => Number();
        public int ModulBIU => Number();
        public int ModulCRM => Number();
        public int ModulCRMP => Number();
        public int ModulDET => Number();
        public int ModulDODATKOWY_CRM => Number();
        public int ModulDODATKOWY_FA => Number();
        public int ModulDODATKOWY_KH => Number();
        public int ModulDODATKOWY_OBD => Number();
        public int ModulDODATKOWY_OW => Number();
        public int ModulFA => Number();
        public int ModulFINANSEBASICFA => Number();
        public int ModulFINANSEBASICKP => Number();
        public int ModulFINANSEPRO => Number();
        public int ModulFINANSEPROKHP => Number();
        public int ModulFINANSEPROST => Number();
        public int ModulHAP => Number();
        public int ModulHRBASIC => Number();
        public int ModulHRPRO => Number();
        public int ModulHRPROPKP => Number();
        public int ModulKB => Number();
        public int ModulKBP => Number();
        public int ModulKH => Number();
        public int ModulKHP => Number();
        public int ModulKP => Number();
        public int ModulLOGISTYKABASIC => Number();
        public int ModulLOGISTYKAPRO => Number();
        public int ModulLOGISTYKAPROHAP => Number();
        public int ModulLOGISTYKAPROSRW => Number();
        public int ModulMAG => Number();
        public int ModulOBD => Number();
        public int ModulPK => Number();
        public int ModulPKXL => Number();
        public int ModulPODSTAWOWY => Number();
        public int ModulPODSTAWOWYFA => Number();
        public int ModulPODSTAWOWYKP => Number();
        public int ModulRETAILBASIC => Number();
        public int ModulRETAILPRO => Number();
        public int ModulRETAILPROHAP => Number();
        public int ModulRETAILPROSRW => Number();
        public int ModulSRW => Number();
        public int ModulST => Number();
        public string Nazwisko => Text();
        public int PelneMenu => Number();
        public int PrawoDoPobrCzesciMagLok => Number();
        public int PrawoDoPobrCzesciMagSerw => Number();
        public int PrawoOdblokowaniaKontaktu => Number();
        public int RaportProgressLoga => Number();
        /// <summary>
        /// Has no setter, so unlike SSOToken it changes only through the row given to the
        /// constructor.
        /// </summary>
        public string SSOLogin => Text();
        public string SSOToken { get { return Text(); } set { Set(value); } }
        public int UproszczoneFakturowanie => Number();
        public int WysylanieFakturDoKSeF => Number();
        public int ZakazCenyZak => Number();
        public int ZmianaLimituKred => Number();
        public int ZmianaPoprzedniegoCzasu => Number();
    }
}
