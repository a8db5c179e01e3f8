// The program's own COM library CDNHeal, written from its .NET callers: the program's operators.
using System;
using System.Runtime.InteropServices;

namespace CDNHeal
{
    /// <summary>An operator (user) of the program: code, KSeF certificate and the modules the operator works with.</summary>
    public interface IOperator
    {
        /// <summary>
        /// Describes the program's operators as objects over rows of CDN.Operatorzy, together with
        /// the collection that yields them. Operator builds on ObiektBazy: each property names one
        /// Ope_ column and passes it to Pole, using the generic form in getters and the
        /// two-argument form in setters, so the class keeps no fields of its own.
        /// OperatorzyKolekcja gives KolekcjaBazy the table, its key column and a factory for
        /// Operator, and marks itself as configuration-database data. The file ends with two
        /// interfaces: one turns an operator's personal settings into a string, and the other takes
        /// such a string in.
        /// </summary>
        int ID { get; }
        string Kod { get; }
        /// <summary>
        /// Returns the same text as Kod; the interface keeps both names.
        /// </summary>
        string Akronim { get; }
        string Nazwisko { get; }
        /// <summary>
        /// Read-write, unlike the logged operator's parameters in CDNBase, which are read-only; a
        /// set passes the column name and value to Pole.
        /// </summary>
        int KSeFAuthenticationMethod { get; set; }
        /// <summary>
        /// The certificate, its key, its thumbprint and its validity end are four independent
        /// columns, and each setter writes only its own.
        /// </summary>
        byte[] KSeFCertificate { get; set; }
        byte[] KSeFCertificateKey { get; set; }
        string KSeFCertificateThumbprint { get; set; }
        DateTime KSeFCertificateValidTo { get; set; }
        int ModulANL { get; set; }
        int ModulBIU { get; set; }
        int ModulCRM { get; set; }
        int ModulCRMP { get; set; }
        int ModulDET { get; set; }
        /// <summary>
        /// The module names here use mixed case (ModulDodatkowyCRM). ParametryOperatoraClass's
        /// ModulDODATKOWY_CRM still reads the same column, because its keys drop underscores and
        /// ignore case.
        /// </summary>
        int ModulDodatkowyCRM { get; set; }
        int ModulDodatkowyFA { get; set; }
        int ModulDodatkowyKH { get; set; }
        int ModulDodatkowyOBD { get; set; }
        int ModulDodatkowyOW { get; set; }
        /// <summary>
        /// ModulDodatkowyST, ModulFinanseBasic and ModulPodstawowyPK have no counterpart among the
        /// logged operator's parameters in CDNBase.
        /// </summary>
        int ModulDodatkowyST { get; set; }
        int ModulFA { get; set; }
        int ModulFinanseBasic { get; set; }
        int ModulFinanseBasicFA { get; set; }
        int ModulFinanseBasicKP { get; set; }
        int ModulFinansePro { get; set; }
        int ModulFinanseProKHP { get; set; }
        int ModulFinanseProST { get; set; }
        int ModulHAP { get; set; }
        int ModulHRBasic { get; set; }
        int ModulHRPro { get; set; }
        int ModulHRProPKP { get; set; }
        int ModulKB { get; set; }
        int ModulKBP { get; set; }
        int ModulKH { get; set; }
        int ModulKHP { get; set; }
        int ModulKP { get; set; }
        int ModulLogistykaBasic { get; set; }
        int ModulLogistykaPro { get; set; }
        int ModulLogistykaProHAP { get; set; }
        int ModulLogistykaProSRW { get; set; }
        int ModulMAG { get; set; }
        int ModulOBD { get; set; }
        int ModulPK { get; set; }
        int ModulPKXL { get; set; }
        int ModulPodstawowy { get; set; }
        int ModulPodstawowyFA { get; set; }
        int ModulPodstawowyKP { get; set; }
        int ModulPodstawowyPK { get; set; }
        int ModulRetailBasic { get; set; }
        int ModulRetailPro { get; set; }
        int ModulRetailProHAP { get; set; }
        int ModulRetailProSRW { get; set; }
        int ModulSRW { get; set; }
        int ModulST { get; set; }
    }

    /// <summary>An operator (CDN.Operatorzy of the configuration database).</summary>
    public class Operator : ObiektBazy, IOperator
    {
        /// <summary>
        /// Ope_Kod is also the column that ParametryOperatoraClass maps its Akronim to.
        /// </summary>
        public string Kod => Pole<string>("Ope_Kod");
        /// <summary>
        /// Forwards to Kod, so both read Ope_Kod; Akronim has no setter.
        /// </summary>
        public string Akronim => Kod;
        public string Nazwisko => Pole<string>("Ope_Nazwisko");
        /// <summary>
        /// The getter and setter name the same column, so a written value is what Pole is asked for
        /// next. The column string appears in both accessors and must be changed in both.
        /// </summary>
        public int KSeFAuthenticationMethod { get => Pole<int>("Ope_KSeFAuthenticationMethod"); set => Pole("Ope_KSeFAuthenticationMethod", value); }
        public byte[] KSeFCertificate { get => Pole<byte[]>("Ope_KSeFCertificate"); set => Pole("Ope_KSeFCertificate", value); }
        public byte[] KSeFCertificateKey { get => Pole<byte[]>("Ope_KSeFCertificateKey"); set => Pole("Ope_KSeFCertificateKey", value); }
        public string KSeFCertificateThumbprint { get => Pole<string>("Ope_KSeFCertificateThumbprint"); set => Pole("Ope_KSeFCertificateThumbprint", value); }
        public DateTime KSeFCertificateValidTo { get => Pole<DateTime>("Ope_KSeFCertificateValidTo"); set => Pole("Ope_KSeFCertificateValidTo", value); }
        /// <summary>
        /// Every module flag below follows one pattern: the property ModulX maps to the column
        /// Ope_ModulX and is read and written as an int.
        /// </summary>
        public int ModulANL { get => Pole<int>("Ope_ModulANL"); set => Pole("Ope_ModulANL", value); }
        public int ModulBIU { get => Pole<int>("Ope_ModulBIU"); set => Pole("Ope_ModulBIU", value); }
        public int ModulCRM { get => Pole<int>("Ope_ModulCRM"); set => Pole("Ope_ModulCRM", value); }
        public int ModulCRMP { get => Pole<int>("Ope_ModulCRMP"); set => Pole("Ope_ModulCRMP", value); }
        public int ModulDET { get => Pole<int>("Ope_ModulDET"); set => Pole("Ope_ModulDET", value); }
        public int ModulDodatkowyCRM { get => Pole<int>("Ope_ModulDodatkowyCRM"); set => Pole("Ope_ModulDodatkowyCRM", value); }
        public int ModulDodatkowyFA { get => Pole<int>("Ope_ModulDodatkowyFA"); set => Pole("Ope_ModulDodatkowyFA", value); }
        public int ModulDodatkowyKH { get => Pole<int>("Ope_ModulDodatkowyKH"); set => Pole("Ope_ModulDodatkowyKH", value); }
        public int ModulDodatkowyOBD { get => Pole<int>("Ope_ModulDodatkowyOBD"); set => Pole("Ope_ModulDodatkowyOBD", value); }
        public int ModulDodatkowyOW { get => Pole<int>("Ope_ModulDodatkowyOW"); set => Pole("Ope_ModulDodatkowyOW", value); }
        public int ModulDodatkowyST { get => Pole<int>("Ope_ModulDodatkowyST"); set => Pole("Ope_ModulDodatkowyST", value); }
        public int ModulFA { get => Pole<int>("Ope_ModulFA"); set => Pole("Ope_ModulFA", value); }
        public int ModulFinanseBasic { get => Pole<int>("Ope_ModulFinanseBasic"); set => Pole("Ope_ModulFinanseBasic", value); }
        public int ModulFinanseBasicFA { get => Pole<int>("Ope_ModulFinanseBasicFA"); set => Pole("Ope_ModulFinanseBasicFA", value); }
        public int ModulFinanseBasicKP { get => Pole<int>("Ope_ModulFinanseBasicKP"); set => Pole("Ope_ModulFinanseBasicKP", value); }
        public int ModulFinansePro { get => Pole<int>("Ope_ModulFinansePro"); set => Pole("Ope_ModulFinansePro", value); }
        public int ModulFinanseProKHP { get => Pole<int>("Ope_ModulFinanseProKHP"); set => Pole("Ope_ModulFinanseProKHP", value); }
        public int ModulFinanseProST { get => Pole<int>("Ope_ModulFinanseProST"); set => Pole("Ope_ModulFinanseProST", value); }
        public int ModulHAP { get => Pole<int>("Ope_ModulHAP"); set => Pole("Ope_ModulHAP", value); }
        public int ModulHRBasic { get => Pole<int>("Ope_ModulHRBasic"); set => Pole("Ope_ModulHRBasic", value); }
        public int ModulHRPro { get => Pole<int>("Ope_ModulHRPro"); set => Pole("Ope_ModulHRPro", value); }
        public int ModulHRProPKP { get => Pole<int>("Ope_ModulHRProPKP"); set => Pole("Ope_ModulHRProPKP", value); }
        public int ModulKB { get => Pole<int>("Ope_ModulKB"); set => Pole("Ope_ModulKB", value); }
        public int ModulKBP { get => Pole<int>("Ope_ModulKBP"); set => Pole("Ope_ModulKBP", value); }
        public int ModulKH { get => Pole<int>("Ope_ModulKH"); set => Pole("Ope_ModulKH", value); }
        public int ModulKHP { get => Pole<int>("Ope_ModulKHP"); set => Pole("Ope_ModulKHP", value); }
        public int ModulKP { get => Pole<int>("Ope_ModulKP"); set => Pole("Ope_ModulKP", value); }
        public int ModulLogistykaBasic { get => Pole<int>("Ope_ModulLogistykaBasic"); set => Pole("Ope_ModulLogistykaBasic", value); }
        public int ModulLogistykaPro { get => Pole<int>("Ope_ModulLogistykaPro"); set => Pole("Ope_ModulLogistykaPro", value); }
        public int ModulLogistykaProHAP { get => Pole<int>("Ope_ModulLogistykaProHAP"); set => Pole("Ope_ModulLogistykaProHAP", value); }
        public int ModulLogistykaProSRW { get => Pole<int>("Ope_ModulLogistykaProSRW"); set => Pole("Ope_ModulLogistykaProSRW", value); }
        public int ModulMAG { get => Pole<int>("Ope_ModulMAG"); set => Pole("Ope_ModulMAG", value); }
        public int ModulOBD { get => Pole<int>("Ope_ModulOBD"); set => Pole("Ope_ModulOBD", value); }
        public int ModulPK { get => Pole<int>("Ope_ModulPK"); set => Pole("Ope_ModulPK", value); }
        public int ModulPKXL { get => Pole<int>("Ope_ModulPKXL"); set => Pole("Ope_ModulPKXL", value); }
        public int ModulPodstawowy { get => Pole<int>("Ope_ModulPodstawowy"); set => Pole("Ope_ModulPodstawowy", value); }
        public int ModulPodstawowyFA { get => Pole<int>("Ope_ModulPodstawowyFA"); set => Pole("Ope_ModulPodstawowyFA", value); }
        public int ModulPodstawowyKP { get => Pole<int>("Ope_ModulPodstawowyKP"); set => Pole("Ope_ModulPodstawowyKP", value); }
        public int ModulPodstawowyPK { get => Pole<int>("Ope_ModulPodstawowyPK"); set => Pole("Ope_ModulPodstawowyPK", value); }
        public int ModulRetailBasic { get => Pole<int>("Ope_ModulRetailBasic"); set => Pole("Ope_ModulRetailBasic", value); }
        public int ModulRetailPro { get => Pole<int>("Ope_ModulRetailPro"); set => Pole("Ope_ModulRetailPro", value); }
        public int ModulRetailProHAP { get => Pole<int>("Ope_ModulRetailProHAP"); set => Pole("Ope_ModulRetailProHAP", value); }
        public int ModulRetailProSRW { get => Pole<int>("Ope_ModulRetailProSRW"); set => Pole("Ope_ModulRetailProSRW", value); }
        public int ModulSRW { get => Pole<int>("Ope_ModulSRW"); set => Pole("Ope_ModulSRW", value); }
        public int ModulST { get => Pole<int>("Ope_ModulST"); set => Pole("Ope_ModulST", value); }
    }

    /// <summary>The operators (CDN.Operatorzy, in the configuration database).</summary>
    [ProgId("CDN.Operatorzy")]
    public class OperatorzyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Passes the table name and its key column to KolekcjaBazy; the ProgId above uses the same
        /// table name.
        /// </summary>
        public OperatorzyKolekcja() : base("CDN.Operatorzy", "Ope_OpeID")
        {
        }

        /// <summary>
        /// The flag depends on no state, so every OperatorzyKolekcja answers true.
        /// </summary>
        protected override bool Konfiguracyjna => true;

        /// <summary>
        /// Returns a new Operator on each call, so each item of this collection is its own Operator
        /// and can be cast to IOperator.
        /// </summary>
        protected override ObiektBazy NowyObiekt() => new Operator();
    }
}

namespace CDNHeal
{
    /// <summary>Takes an operator's personal settings (the view settings string) in from another installation.</summary>
    [ComVisible(true)]
    public interface IPersonalizationSettingsImporter
    {
        /// <summary>
        /// Takes the operator by ID together with the settings text; according to the summaries,
        /// value is the kind of string that Export produces for an operator on another
        /// installation.
        /// </summary>
        void Import(int operatorID, string value);
    }

    /// <summary>Gives an operator's personal settings out as a string, for another installation.</summary>
    [ComVisible(true)]
    public interface IPersonalizationSettingsExporter
    {
        /// <summary>
        /// Returns the settings of the operator with the given ID as one string, in the form Import
        /// takes.
        /// </summary>
        string Export(int operatorID);
    }
}
