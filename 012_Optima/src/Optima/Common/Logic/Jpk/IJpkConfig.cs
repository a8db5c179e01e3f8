/*
 * COM-visible settings for JPK generation. They cover mode and type codes, a date range, Waluta,
 * the Piecz identity and address strings, and person data. They also hold option flags, output
 * path, connection factories, late-bound objects and read-only link texts. The config carries the
 * same kinds of inputs GenerujV7 takes as arguments: connection factories, a log object and a
 * login object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.JPK
{
    [ComVisible(true)]
    [Guid("288B1041-7ACC-40F0-83DD-CE0D06DA3B63")]
    public interface IJpkConfig
    {
        Int32 Mode { get; set; }
        String Wersja { get; }
        Boolean StopRequested { get; set; }
        Boolean SuperUser { get; set; }
        Int32 JpkType { get; set; }
        /// <summary>
        /// ZakresDat is a bool set beside the DataOd and DataDo pair.
        /// </summary>
        Boolean ZakresDat { get; set; }
        DateTime DataOd { get; set; }
        DateTime DataDo { get; set; }
        String Waluta { get; set; }
        String KodUrzedu { get; set; }
        String PieczPelnaNazwa { get; set; }
        String PieczNIP { get; set; }
        String PieczRegon { get; set; }
        String PieczAdrKodKraju { get; set; }
        /// <summary>
        /// Each Piecz address part has its own string member, from PieczAdrKodKraju to
        /// PieczAdrPoczta.
        /// </summary>
        String PieczAdrWojewodztwo { get; set; }
        String PieczAdrPowiat { get; set; }
        String PieczAdrGmina { get; set; }
        String PieczAdrMiejscowosc { get; set; }
        String PieczAdrUlica { get; set; }
        String PieczAdrNrDomu { get; set; }
        String PieczAdrNrLokalu { get; set; }
        String PieczAdrKodP { get; set; }
        String PieczAdrPoczta { get; set; }
        String NazwaSystemu { get; set; }
        String Email { get; set; }
        Boolean OsobaFizyczna { get; set; }
        String Imie { get; set; }
        String Nazwisko { get; set; }
        String Telefon { get; set; }
        /// <summary>
        /// The birth date is settable both as a DateTime and as a string, so an implementation
        /// decides how the two stay in step.
        /// </summary>
        DateTime DataUrodzenia { get; set; }
        String DataUrodzeniaAsString { get; set; }
        Boolean RozliczacVatNaliczonyBezSprzedazy { get; set; }
        Boolean UwzgledniacSprzedazNiePodlegajacaVat { get; set; }
        /// <summary>
        /// UwzglednijStawke_0 is an Int32, while the options around it are Boolean.
        /// </summary>
        Int32 UwzglednijStawke_0 { get; set; }
        Boolean WbTryb { get; set; }
        String WbRachunekKBSymbol { get; set; }
        Int32 FADatySprzedazy { get; set; }
        Int32 FADatyZakupu { get; set; }
        String Magazyn { get; set; }
        Int32 MagWyborCena { get; set; }
        Boolean FakZakupowe { get; set; }
        Boolean ZapisyBufor { get; set; }
        Int32 OkresObrachunkowyId { get; set; }
        String OutputPath { get; set; }
        String NazwaFirmy { get; set; }
        String NazwaOperatora { get; set; }
        /// <summary>
        /// Both factories are Func delegates of the same shape GenerujV7 takes, and each call
        /// returns an IDbConnection.
        /// </summary>
        Func<System.Data.IDbConnection> CompanyConnectionFactory { get; set; }
        Func<System.Data.IDbConnection> ConfigConnectionFactory { get; set; }
        Decimal WspolczynnikSprzedazy { get; set; }
        /// <summary>
        /// Object-typed members carry late-bound values, and XmlFileList can only be read.
        /// </summary>
        Object XmlFileList { get; }
        Object BussinesObject { get; set; }
        Object LogObject { get; set; }
        Object RdpFile { get; set; }
        Object LoginComObject { get; set; }


        Boolean UseDataFromTerminalClient { get; set; }
        Boolean AutoValidate { get; set; }
        Boolean Civ { get; set; }

        /// <summary>
        /// Link texts come as read-only Url and Opis pairs; JpkUrl and JpkUrlOpis take an Int32
        /// index for the same kind of pair.
        /// </summary>
        String Url1 { get; }
        String Url1Opis { get; }
        String Url2 { get; }
        String Url2Opis { get; }
        String JpkInfoUrl { get; }
        String JpkUrl(Int32 _index);
        String JpkUrlOpis(Int32 _index);
        String EPuapUrl1 { get; }
        String EPuapUrl1Opis { get; }
        String EPuapUrl2 { get; }
        String EPuapUrl2Opis { get; }
        String JpkInformation { get; }
        String JpkV7Information { get; }
        Int32 RodzajKsiegowosci { get; set; }

        /// <summary>
        /// JpkConfigInstance is read-only and typed Object.
        /// </summary>
        Object JpkConfigInstance { get; }
        Int32 DkNId { get; set; }
        Int32 JpkId { get; set; }
        Int32 SourceJpkId { get; set; }
        Boolean Kwartalnie { get; set; }
        /// <summary>
        /// Data maps string keys to Object values, so each entry needs a cast when read.
        /// </summary>
        Dictionary<String, Object> Data { get; set; }

        /// <summary>
        /// Parametr konfiguracji JPK dotyczący generowania tekstu o stawce VAT dla jednego paragonu w zestawieniu.
        /// Jako przedmiot dostawy/świadczenia usług: Dostawa towaru wymienionego w pozycji nr 1 (numery pozycji paragonu);
        /// lub: Świadczenie usług wymienionych w pozycji nr 1 (numery pozycji paragonu)
        /// Przykład dla parametru = 2: Świadczenie usług wymienionych w pozycji nr 1, 2 (numery pozycji paragonu)
        /// </summary>
        Int32 PojedynczeParagony { get; set; }
    }
}
