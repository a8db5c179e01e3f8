/*
 * Moves print data between the configuration database and XML, and builds a plain-text map of the
 * print tree. ExportPrintSet writes a Zestaw element from the set's row and fills a nested Wydruki
 * element through ImportujWydruk, which reads one print row and writes it as a Wydruk element;
 * ExportSetPrints feeds ImportujWydruk from LoadPrintConnections. The two import methods read
 * Wydruk elements back, matching the upper-cased names the export writes. The map methods nest
 * from procedure to context to set to print, appending to one string passed by ref and sharing a
 * flag that tells whether the pending header has been written.
 */
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using OptimaContext = Optima.Common.Logic.OptimaContext;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Xml;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Klasa odpowiedzialna za wykonywanie podstawowych operacji na drzewie wydruków
    /// </summary>
    public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
    {
        #region Import
        #region Wywolania

        /// <summary>
        /// Writes one Zestaw element under pRodzic, holding the set row's columns, PROCID, KONID
        /// and a Wydruki child with the accessible prints. pProcId and pKontId are written as given
        /// and are not looked up. A set the operator cannot use adds nothing. A set whose row is
        /// missing adds no element and exports none of its prints.
        /// </summary>
        private void ExportPrintSet(XmlDocument pDoc, XmlNode pRodzic, ZestawWydrukow pZestaw, ParametryEksportuImportuWydrukow pParametryEksportu, int pProcId, int pKontId, ILog pLog)
        {
            // The passed set is rebuilt from its Standardowy flag and ID with a new repository, so
            // its operator access and print connections come from the database rather than from
            // the caller's copy.
            pZestaw = new ZestawWydrukow(pZestaw.Standardowy, pZestaw.ID, new RepozytoriumWydrukow());
            if (!pZestaw.DostepnyDlaOperatora)
                return;
            // An empty namespace leaves every element made with CreateNode unqualified, the same
            // as those made with CreateElement.
            string aNameSpace = "";
            if (pRodzic == null)
            {
                // When pRodzic is null, pDoc must not yet have a root element, since XmlDocument
                // accepts only one. To gather several sets in one document, a caller passes an
                // existing node.
                pRodzic = pDoc.CreateElement("Zestawy");
                pDoc.AppendChild(pRodzic);
            }
            using (IDbConnection aCon = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand aICmd = aCon.CreateCommand();
                // The set row is keyed by its standard flag and ID together. The flag is written
                // inline as 1 or 0.
                aICmd.CommandText = OptimaContext.Instance.Data.Query.Select("*").From("CDN.WdrZestawy").Where("WdZ_Standardowy = " + (pZestaw.Standardowy ? "1" : "0")).AndWhere("WdZ_ID = " + pZestaw.ID.ToString()).ToString();
                IDataReader aIDR = aICmd.ExecuteReader();
                XmlNode aZestawy = null;
                // Only the first row of the reader is used.
                if (aIDR.Read())
                {
                    aZestawy = pDoc.CreateElement("Zestaw");
                    pRodzic.AppendChild(aZestawy);
                    XmlAttribute aNazwa = pDoc.CreateAttribute("Nazwa");
                    // The name is stored twice: as the Nazwa attribute and, through the column
                    // loop below, as the WdZ_Nazwa element.
                    aNazwa.Value = (aIDR["WdZ_Nazwa"]).ToString();
                    aZestawy.Attributes.SetNamedItem(aNazwa);
                    string aClm;
                    XmlNode aTmpNod;
                    // Pomijamy kilka kolumn: ZmienionoWarunek i edycja
                    for (int aFldNo = 0; aFldNo < aIDR.FieldCount; aFldNo++)
                    {
                        aClm = aIDR.GetName(aFldNo);
                        // Column names are compared without regard to case here, unlike the
                        // exact-case checks in ImportujWydruk.
                        if (aClm.ToUpper() == "WdZ_ZmienionoWarunek".ToUpper())
                            continue;
                        if (aClm.ToUpper() == "wdZ_edycja".ToUpper())
                            continue;
                        // Set columns keep the database's own casing, while print columns are
                        // upper-cased.
                        aTmpNod = pDoc.CreateNode(XmlNodeType.Element, aClm, aNameSpace);
                        aTmpNod.InnerText = FormatValue(aIDR[aClm]);
                        aZestawy.AppendChild(aTmpNod);
                    }

                    // The procedure and context IDs given by the caller are added next to the
                    // set's own columns.
                    aTmpNod = pDoc.CreateNode(XmlNodeType.Element, "PROCID", aNameSpace);
                    aTmpNod.InnerText = (pProcId).ToString();
                    aZestawy.AppendChild(aTmpNod);

                    aTmpNod = pDoc.CreateNode(XmlNodeType.Element, "KONID", aNameSpace);
                    aTmpNod.InnerText = (pKontId).ToString();
                    aZestawy.AppendChild(aTmpNod);

                    // The level opened here groups the Info entries written for each print below,
                    // under a title built from the Zestaw_0 resource and the set name.
                    pLog.OpenLevel(String.Format(Properties.Resources.Zestaw_0, aNazwa.Value));
                }
                // The connection is closed before the prints are exported because ImportujWydruk
                // opens a connection of its own for each print.
                aCon.Close();

                if (aZestawy != null)
                {
                    // The Wydruki element is added before any print is checked, so a set whose
                    // prints are all filtered out still gets an empty Wydruki child.
                    XmlNode aWydruki = pDoc.CreateElement("Wydruki");
                    aZestawy.AppendChild(aWydruki);
                    // Eksportujemy wydruki z zestawu
                    foreach (PodlaczenieWydruku aPodWyd in pZestaw.PodlaczeniaWydrukow)
                    {
                        if (pLog.StopRequested)
                            break;
                        ImportujWydruk(pDoc, aWydruki, aPodWyd.Wydruk, pParametryEksportu);
                        pLog.Append(EventType.Info, String.Format(Properties.Resources.Wydruk_0, aPodWyd.Wydruk.Nazwa));
                    }
                }
                // Once a stop has been requested, the level stays open. The same applies when no
                // set row was found, because then OpenLevel was never called.
                if (!pLog.StopRequested)
                    pLog.CloseLevel();
            }
        }

        /// <summary>
        /// Eksportuje wydruki które są podłączone do zestawu, a nie do funkcji
        /// </summary>
        private void ExportSetPrints(XmlDocument pDoc, XmlNode pRodzic, ZestawWydrukow pZestaw, ParametryEksportuImportuWydrukow pParametryEksportu, ILog pLog)
        {
            // Eksportujemy wydruki z zestawu, które są podłączone nie do funkcji
            if (!pZestaw.DostepnyDlaOperatora)
                return;
            // As in ExportPrintSet, a Wydruki root is created only when no parent is given, and
            // pDoc must have no root element yet.
            if (pRodzic == null)
            {
                pRodzic = pDoc.CreateElement("Wydruki");
                pDoc.AppendChild(pRodzic);
            }
            // LoadPrintConnections has already dropped prints the operator cannot use, and
            // ImportujWydruk checks access again along with the kind filters. Unlike
            // ExportPrintSet, this method opens no log level, and a stop request returns at once.
            foreach (PodlaczenieWydruku aPodWyd in LoadPrintConnections(pZestaw))
            {
                if (pLog.StopRequested)
                    return;
                ImportujWydruk(pDoc, pRodzic, aPodWyd.Wydruk, pParametryEksportu);
                pLog.Append(EventType.Info, String.Format(Properties.Resources.Wydruk_0, aPodWyd.Wydruk.Nazwa));
            }
        }

        /// <summary>
        /// Reads the print connections of one set straight from CDN.WdrPodlaczeniaWydrukow, keyed
        /// by the set's standard flag and ID, without going through the set's PodlaczeniaWydrukow.
        /// Each print is built from its key and this repository only. The list keeps the order in
        /// which the rows arrive, since the query sets no ordering.
        /// </summary>
        private IList<PodlaczenieWydruku> LoadPrintConnections(ZestawWydrukow pZestaw)
        {
            IList<PodlaczenieWydruku> aPodlaczeniaWydrukow = new List<PodlaczenieWydruku>();

            using (IDbConnection aCon = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand aCmd = aCon.CreateCommand();
                // The join to CDN.Wydruki has no effect on the selected columns, which come only
                // from the connection table.
                aCmd.CommandText = OptimaContext.Instance.Data.Query.Select("WdPW_WdrID, WdPW_Standardowy").
                    From(
                        "CDN.WdrPodlaczeniaWydrukow LEFT OUTER JOIN CDN.Wydruki ON Wdr_Standardowy = WdPW_Standardowy AND Wdr_ID = WdPW_WdrID").
                    Where(String.Format("WdPW_Standardowy = {0} AND WdPW_WdZID = {1}", BoolToSqlFlag(pZestaw.Standardowy), pZestaw.ID)).
                    ToString();
                IDataReader aIDR = aCmd.ExecuteReader();
                while (aIDR.Read())
                {
                    // WdPW_Standardowy serves both as the filter on the set's flag and as the flag
                    // of the new print. Only prints of the same kind as the set are listed, so a
                    // standard set yields standard prints only.
                    Wydruk aWyd = new Wydruk(Convert.ToBoolean(aIDR["WdPW_Standardowy"]), Convert.ToInt32(aIDR["WdPW_WdrID"]),
                                             this);
                    // Passing true as the cache flag means a later read of Warunek, Lp or Edycja
                    // hands true to LadujDanePodlaczeniaWydruku.
                    PodlaczenieWydruku aPodlWyd =
                        new PodlaczenieWydruku(pZestaw, aWyd, this, true);
                    // Prints the current operator may not access are dropped from the list.
                    if (aPodlWyd.Wydruk.DostepnyDlaOperatora)
                        aPodlaczeniaWydrukow.Add(aPodlWyd);
                }
            }
            return aPodlaczeniaWydrukow;
        }

        /// <summary>
        /// Exports one print as a Wydruk element. It reads the print's CDN.Wydruki row by standard
        /// flag and ID and writes each kept column as an upper-cased child, plus a Nazwa attribute.
        /// With TylkoUstUzyWydrStd set, only the listed key and setting columns go out, which cover
        /// what ImportPrintsWithSettings reads back. Otherwise every column except the Zmieniono*
        /// flags and Wdr_Edycja is written, including the definition that ImportPrintDefinitions
        /// requires.
        /// </summary>
        [Localizable(false)]
        private void ImportujWydruk(XmlDocument pDoc, XmlNode pRodzic, Wydruk pWydruk, ParametryEksportuImportuWydrukow pParametryEksportu)
        {
            // Access is checked before any export parameter, so a print the operator cannot use is
            // skipped whatever the filters say.
            if (!pWydruk.DostepnyDlaOperatora)
                return;
            // A print is exported only if its standard or user kind is enabled, the kind filter
            // allows it, and the filter is not Żadne. With TylkoUstUzyWydrStd set, only standard
            // prints pass.
            if (pWydruk.Standardowy && !pParametryEksportu.Standardowe)
                return;
            if (!pWydruk.Standardowy && !pParametryEksportu.Uzytkownika)
                return;
            // Sprawdzamy czy zgadzają się filtry na typy wydruków
            if (pWydruk.Rodzaj == RodzajWydruku.RegularnyWydruk && pParametryEksportu.RodzajeWydrukow == RodzajeWydrukow.TylkoFunkcjeDodatkowe)
                return;
            // Example: an add-on function with RodzajeWydrukow set to TylkoRegularneWydruki
            // returns here. With Wszystkie, both kind checks pass and only the Zadne check and the
            // standard-only check remain.
            if (pWydruk.Rodzaj == RodzajWydruku.FunkcjaDodatkowa && pParametryEksportu.RodzajeWydrukow == RodzajeWydrukow.TylkoRegularneWydruki)
                return;
            if (pParametryEksportu.RodzajeWydrukow == RodzajeWydrukow.Zadne)
                return;
            if (pParametryEksportu.TylkoUstUzyWydrStd && !pWydruk.Standardowy)
                return;
            string aNameSpace = "";
            if (pRodzic == null)
            {
                pRodzic = pDoc.CreateElement("Wydruki");
                pDoc.AppendChild(pRodzic);
            }

            using (IDbConnection aCon = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand aICmd = aCon.CreateCommand();
                aICmd.CommandText = OptimaContext.Instance.Data.Query.Select("*").From("CDN.Wydruki").Where("Wdr_Standardowy = " + (pWydruk.Standardowy ? "1" : "0")).AndWhere("Wdr_ID = " + pWydruk.ID.ToString()).ToString();
                IDataReader aIDR = aICmd.ExecuteReader();
                // If no row matches the key, nothing is written for this print and no error or log
                // entry is produced.
                if (aIDR.Read())
                {
                    XmlNode aWydruk = pDoc.CreateElement("Wydruk");
                    pRodzic.AppendChild(aWydruk);
                    XmlAttribute aNazwa = pDoc.CreateAttribute("Nazwa");
                    // With TylkoUstUzyWydrStd set, this attribute is the only place the name
                    // appears, because Wdr_Nazwa is not among the kept columns.
                    aNazwa.Value = (aIDR["Wdr_Nazwa"]).ToString();
                    aWydruk.Attributes.SetNamedItem(aNazwa);
                    string aClm;
                    // Pomijamy kilka kolumn: ZmienionoWarunek i edycja
                    for (int aFldNo = 0; aFldNo < aIDR.FieldCount; aFldNo++)
                    {
                        aClm = aIDR.GetName(aFldNo);
                        // The Zmieniono* flags and Wdr_Edycja are never written by
                        // this loop.
                        if (aClm == "Wdr_ZmienionoWarunek") { continue; }
                        if (aClm == "Wdr_ZmienionoIgnorujKluczApp") { continue; }
                        if (aClm == "Wdr_ZmienionoDomyslnyPodglad") { continue; }
                        if (aClm == "Wdr_ZmienionoDrukarkaDomyslna") { continue; }
                        if (aClm == "Wdr_ZmienionoIloscKopii") { continue; }
                        if (aClm == "Wdr_ZmienionoSortujKopie") { continue; }
                        if (aClm == "Wdr_ZmienionoOdStrony") { continue; }
                        if (aClm == "Wdr_ZmienionoDoStrony") { continue; }
                        if (aClm == "Wdr_ZmienionoMarginesL") { continue; }
                        if (aClm == "Wdr_ZmienionoMarginesG") { continue; }
                        if (aClm == "Wdr_ZmienionoDuplex") { continue; }
                        if (aClm == "Wdr_ZmienionoEco") { continue; }
                        if (aClm == "Wdr_ZmienionoDomyslnyTypUrzadzenia") { continue; }
                        if (aClm == "Wdr_ZmienionoDomyslnyFormatEksportu") { continue; }
                        if (aClm == "Wdr_ZmienionoWzorzecNazwyPlikuWynikowego") { continue; }
                        if (aClm == "Wdr_ZmienionoIgnorujFiltrApp") { continue; }
                        if (aClm == "Wdr_Edycja") { continue; }
                        // Ograniczamy pole które są zapisywane
                        if (pParametryEksportu.TylkoUstUzyWydrStd && ((aClm != "Wdr_Standardowy")
                                                                    && (aClm != "Wdr_ID")
                                                                    && (aClm != "Wdr_Rodzaj")
                                                                    && (aClm != "Wdr_Typ")
                                                                    && (aClm != "Wdr_Warunek")
                                                                    && (aClm != "Wdr_WarunekAuto")
                                                                    && (aClm != "Wdr_IgnorujFiltrApp")
                                                                    && (aClm != "Wdr_IgnorujKluczApp")
                                                                    && (aClm != "Wdr_DomyslnyPodglad")
                                                                    && (aClm != "Wdr_DrukarkaDomyslna")
                                                                    && (aClm != "Wdr_IloscKopii")
                                                                    && (aClm != "Wdr_SortujKopie")
                                                                    && (aClm != "Wdr_KopiaEl")
                                                                    && (aClm != "Wdr_KopiaElGdzie")
                                                                    && (aClm != "Wdr_PodpisCyfrowy")
                                                                    && (aClm != "Wdr_eTeczka")
                                                                    && (aClm != "Wdr_eTeczkaCzesc")
                                                                    && (aClm != "Wdr_OdStrony")
                                                                    && (aClm != "Wdr_DoStrony")
                                                                    && (aClm != "Wdr_MarginesL")
                                                                    && (aClm != "Wdr_MarginesG")
                                                                    && (aClm != "Wdr_Duplex")
                                                                    && (aClm != "Wdr_Eco")
                                                                    && (aClm != "Wdr_ZrodloDanychFirmy")
                                                                    && (aClm != "Wdr_OdswiezDanePoWykonaniu")
                                                                    && (aClm != "Wdr_DomyslnyTypUrzadzenia")
                                                                    && (aClm != "Wdr_DomyslnyFormatEksportu")
                                                                    && (aClm != "Wdr_WzorzecNazwyPlikuWynikowego")
                                                                    && (aClm != "Wdr_LaczPDF")
                                                                    ))
                            continue;

                        // Element names are upper-cased, which matches the upper-cased names the
                        // import switches compare against.
                        XmlNode aPole = pDoc.CreateNode(XmlNodeType.Element, aClm.ToUpper(), aNameSpace);
                        // Values pass through FormatValue, so WDR_TS_ZAL and WDR_TS_MOD leave as
                        // canonical text, which ImportPrintDefinitions turns back into dates.
                        aPole.InnerText = FormatValue(aIDR[aClm]);
                        aWydruk.AppendChild(aPole);
                    }
                }
                aCon.Close();
            }
        }

        #endregion

        private string FormatValue(object pProperty)
        {
            string aRetVal;

            // DateTime values go to canonical text so the import can parse them back with
            // FromCanonicalString. Every other value goes through ToString, so DBNull becomes an
            // empty string. A null argument is not handled.
            if (pProperty.GetType() == typeof(DateTime))
            {
                aRetVal = Convert.ToDateTime(pProperty).ToCanonicalString(false);
            }
            else
            {
                aRetVal = pProperty.ToString();
            }

            return aRetVal;
        }

        /// <summary>
        /// Writes one reader column as a child element named pNodeName in upper case. Unlike
        /// FormatValue, it uses plain ToString. A date column therefore comes out in the current
        /// culture's format, and DBNull as an empty string.
        /// </summary>
        private void AppendFieldElement(XmlDocument pDoc, XmlNode pParentNode, IDataReader pIDR, string pNameSpace, string pClmName, string pNodeName)
        {
            XmlNode aNode = pDoc.CreateNode(XmlNodeType.Element, pNodeName.ToUpper(), pNameSpace);
            aNode.InnerText = pIDR[pClmName].ToString();
            pParentNode.AppendChild(aNode);
        }

        /// <summary>
        /// Used when the element is named after the column itself. Example: column Wdr_Nazwa gives
        /// the element WDR_NAZWA.
        /// </summary>
        private void AppendColumn(XmlDocument pDoc, XmlNode pParentNode, IDataReader pIDR, string pNameSpace, string pClmName)
        {
            AppendFieldElement(pDoc, pParentNode, pIDR, pNameSpace, pClmName, pClmName);
        }

        /// <summary>
        /// Wczytuje ustawienia wydruków standardowych ze wskazanego węzła XML
        /// </summary>
        /// <param name="pWydruki">Węzeł XML z wydrukami do wczytania</param>
        private void ImportPrintsWithSettings(ZestawWydrukow pParent, XmlNodeList pWydruki, ILog pLog)
        {
            // Each WYDRUK element updates an existing print found by its own key. No print is
            // created here, and none is attached to a set.
            foreach (XmlNode aWydruk in pWydruki)
            {
                // Child nodes that are not WYDRUK elements are ignored, with the name compared
                // regardless of case.
                if (aWydruk.Name.ToUpper() == "WYDRUK")
                {
                    Wydruk aWyd;
                    // Ładujemy dane potrzebne do obsługi
                    bool aStandardowy = false;
                    // Without a WDR_ID element, a standard entry goes on with ID 0.
                    int aWydrukId = 0;

                    // The first pass only picks out the key, because the print must be loaded by
                    // standard flag and ID before any setting is applied to it.
                    foreach (XmlNode aFldNode in aWydruk.ChildNodes)
                    {
                        // Names are upper-cased before the switch, so Wdr_ID, WDR_ID and wdr_id
                        // all match, while the export already writes them upper-cased.
                        switch (aFldNode.Name.ToUpper())
                        {
                            case "WDR_STANDARDOWY": //(1 - Wydruk standardowy, 0 - Wydruk niestandardowy),
                                // Only the exact text "1" marks a standard print. Any other text,
                                // including "1" with surrounding spaces, counts as non-standard
                                // and the entry is not updated.
                                aStandardowy = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_ID": //(ID wydruku),
                                // Convert.ToInt32 throws on empty or non-numeric text. That
                                // exception leaves this method, so no later entry is processed,
                                // while prints already saved stay saved.
                                aWydrukId = Convert.ToInt32(aFldNode.InnerText);
                                break;
                        }
                    }

                    // Only standard prints are updated here; entries with WDR_STANDARDOWY other
                    // than "1" are read but never saved. A missing WDR_ID leaves the ID at 0.
                    if (aStandardowy)
                    {
                        aWyd = new Wydruk(aStandardowy, aWydrukId, this);
                        // Complete data is loaded before the XML values are applied, so settings
                        // absent from the XML keep their current database values when Zapisz runs.
                        aWyd.LadujDaneKompletne(false);
                        // The second pass applies only the settings listed below. Name, type,
                        // definition, author and timestamp elements in the same XML are ignored on
                        // this path.
                        foreach (XmlNode aFldNode in aWydruk.ChildNodes)
                        {
                            switch (aFldNode.Name.ToUpper())
                            {
                                case "WDR_WARUNEK": //(Warunek inicjujący realizację, null),
                                    aWyd.WarunekPodstawowy = aFldNode.InnerText;
                                    break;
                                case "WDR_IGNORUJFILTRAPP": //(Ignorowanie filtru aplikacji podczas drukowania, 0),
                                    aWyd.IgnorujFiltrApp = (aFldNode.InnerText == "1");
                                    break;
                                case "WDR_IGNORUJKLUCZAPP":
                                    aWyd.IgnorujKluczApp = (aFldNode.InnerText == "1");
                                    break;
                                case "WDR_DOMYSLNYTYPURZADZENIA":
                                    // Enum settings are cast from the number with no range check,
                                    // so a number outside the enum's members is stored unchanged.
                                    aWyd.DomyslnyTypUrzadzenia = (UrzadzenieWydrukuTyp)Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_DRUKARKADOMYSLNA":
                                    aWyd.DrukarkaDomyslnaDB = aFldNode.InnerText;
                                    break;
                                case "WDR_DOMYSLNYFORMATEKSPORTU":
                                    aWyd.DomyslnyFormatEksportu = (UrzadzenieWydrukuFormatEksportu)Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_WZORZECNAZWYPLIKUWYNIKOWEGO":
                                    aWyd.WzorzecNazwyPlikuWynikowego = aFldNode.InnerText;
                                    break;
                                case "WDR_LACZPDF":
                                    aWyd.LaczPDF = (aFldNode.InnerText == "1");
                                    break;
                                case "WDR_ILOSCKOPII":
                                    // The copy count is parsed as int and cast to short. In C#'s
                                    // default unchecked context a value above 32767 wraps instead
                                    // of throwing: 40000 becomes -25536.
                                    aWyd.IloscKopii = (short)Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_SORTUJKOPIE":
                                    aWyd.SortujKopie = (aFldNode.InnerText == "1");
                                    break;
                                case "WDR_KOPIAEL":
                                    aWyd.KopiaEl = (aFldNode.InnerText == "1");
                                    break;
                                case "WDR_KOPIAELGDZIE":
                                    aWyd.KopiaElGdzie = (ArchiwumPlikuWynikowegoWydruku)Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_PODPISCYFROWY":
                                    aWyd.PodpisCyfrowy = (aFldNode.InnerText == "1");
                                    break;
                                case "WDR_ETECZKA":
                                    aWyd.eTeczka = (aFldNode.InnerText == "1");
                                    break;
                                case "WDR_ETECZKACZESC":
                                    aWyd.eTeczkaCzesc = Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_MARGINESL":
                                    aWyd.MarginesL = Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_MARGINESG":
                                    aWyd.MarginesG = Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_DUPLEX":
                                    // Duplex is System.Drawing.Printing.Duplex, cast directly from
                                    // the stored number. 1, 2 and 3 give Simplex, Vertical and
                                    // Horizontal as in ToDuplexMode, but 0 does not become
                                    // Default, whose own value is -1.
                                    aWyd.Duplex = (Duplex)Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_ECO":
                                    aWyd.Eco = (aFldNode.InnerText == "1");
                                    break;
                                case "WDR_ZRODLODANYCHFIRMY":
                                    aWyd.ZrodloDanychFirmy = (ZrodloDanychFirmyDlaWydrukow)Convert.ToInt32(aFldNode.InnerText);
                                    break;
                                case "WDR_ODSWIEZDANEPOWYKONANIU":
                                    aWyd.OdswiezDanePoWykonaniu = (aFldNode.InnerText == "1");
                                    break;
                            }
                        }
                        // Zapisz runs once per print after all of its elements are applied, and
                        // the Info entry follows. An exception in Zapisz leaves the method before
                        // this print is logged.
                        aWyd.Zapisz();
                        pLog.Append(EventType.Info, "Wydruk: " + aWyd.Nazwa);
                    }
                }
            }
        }

        /// <summary>
        /// Wczytuje listę wydruków ze wskazanego węzła XML
        /// </summary>
        /// <param name="pWydruki">Węzeł XML z wydrukami do wczytania</param>
        private void ImportPrintDefinitions(ZestawWydrukow pParent, XmlNodeList pWydruki, ILog pLog)
        {
            // Every WYDRUK element becomes a new print created with ID 0. The switch has no case
            // for WDR_ID or WDR_STANDARDOWY, so the key that was exported is never reused.
            foreach (XmlNode aWydruk in pWydruki)
            {
                if (aWydruk.Name.ToUpper() == "WYDRUK")
                {
                    Wydruk aWyd;
                    // Only in supervisor mode does the imported print take the target set's
                    // standard flag; otherwise it is always created as a user print. ID 0 marks a
                    // new record.
                    if (OptimaContext.Instance.SupervisorMode)
                    {
                        aWyd = new Wydruk(pParent.Standardowy, 0, this);
                    }
                    else
                    {
                        aWyd = new Wydruk(false, 0, this);
                    }

                    // LadowanieDanych stays true while the fields are set one by one and is reset
                    // only after ZapiszIPodlacz. A print skipped for a missing definition is left
                    // with the flag set, but it is never saved.
                    aWyd.LadowanieDanych = true;

                    // aDef holds the definition text until the loop ends. Only then does its
                    // presence decide whether the print is saved at all.
                    string aDef = "";
                    // Elements are applied in document order. A repeated element overwrites the
                    // earlier value, and unknown names fall through the switch without effect.
                    foreach (XmlNode aFldNode in aWydruk.ChildNodes)
                    {
                        // Today's date is passed to FromCanonicalString together with the text of
                        // WDR_TS_ZAL and WDR_TS_MOD.
                        DateTime today = DateTime.Today;
                        switch (aFldNode.Name.ToUpper())
                        {
                            case "WDR_RPWID": //(ID definicji z przeliczeniem)
                                // Empty RpWID or RpFID elements are skipped so Convert.ToInt32 is
                                // not called on an empty string; the other numeric fields get no
                                // such guard and throw on empty text.
                                if (string.IsNullOrEmpty(aFldNode.InnerText))
                                    break;
                                aWyd.RpWID = Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_RPFID": //(ID formy definicji z przeliczeniem)
                                if (string.IsNullOrEmpty(aFldNode.InnerText))
                                    break;
                                aWyd.RpFID = Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_NAZWA": //(Nazwa wydruku),
                                aWyd.Nazwa = aFldNode.InnerText;
                                break;
                            case "WDR_RODZAJ": //(Rodzaj wydruku),
                                // Rodzaj, Typ and Podtyp are cast from numbers without checking
                                // that they name defined members.
                                aWyd.Rodzaj = (RodzajWydruku)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_TYP": //(Typ wydruku),
                                aWyd.Typ = (TypWydruku)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_PODTYP": //(Podtyp wydruku),
                                aWyd.Podtyp = (PodtypWydruku)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_TYPOBSLUGIZAZNACZEN":
                                aWyd.TypObslugiZaznaczen = (TypObslugiZaznaczenWydrukow)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_OBSLUGAKOLEJKI":
                                aWyd.TypObslugiKolejki = (TypObslugiKolejkiWydrukow)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_SERYJNY": //(Seryjność wykonania wydruku),
                                // Flags are true only for the exact text "1". An empty element
                                // sets the flag to false instead of leaving the default.
                                aWyd.Seryjny = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_DEFINICJA": //(Definicja wydruku),
                                aDef = aFldNode.InnerText;
                                break;
                            case "WDR_ROZMIARDEFINICJI": //(Wielkość w bajtach skompresowanej definicji wydruku),
                                aWyd.RozmiarDefinicji = Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_KOMPRESJA": //(Flaga określająca czy wydruk zawiera skompresowaną definicję wydruku),
                                aWyd.Kompresja = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_UKRYJDEFINICJE": //(Flaga określająca, czy wydruk jest ukryty),
                                aWyd.UkryjDefinicje = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_PARAMETRY": //(Parametry wykonania wydruku),
                                aWyd.Parametry = aFldNode.InnerText;
                                break;
                            case "WDR_WARUNEK": //(Warunek inicjujący realizację, null),
                                aWyd.WarunekPodstawowy = aFldNode.InnerText;
                                break;
                            case "WDR_WARUNEKAUTO": //(Warunek inicjujący realizację, null),
                                aWyd.WarunekAuto = aFldNode.InnerText;
                                break;
                            case "WDR_IGNORUJFILTRAPP": //(Ignorowanie filtru aplikacji podczas drukowania, 0),
                                aWyd.IgnorujFiltrApp = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_IGNORUJKLUCZAPP": //(Ignorowanie klucza podziału aplikacji przy otwieraniu wydruku, 0),
                                aWyd.IgnorujKluczApp = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_DOMYSLNYTYPURZADZENIA":
                                aWyd.DomyslnyTypUrzadzenia = (UrzadzenieWydrukuTyp)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_DRUKARKADOMYSLNA":
                                aWyd.DrukarkaDomyslnaDB = aFldNode.InnerText;
                                break;
                            case "WDR_DOMYSLNYFORMATEKSPORTU":
                                aWyd.DomyslnyFormatEksportu = (UrzadzenieWydrukuFormatEksportu)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_WZORZECNAZWYPLIKUWYNIKOWEGO":
                                aWyd.WzorzecNazwyPlikuWynikowego = aFldNode.InnerText;
                                break;
                            case "WDR_LACZPDF":
                                aWyd.LaczPDF = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_ILOSCKOPII": //(Ilość kopii wykonania wydruku),
                                aWyd.IloscKopii = (short)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_SORTUJKOPIE": //(Sortowanie kopii wydruku podczas wykonywania),
                                aWyd.SortujKopie = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_KOPIAEL":
                                aWyd.KopiaEl = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_KOPIAELGDZIE":
                                // int.Parse and Convert.ToInt32 behave the same for element text,
                                // which is never null: both throw on empty or non-numeric text.
                                aWyd.KopiaElGdzie = (ArchiwumPlikuWynikowegoWydruku)int.Parse(aFldNode.InnerText);
                                break;
                            case "WDR_PODPISCYFROWY":
                                aWyd.PodpisCyfrowy = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_ETECZKA":
                                aWyd.eTeczka = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_ETECZKACZESC":
                                aWyd.eTeczkaCzesc = Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_MARGINESL":
                                aWyd.MarginesL = Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_MARGINESG":
                                aWyd.MarginesG = Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_DUPLEX":
                                aWyd.Duplex = (Duplex)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_ECO":
                                aWyd.Eco = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_ZRODLODANYCHFIRMY":
                                aWyd.ZrodloDanychFirmy = (ZrodloDanychFirmyDlaWydrukow)Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_ODSWIEZDANEPOWYKONANIU":
                                aWyd.OdswiezDanePoWykonaniu = (aFldNode.InnerText == "1");
                                break;
                            case "WDR_OPIS": //(Opis wydruku, null),
                                aWyd.Opis = aFldNode.InnerText;
                                break;
                            case "WDR_WERSJA": //(Wersja wydruku, null),
                                aWyd.Wersja = aFldNode.InnerText;
                                break;
                            case "WDR_AUTOR": //(Autor pierwotny wydruku, null),
                                aWyd.Autor = aFldNode.InnerText;
                                break;
                            case "WDR_HASLO": //(Hasło do wydruku, null),
                                aWyd.Haslo = aFldNode.InnerText;
                                break;
                            case "WDR_HASLO_CHK": //(Suma kontrolna hasła, 0),
                                aWyd.Haslo_Chk = aFldNode.InnerText;
                                break;
                            case "WDR_OPEZALID": //(Operator który utworzył wydruk, null),
                                // The creator's ID, code and surname are copied as three separate
                                // values from the XML, with no lookup in CDN.Operatorzy. The same
                                // holds for the modifier's fields below.
                                aWyd.OpeZalID = Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_OPEZALKOD": //(ID operatora kodowe, null),
                                aWyd.OpeZalKod= aFldNode.InnerText;
                                break;
                            case "WDR_OPEZALNAZWISKO": //(ID operatora nazwisko, null),
                                aWyd.OpeZalNazwisko = aFldNode.InnerText;
                                break;
                            case "WDR_TS_ZAL": //(Znacznik czasu utworzenia wydruku, null),
                                aWyd.TS_Zal = DateTimeExtensions.FromCanonicalString(today, aFldNode.InnerText);
                                break;
                            case "WDR_OPEMODID": //(Operator który ostatnio zmodyfikował wydruk, null),
                                aWyd.OpeModID = Convert.ToInt32(aFldNode.InnerText);
                                break;
                            case "WDR_OPEMODKOD": //(operator modyfikujący wersja kodowa, null),
                                aWyd.OpeModKod = aFldNode.InnerText;
                                break;
                            case "WDR_OPEMODNAZWISKO": //(operator modyfikujący nazwisko, null),
                                aWyd.OpeModNazwisko = aFldNode.InnerText;
                                break;
                            case "WDR_TS_MOD": //(Znacznik czasu modyfikacji wydruku, null),
                                aWyd.TS_Mod = DateTimeExtensions.FromCanonicalString(today, aFldNode.InnerText);
                                break;
                        }
                    }

                    // A print without WDR_DEFINICJA, or with an empty one, is logged as an error
                    // and skipped, while the remaining prints still import.
                    if (String.IsNullOrEmpty(aDef))
                    {
                        pLog.Append(EventType.Error, "Nie dodano wydruku: " + aWyd.Nazwa + ", brak definicji");
                        continue;
                    }
                    // The definition is converted from its database form, and DefinicjaOrg gets
                    // the result, so the freshly imported definition counts as the unchanged
                    // baseline.
                    aWyd.DefinicjaDB = aDef;
                    aWyd.KonwertujDefinicjeZFormatuDB();
                    aWyd.DefinicjaOrg = aWyd.Definicja;

                    // pParent reaches the print only here, in ZapiszIPodlacz. Before this point it
                    // supplied nothing but the standard flag, and only in supervisor mode.
                    aWyd.ZapiszIPodlacz(pParent);
                    aWyd.LadowanieDanych = false;
                    pLog.Append(EventType.Info, "Wydruk: " + aWyd.Nazwa);
                }
            }
        }
        #endregion

        #region Eksport mapy wydruków

        #region Pomocnicze tworzenia drzewa wydruków

        /// <summary>
        /// Adds one procedure's part of the text map to pDrzewo. First come the sets attached to
        /// the procedure itself, then those under each context, and every level opens its own log
        /// level.
        /// </summary>
        private void AppendProcedure(DrzewoWydrukowProcedura pProcedura, ref string pDrzewo, Log.ILog pLog, ParametryEksportuMapyWezlaWydrukow pParametryEksportuMapyWezlaWydrukow)
        {
            if (pLog.StopRequested)
                return;
            pLog.OpenLevel("Procedura " + pProcedura.Nazwa);

            // Leading spaces give the map its indentation: 4 for a procedure, 8 for a context, 12
            // for a set and 16 for a print.
            string aTabDrz = "    P R O C E D U R A  [" + pProcedura.Nazwa + "]";
            // False means the header text held in the prefix has not yet been written to pDrzewo.
            bool aFlagaWyodrebnijKontekst = false;

            // *******************************************************
            // **** procedury
            // *******************************************************
            foreach (PodlaczenieZestawuWydrukow aPodlacFunkAddOnZes in pProcedura.PodlaczeniaZestawowWydrukow)
            {
                // Each set connection and context receives the procedure header as its prefix. The
                // header is written only when the first set is actually printed, so procedures
                // whose sets are all filtered out leave no trace.
                AppendSetConnection(aPodlacFunkAddOnZes,  ref pDrzewo, "\n\n\n" + aTabDrz, ref aFlagaWyodrebnijKontekst, pLog, pParametryEksportuMapyWezlaWydrukow);
            }

            // *******************************************************
            // **** konteksty
            // *******************************************************
            foreach (DrzewoWydrukowKontekst aKontAddOn in pProcedura.Konteksty)
            {
                // Every context gets the same full procedure prefix. AppendContext decides whether
                // to extend it with its own header or replace it.
                AppendContext(aKontAddOn, ref pDrzewo, "\n\n\n" + aTabDrz, ref aFlagaWyodrebnijKontekst, pLog, pParametryEksportuMapyWezlaWydrukow);
            }

            // After a stop request the level opened above stays open, as in the other map methods.
            if (pLog.StopRequested)
                return;
            pLog.CloseLevel();
        }

        private void AppendContext(DrzewoWydrukowKontekst pKontekst, ref string pDrzewo, string pBufTab, ref bool pFlagaWyodrebnijKontekst, Log.ILog pLog, ParametryEksportuMapyWezlaWydrukow pParametryEksportuMapyWezlaWydrukow)
        {
            if (pLog.StopRequested)
                return;
            pLog.OpenLevel("Kontekst " + pKontekst.Nazwa);
            string aTabDrz = "        K O N T E K S T  [" + pKontekst.Nazwa + "]";

            // Once a header has been written, the flag is true and the next context starts a fresh
            // prefix holding only its own header, so the procedure header is not repeated. The
            // flag is reset so this context's header is written with its first set.
            bool aflagaWyodrebnijKontekst = pFlagaWyodrebnijKontekst;
            // Example: if one of the procedure's own sets passed the filter, the flag is true and
            // the context's prefix becomes just its own header. If none passed, the prefix holds
            // the procedure header followed by the context header, and both are written before
            // this context's first set.
            if (!aflagaWyodrebnijKontekst)
                pBufTab = pBufTab + "\n\n" + aTabDrz;
            else
            {
                pBufTab = "\n\n" + aTabDrz;
                aflagaWyodrebnijKontekst = false;
            }

            foreach (PodlaczenieZestawuWydrukow aPodlacFunkAddOnZes in pKontekst.PodlaczeniaZestawowWydrukow)
            {
                AppendSetConnection(aPodlacFunkAddOnZes, ref pDrzewo, pBufTab, ref aflagaWyodrebnijKontekst, pLog, pParametryEksportuMapyWezlaWydrukow);
            }
            // The flag goes back to the caller, so later contexts know a header has already been
            // written.
            pFlagaWyodrebnijKontekst = aflagaWyodrebnijKontekst;

            if (pLog.StopRequested)
                return;
            pLog.CloseLevel();
        }

        /// <summary>
        /// Adds one set connection and its prints to the map. LadujDane(true) makes the connection
        /// ask the repository again for its condition, order and edit value, even if they were
        /// loaded before.
        /// </summary>
        private void AppendSetConnection(PodlaczenieZestawuWydrukow pPodlFunkOrderZestaw, ref string pDrzewo, string pBufTab, ref bool pFlagaWyodrebnijKontekst, Log.ILog pLog, ParametryEksportuMapyWezlaWydrukow pParametryEksportuMapyWezlaWydrukow)
        {
            if (pLog.StopRequested)
                return;
            pPodlFunkOrderZestaw.LadujDane(true);
            ZestawWydrukow aZestawAddOnOrd = pPodlFunkOrderZestaw.ZestawWydrukow;

            // A set filtered out here is skipped together with all of its prints, even prints of
            // the other kind that the print filter would keep.
            if (aZestawAddOnOrd.Standardowy && !pParametryEksportuMapyWezlaWydrukow.Standardowe)
                return;
            if (!aZestawAddOnOrd.Standardowy && !pParametryEksportuMapyWezlaWydrukow.Uzytkownika)
                return;

            // The pending headers are added just before the first set that passes the
            // standard/user filter.
            if (!pFlagaWyodrebnijKontekst)
            {
                pFlagaWyodrebnijKontekst = true;
                pDrzewo = pDrzewo + pBufTab;
            }

            // The level opens only for a set that passed the filter, and the CloseLevel at the end
            // closes it unless a stop was requested.
            pLog.OpenLevel("Zestaw " + aZestawAddOnOrd.Nazwa);

            string aTabDrz = "            Zestaw wydruków [" + aZestawAddOnOrd.Nazwa + "]";
            // The set's own line is added first and aTabDrz is then appended again with its
            // conditions, so the set name appears twice in the map.
            pDrzewo = pDrzewo + "\n" + aTabDrz;
            if (!string.IsNullOrEmpty(aZestawAddOnOrd.WarunekPodstawowy))
                aTabDrz = aTabDrz + ", warunek zestawu: [" + aZestawAddOnOrd.WarunekPodstawowy + "]";
            if (!string.IsNullOrEmpty(pPodlFunkOrderZestaw.Warunek))
                aTabDrz = aTabDrz + ", warunek podłączenia: [" + pPodlFunkOrderZestaw.Warunek + "]";
            // Example: set A with set condition X, no connection condition and 3 paths adds
            // "Zestaw wydruków [A], warunek zestawu: [X] (połączeń 3)" right after the bare set
            // line.
            aTabDrz = aTabDrz + " (połączeń " + aZestawAddOnOrd.SciezkiPodlaczenZestawuWydrukow.Count.ToString() + ")";

            pDrzewo = pDrzewo + aTabDrz;

            // Prints follow in the order PodlaczeniaWydrukow returns them, each on its own line at
            // the deepest indent.
            foreach (PodlaczenieWydruku aPodRaportAddOnOrd in aZestawAddOnOrd.PodlaczeniaWydrukow)
            {
                AppendPrint(aPodRaportAddOnOrd, ref pDrzewo, pLog, pParametryEksportuMapyWezlaWydrukow);
            }

            if (pLog.StopRequested)
                return;
            pLog.CloseLevel();
        }

        /// <summary>
        /// Adds one print line to the map: the name, the print's condition, the connection's
        /// condition, the path count, a type tag, the creation and modification dates, and the
        /// author. As with sets, a print of a disabled kind adds neither a line nor a log entry.
        /// </summary>
        private void AppendPrint(PodlaczenieWydruku pPodlRaportAddOnOrd, ref string pDrzewo, Log.ILog pLog, ParametryEksportuMapyWezlaWydrukow pParametryEksportuMapyWezlaWydrukow)
        {
            if (pLog.StopRequested)
                return;
            // This refreshes only the connection's own condition, order and edit value. The
            // print's fields come from LadujDaneStartowe below.
            pPodlRaportAddOnOrd.LadujDane(true);
            Wydruk aRaportAddOnOrd = pPodlRaportAddOnOrd.Wydruk;

            if (aRaportAddOnOrd.Standardowy && !pParametryEksportuMapyWezlaWydrukow.Standardowe)
                return;
            if (!aRaportAddOnOrd.Standardowy && !pParametryEksportuMapyWezlaWydrukow.Uzytkownika)
                return;

            pLog.Append(EventType.Info, "Wydruk " + aRaportAddOnOrd.Nazwa);

            // The start data is loaded before Warunek, Typ, Autor and the timestamps are read for
            // the map line.
            aRaportAddOnOrd.LadujDaneStartowe();

            // Each print starts on a new line.
            string aTabDrz = "\n                Wydruk [" + aRaportAddOnOrd.Nazwa + "]";
            if (!string.IsNullOrEmpty(aRaportAddOnOrd.Warunek))
                aTabDrz = aTabDrz + ", warunek wyruku: [" + aRaportAddOnOrd.Warunek + "]";
            if (!string.IsNullOrEmpty(pPodlRaportAddOnOrd.Warunek))
                aTabDrz = aTabDrz + ", warunek podłączenia: [" + pPodlRaportAddOnOrd.Warunek + "]";
            aTabDrz = aTabDrz + " (połączeń " + aRaportAddOnOrd.SciezkiPodlaczenWydruku.Count.ToString() + ")";

            // A type with no case here adds no tag, and the line goes straight on to the dates.
            switch (aRaportAddOnOrd.Typ)
            {
                case TypWydruku.Crystal:
                    aTabDrz += "(CRYSTAL REPORTS)";
                    break;
                case TypWydruku.GenRap:
                    aTabDrz += "(GENRAP)";
                    break;
                case TypWydruku.sPrint:
                    aTabDrz += "(SPRINT)";
                    break;
                case TypWydruku.Deklaracje:
                    aTabDrz += "(DEKLARACJE)";
                    break;
                case TypWydruku.XML:
                    aTabDrz += "(XML";
                    // XML subtypes not listed here produce a bare "(XML)".
                    switch (aRaportAddOnOrd.Podtyp)
                    {
                        case PodtypWydruku.XML_Tekstowy:
                            aTabDrz += "/TEKSTOWY";
                            break;
                        case PodtypWydruku.XML_Inny:
                            aTabDrz += "/INNY";
                            break;
                        case PodtypWydruku.XML_Kaskadowy:
                            aTabDrz += "/KASKADOWY";
                            break;
                    }
                    aTabDrz += ")";
                    break;
                case TypWydruku.FunkcjaDodatkowaXML:
                    aTabDrz += "(XML)";
                    break;
                case TypWydruku.FunkcjaDodatkowaSkrypt:
                    aTabDrz += "(SKRYPT)";
                    break;
            }

            // Example: author B gives ", utw. <date> przez [B], zmod. <date>", with both dates in
            // the current culture's short date format.
            aTabDrz = aTabDrz + ", utw. " + aRaportAddOnOrd.TS_Zal.ToShortDateString() + " przez [" + aRaportAddOnOrd.Autor + "], zmod. " + aRaportAddOnOrd.TS_Mod.ToShortDateString();

            pDrzewo = pDrzewo + aTabDrz;
        }

        #endregion
        #endregion

        #region Pomocnicze serwera wydruków

        /// <summary>
        /// Example: true gives "1" and false gives "0", the same text as the inline ternaries in
        /// the other queries.
        /// </summary>
        private String BoolToSqlFlag(bool pValue)
        {
            return (pValue == true ? 1 : 0).ToString();
        }

        /// <summary>
        /// Maps a stored number to System.Drawing.Printing.Duplex. 1, 2 and 3 equal those members'
        /// own values, so for them the result matches a direct cast, while 0 gives Default.
        /// </summary>
        private Duplex ToDuplexMode(int pValue)
        {
            // Values other than 1, 2 and 3 map to Duplex.Default.
            Duplex aDuplex = Duplex.Default;

            switch (pValue)
            {
                case 1:
                    aDuplex = Duplex.Simplex;
                    break;
                case 2:
                    aDuplex = Duplex.Vertical;
                    break;
                case 3:
                    aDuplex = Duplex.Horizontal;
                    break;
            }

            return aDuplex;
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL string literal, as in
        /// GetOperatorId. A null argument throws when Length is read.
        /// </summary>
        [Localizable(false)]
        private String EscapeQuotes(String pTekst)
        {
            String aTekst = pTekst;

            // The loop bound is re-read each pass because the string grows by one character per
            // quote.
            for (Int32 aD = 0; aD < aTekst.Length; aD++)
            {
                if (aTekst.Substring(aD, 1) == "'")
                {
                    // Inserting a second quote before position aD shifts the original quote to
                    // aD+1; the extra increment skips it so the same quote is not doubled again.
                    // Example: "O'Brien" becomes "O''Brien".
                    aTekst = aTekst.Substring(0, aD) + "'" + aTekst.Substring(aD);
                    aD++;
                }
            }

            return aTekst;
        }

        /// <summary>
        /// Example: prefix Wdr with TylkoFunkcjeDodatkowe gives "Wdr_Rodzaj = 2". Any value other
        /// than the first three also falls to the last branch.
        /// </summary>
        [Localizable(false)]
        private String SQLWhereAppWydruki(String aKolumna, RodzajeWydrukow pRodzajeWydrukow)
        {
            // The flag 1 means regular prints and 2 means add-on functions, in line with the kind
            // filter in ImportujWydruk. Wszystkie and Żadne become conditions that are always true
            // and always false.
            if (pRodzajeWydrukow == RodzajeWydrukow.Wszystkie)
                return "1=1";
            else if (pRodzajeWydrukow == RodzajeWydrukow.Zadne)
                return "0=1";
            else if (pRodzajeWydrukow == RodzajeWydrukow.TylkoRegularneWydruki)
                return aKolumna + "_Rodzaj = " + 1.ToString();
            else
                return aKolumna + "_Rodzaj = " + 2.ToString();
        }

        #endregion
        #region Pomocnicze operatora
        /// <summary>
        /// Looks up an operator's code by numeric ID in CDN.Operatorzy. GetOperatorId does the
        /// reverse lookup, by code.
        /// </summary>
        private string PobierzKodOperatora(int pOperator)
        {
            string aResult = String.Empty;
            using (IDbConnection aCon = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand aICmd = aCon.CreateCommand();
                aICmd.CommandText = OptimaContext.Instance.Data.Query.Select("Ope_Kod").From("CDN.Operatorzy").
                    Where(String.Format("Ope_OpeID = {0}", pOperator)).ToString();
                IDataReader aIDR = aICmd.ExecuteReader();
                // Only the first row is read. When no operator matches, the result is an empty
                // string, or 0 in GetOperatorId.
                while (aIDR.Read())
                {
                    // A null code in the database becomes an empty string through
                    // Convert.ToString.
                    aResult = Convert.ToString(aIDR["Ope_Kod"]);
                    break;
                }
            }
            return aResult;
        }

        /// <summary>
        /// The code is escaped before it is quoted, so a code such as A'B is sent as 'A''B' and
        /// still matches. A null code throws inside EscapeQuotes.
        /// </summary>
        private int GetOperatorId(string pOperatorKod)
        {
            int aResult = 0;
            using (IDbConnection aCon = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand aICmd = aCon.CreateCommand();
                aICmd.CommandText = OptimaContext.Instance.Data.Query.Select("Ope_OpeID").From("CDN.Operatorzy").
                    Where("Ope_Kod = '" + EscapeQuotes(pOperatorKod) + "'").ToString();
                IDataReader aIDR = aICmd.ExecuteReader();
                while (aIDR.Read())
                {
                    aResult = Convert.ToInt32(aIDR["Ope_OpeID"]);
                    break;
                }
            }
            return aResult;
        }
        #endregion

        private sealed partial class ConfigHolder
        {
            /// <summary>
            /// Must be assigned before RestoreStdPrintoutsWithProgress is called, because that
            /// method calls it directly.
            /// </summary>
            public CDNBase.IConfiguration Configuration;

            /// <summary>
            /// Odtwarza wydruki standardowe w bazie konfiguracyjnej, przekazując postęp do okna postępu.
            /// </summary>
            public void RestoreStdPrintoutsWithProgress(Optima.Common.Logic.Log.IProgressEvents progress)
            {
                // The progress sink is attached before the restore and detached in finally, so it
                // is released even when RestoreStdPrintouts throws.
                Configuration.AdviseProgress(progress);
                try
                {
                    Configuration.RestoreStdPrintouts();
                }
                finally
                {
                    Configuration.UnAdviseProgress();
                }
            }
        }
    }

}
