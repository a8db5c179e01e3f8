/*
 * Moves print definitions between the configuration database and files, and updates the
 * electronic-copy and PDF-signature flags of prints and sets in place. EksportujWezelXML turns the
 * selected tree node (print, set, context, procedure or root) into one XmlDocument through the
 * partial class's export helpers. ImportujWezelXML reads such a document back, picking or creating
 * the target set from the node and the root element's name. The map pair writes selected print
 * definitions each to its own file plus a code-page-1250 list of those names, then reads that list
 * back to load definitions by key, while EksportujMapeWezla writes a text map of a subtree.
 * Progress and errors go to the shared ILog, whose StopRequested flag is checked between items so
 * that loops end early.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Text;

using Optima.Common.Logic.Log;
using Optima.Common;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Repozytorium wydruków
    /// </summary>
    public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
    {
        /// <summary>
        /// Metoda eksportująca drzewo do XML (Zestaw, Wydruk, Konteksty itd.)
        /// </summary>
        /// <param name="parExp"></param>
        /// <param name="log"></param>
        public void EksportujWezelXML(ParametryEksportuImportuWydrukow parExp, ILog log)
        {
            // Every branch below appends to this single document, which is saved at the end only
            // if some branch produced a document element.
            var _xmldoc = CreateXmlDocument();

            // The type tests are separate ifs, not else-ifs, and each also checks StopRequested,
            // so a stop requested beforehand skips the export and ends in the empty-file case
            // below.
            if (parExp.Wezel is Wydruk && !log.StopRequested)
            {
                log.Append(EventType.Info, String.Format(Optima.Common.Logic.Properties.Resources.Wydruk_0, ((Wydruk)parExp.Wezel).Nazwa));
                // The document, a null parent, the print and the export parameters all go to
                // ImportujWydruk.
                ImportujWydruk(_xmldoc, null, ((Wydruk)parExp.Wezel), parExp);
            }

            if (parExp.Wezel is ZestawWydrukow && !log.StopRequested)
            {
                // With TylkoPodwezly only what hangs under the set is exported: parExp.Wezel is
                // replaced, visibly to the caller, by a fresh ZestawWydrukow with the same
                // Standardowy flag and ID and a new repository, and ExportSetPrints is used.
                if (parExp.TylkoPodwezly)
                {
                    //parametry eksportu - przekazujemy 0, 0 - eksport dalej w następujący sposób:
                    //jeśli przekazujemy zestaw standardowy - eksportujemy tylko wydruki (zestaw należy do agregatu)
                    //jeśli przekazujemy zestaw użytkownika - eksportujemy zestawy i podłączone do nich wydruki (zestaw należy do agregatu)
                    parExp.Wezel = new ZestawWydrukow(((ZestawWydrukow)parExp.Wezel).Standardowy, ((ZestawWydrukow)parExp.Wezel).ID, new RepozytoriumWydrukow());
                    ExportSetPrints(_xmldoc, null, (ZestawWydrukow)parExp.Wezel, parExp, log);
                }
                else //standard
                {
                    // Without TylkoPodwezly the set itself goes through ExportPrintSet, with
                    // procedure and context IDs 0, 0.
                    ExportPrintSet(_xmldoc, null, (ZestawWydrukow)parExp.Wezel, parExp, 0, 0, log);
                }
            }

            if (parExp.Wezel is DrzewoWydrukowKontekst && !log.StopRequested)
            {
                // The context node supplies both IDs that scope ExportContextTree; the procedure
                // branch below needs only ProcID for ExportPrintTree.
                var procID = ((DrzewoWydrukowKontekst)parExp.Wezel).ProcID;
                var kontID = ((DrzewoWydrukowKontekst)parExp.Wezel).KontID;
                ExportContextTree(parExp, _xmldoc, null, procID, kontID, log);
            }

            if (parExp.Wezel is DrzewoWydrukowProcedura && !log.StopRequested)
            {
                var procID = ((DrzewoWydrukowProcedura)parExp.Wezel).ProcID;
                ExportPrintTree(parExp, _xmldoc, null, procID, log);
            }

            if (parExp.Wezel is DrzewoWydrukowRoot && !log.StopRequested)
            {
                // A new root node is built for the selected print kinds instead of using the
                // passed one; its set connections are filled from the query below and its
                // Procedury are iterated further down.
                var wezel = new DrzewoWydrukowRoot(parExp.RodzajeWydrukow);

                //ładowanie podłączeń zestawów wydruków
                using (var cn = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    var cm = cn.CreateCommand();

                    // Reads set connections at procedure 0 and context 0, i.e. sets hung directly
                    // on the root, joined to CDN.WdrZestawy so that the print-kind clause can
                    // filter on the WdZ columns.
                    cm.CommandText =
                        OptimaContext.Instance.Data.Query
                            .Select("WdPZ_ProcID, WdPZ_KontID, WdPZ_Standardowy, WdPZ_WdZID ")
                            .From("CDN.WdrPodlaczeniaZestawow LEFT OUTER JOIN CDN.WdrZestawy ON WdZ_Standardowy = WdPZ_Standardowy AND WdZ_ID = WdPZ_WdZID")
                            .Where("WdPZ_ProcID = 0 AND WdPZ_KontID = 0 AND " + GetSQlKlauzulaWhereRodzajeWydrukow("WdZ", parExp.RodzajeWydrukow))
                            .ToString();

                    var reader = cm.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each row becomes a set connection at 0, 0 keyed by the set's Standardowy
                        // flag and ID.
                        bool standardowy = Convert.ToBoolean(reader["WdPZ_Standardowy"]);
                        int wdZId = Convert.ToInt32(reader["WdPZ_WdZID"]);
                        ZestawWydrukow zestaw = new ZestawWydrukow(standardowy, wdZId, this);
                        var pwd = new PodlaczenieZestawuWydrukow(0, 0, zestaw, this, true);

                        // Sets the current operator cannot access are left out of the export.
                        if (pwd.ZestawWydrukow.DostepnyDlaOperatora)
                        {
                            wezel.PodlaczeniaZestawowWydrukow.Add(pwd);
                        }
                    }
                    cn.Close();

                    //parametry eksportu - przekazujemy 0, 0 - eksport dalej w następujący sposób:
                    //jeśli przekazujemy zestaw standardowy - eksportujemy tylko wydruki (zestaw należy do agregatu)
                    //jeśli przekazujemy zestaw użytkownika - eksportujemy zestawy i podłączone do nich wydruki (zestaw należy do agregatu)

                    var zestawy = _xmldoc.CreateElement("Zestawy");
                    // Everything exported from the root, sets and procedure trees alike, goes
                    // under one Zestawy element, which becomes the document element and the parent
                    // passed to both helpers.
                    _xmldoc.AppendChild(zestawy);
                    foreach (var item in wezel.PodlaczeniaZestawowWydrukow)
                    {
                        // Both loops break on StopRequested; the parts already exported stay in
                        // the document and are still saved.
                        if (log.StopRequested)
                            break;
                        // Root-level sets are exported with procedure and context IDs 0, 0, as the
                        // comment above describes.
                        ExportPrintSet(_xmldoc, zestawy, item.ZestawWydrukow, parExp, 0, 0, log);
                    }

                    for (var i = 0; i < wezel.Procedury.Count; i++)
                    {
                        if (log.StopRequested)
                            break;
                        // Each procedure of the freshly built root is exported as its own tree
                        // under the same Zestawy element.
                        ExportPrintTree(parExp, _xmldoc, zestawy, wezel.Procedury[i].ProcID, log);
                    }
                }
            }

            // No document element means nothing was appended: a non-matching node type, a stop
            // before any export, or a root with nothing to export.
            if (_xmldoc.DocumentElement != null)
                _xmldoc.Save(parExp.Plik);
            else
            {
                //tworzymy pusty plik binarny w razie braku eksportowanych definicji
                var emptyFile = new FileStream(parExp.Plik, FileMode.OpenOrCreate);
                // new byte[1] holds one zero byte, so the file written here is exactly that single
                // byte rather than XML.
                emptyFile.Write(new byte[1], 0, 1);
                emptyFile.Flush();
                emptyFile.Close();
            }
        }

        /// <summary>
        /// Metoda importująca drzewo z XML'a (Zestaw, Wydruk, Konteksty itd.)
        /// </summary>
        /// <param name="parImp"></param>
        /// <param name="log"></param>
        public void ImportujWezelXML(ParametryEksportuImportuWydrukow parImp, ILog log)
        {
            // ProcID and KontID say where a newly created set gets attached by ZapiszIPodlacz: 0,
            // 0 for the root or a set node, the procedure with context 0 for a procedure node, and
            // both IDs for a context node; for a context node with ProcID 5 and KontID 2 a new set
            // is saved and attached at (5, 2).
            int ProcID = 0;
            int KontID = 0;
            if (parImp.Wezel is DrzewoWydrukowRoot)
            {
                ProcID = 0;
                KontID = 0;
            }
            if (parImp.Wezel is DrzewoWydrukowKontekst)
            {
                ProcID = (int)((DrzewoWydrukowKontekst)parImp.Wezel).ProcID;
                KontID = ((DrzewoWydrukowKontekst)parImp.Wezel).KontID;
            }
            if (parImp.Wezel is DrzewoWydrukowProcedura)
            {
                ProcID = (int)((DrzewoWydrukowProcedura)parImp.Wezel).ProcID;
                KontID = 0;
            }
            ZestawWydrukow zestaw = null;
            // Only a set node makes the import go into an existing set; for every other node type
            // zestaw stays null and new sets are created below.
            if (parImp.Wezel is ZestawWydrukow)
            {
                zestaw = (ZestawWydrukow)parImp.Wezel;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(parImp.Plik);

            // The root element is taken as the document's second child, so the file must have
            // exactly one node, such as the XML declaration, before it.
            XmlNode rootNode = doc.FirstChild.NextSibling;

            // Root names are compared case-insensitively through ToUpper; FORMATY or FORMAT roots
            // get only this warning, since none of the branches below matches them.
            if
            (
                (rootNode.Name.ToUpper() == "FORMATY") ||
                (rootNode.Name.ToUpper() == "FORMAT")
            )
            {
                log.Append(EventType.Warning, Optima.Common.Logic.Properties.Wydruki_Resources.Nie_dodano_wydruku_plik_xml_wygenerowany_starą_wersją_Dalnerix_ERP_Optima);
            }
            // A WYDRUKI root holds print definitions directly, without set data.
            if (rootNode.Name.ToUpper() == "WYDRUKI")
            {
                XmlNodeList nodes = rootNode.ChildNodes;
                if (nodes.Count > 0)
                {
                    // Only the first child is checked: if it has no WDR_DEFINICJA element, the
                    // warning is logged and the method returns before any set is created or any
                    // print imported.
                    XmlNode node = nodes[0];

                    bool xmlWygenerowanyStaraWersja = true;
                    foreach (XmlNode item in node.ChildNodes)
                    {
                        if (item.Name.ToUpper() == "WDR_DEFINICJA")
                        {
                            xmlWygenerowanyStaraWersja = false;
                            break;
                        }
                    }

                    if (xmlWygenerowanyStaraWersja)
                    {
                        log.Append(EventType.Warning, Optima.Common.Logic.Properties.Wydruki_Resources.Nie_dodano_wydruku_plik_xml_wygenerowany_starą_wersją_Dalnerix_ERP_Optima);
                        return;
                    }
                }

                ZestawWydrukow z = zestaw;
                // An existing set node is used when it is a user set or supervisor mode is on;
                // otherwise, outside settings-only mode, a new user set is created, and in
                // settings-only mode z stays as passed, which may be null.
                if ((z != null) && (!z.Standardowy || supervisorMode))
                {
                    z = (ZestawWydrukow)parImp.Wezel;
                }
                else
                {
                    if (!parImp.TylkoUstUzyWydrStd)
                    {
                        // The new set is saved and attached at the procedure and context worked
                        // out above before any print is imported, so the prints land in a stored
                        // set.
                        z = new ZestawWydrukow(false, 0, this);
                        z.Nazwa = "Nowy zestaw";
                        z.ZapiszIPodlacz(ProcID, KontID);
                    }
                }

                // TylkoUstUzyWydrStd switches from importing whole definitions to importing only
                // user settings of standard prints; either way all children of the root are
                // passed, not only the first one checked above.
                if (parImp.TylkoUstUzyWydrStd)
                    ImportPrintsWithSettings(z, rootNode.ChildNodes, log);
                else
                    ImportPrintDefinitions(z, rootNode.ChildNodes, log);
            }
            // A ZESTAWY root holds ZESTAW elements, each carrying WdZ_* set fields and a nested
            // WYDRUKI list; children with other names are ignored.
            if (rootNode.Name.ToUpper() == "ZESTAWY")
            {
                foreach (XmlNode node in rootNode.ChildNodes)
                {
                    if (node.Name.ToUpper() == "ZESTAW")
                    {
                        ZestawWydrukow z = null;

                        // When the node was not a set, every ZESTAW element gets its own new set;
                        // when it was, all ZESTAW elements in the file are imported into that same
                        // set.
                        bool nowyZestaw = false;
                        if (zestaw == null)
                        {
                            nowyZestaw = true;
                        }
                        else
                        {
                            nowyZestaw = false;
                        }

                        if (nowyZestaw)
                        {
                            if (!parImp.TylkoUstUzyWydrStd)
                            {
                                z = new ZestawWydrukow(false, 0, this);
                                // LadowanieDanych stays on while fields are copied from the file
                                // and is switched off right before ZapiszIPodlacz.
                                z.LadowanieDanych = true;
                                z.Nazwa = "Nowy zestaw";
                            }
                        }
                        else
                        {
                            z = zestaw;
                        }

                        XmlNode wydrukiNode = null;
                        // Set fields are copied only in full-definition mode; an existing target
                        // set gets the new values assigned but is not saved here, and in
                        // settings-only mode the set is left untouched and only its WYDRUKI child
                        // is looked for.
                        if (!parImp.TylkoUstUzyWydrStd)
                        {
                            foreach (XmlNode node1 in node.ChildNodes)
                            {
                                // stdstamp serves only as the receiver of the FromCanonicalString
                                // extension that turns the WDZ_TS_ZAL and WDZ_TS_MOD text into
                                // timestamps.
                                var stdstamp = DateTime.Today;

                                switch (node1.Name.ToUpper())
                                {
                                    case "WDZ_STANDARDOWY":
                                        // The standard flag is taken from the file only in
                                        // supervisor mode; otherwise the set keeps its current
                                        // flag, which is false for a newly created set.
                                        if (!OptimaContext.Instance.SupervisorMode)
                                            break;
                                        // Flags are true only for the exact text "1"; any other
                                        // text, including "true", gives false.
                                        z.Standardowy = node1.InnerText == "1";
                                        break;
                                    case "WDZ_NAZWA":
                                        z.Nazwa = node1.InnerText;
                                        break;
                                    case "WDZ_RODZAJ":
                                        // Numeric fields go through Convert.ToInt32, so
                                        // non-numeric text throws, and with no catch in this
                                        // method the import ends with the sets saved so far kept.
                                        z.Rodzaj = (RodzajWydruku)Convert.ToInt32(node1.InnerText);
                                        break;
                                    case "WDZ_WARUNEK":
                                        z.WarunekPodstawowy = node1.InnerText;
                                        break;
                                    case "WDZ_WARUNEKAUTO":
                                        z.WarunekAuto = node1.InnerText;
                                        break;
                                    case "WDZ_KOPIAEL":
                                        z.KopiaEl = node1.InnerText == "1";
                                        break;
                                    case "WDZ_KOPIAELGDZIE":
                                        z.KopiaElGdzie = (ArchiwumPlikuWynikowegoWydruku)Convert.ToInt32(node1.InnerText);
                                        break;
                                    case "WDZ_PODPISCYFROWY":
                                        z.PodpisCyfrowy = node1.InnerText == "1";
                                        break;
                                    case "WDZ_OPIS":
                                        z.Opis = node1.InnerText;
                                        break;
                                    case "WDZ_WERSJA":
                                        z.Wersja = node1.InnerText;
                                        break;
                                    case "WDZ_AUTOR":
                                        z.Autor = node1.InnerText;
                                        break;
                                    case "WDZ_HASLO":
                                        z.Haslo = node1.InnerText;
                                        break;
                                    case "WDZ_HASLO_CHK":
                                        z.Haslo_Chk = node1.InnerText;
                                        break;
                                    case "WDZ_OPEZALID":
                                        z.OpeZalID = Convert.ToInt32(node1.InnerText);
                                        break;
                                    case "WDZ_OPEZALKOD":
                                        z.OpeZalKod = node1.InnerText;
                                        break;
                                    case "WDZ_OPEZALNAZWISKO":
                                        z.OpeZalNazwisko = node1.InnerText;
                                        break;
                                    case "WDZ_TS_ZAL":
                                        z.TS_Zal = stdstamp.FromCanonicalString(node1.InnerText);
                                        break;
                                    case "WDZ_OPEMODID":
                                        z.OpeModID = Convert.ToInt32(node1.InnerText);
                                        break;
                                    case "WDZ_OPEMODKOD":
                                        z.OpeModKod = node1.InnerText;
                                        break;
                                    case "WDZ_OPEMODNAZWISKO":
                                        z.OpeModNazwisko = node1.InnerText;
                                        break;
                                    case "WDZ_TS_MOD":
                                        z.TS_Mod = stdstamp.FromCanonicalString(node1.InnerText);
                                        break;
                                    case "WYDRUKI":
                                        // The print list is only kept aside and imported after the
                                        // whole set has been read and, if new, saved, so the
                                        // prints go into a stored set whatever order the elements
                                        // come in.
                                        wydrukiNode = node1;
                                        break;
                                    case "PROCID":
                                        Convert.ToInt32(node1.InnerText);
                                        break;
                                    case "KONID":
                                        Convert.ToInt32(node1.InnerText);
                                        break;
                                }
                            }

                            if (nowyZestaw)
                            {
                                z.LadowanieDanych = false;
                                // Only new sets are saved and attached here, at the procedure and
                                // context derived from the node.
                                z.ZapiszIPodlacz(ProcID, KontID);
                            }
                        }
                        else
                        {
                            //szukam wezła "Wydruki"
                            foreach (XmlNode node1 in node.ChildNodes)
                            {
                                // If several WYDRUKI children exist, the last one is used.
                                if (node1.Name.ToUpper() == "WYDRUKI")
                                {
                                    wydrukiNode = node1;
                                }
                            }
                        }

                        //wydruki w zestawie
                        if (wydrukiNode != null)
                        {
                            // A ZESTAW without WYDRUKI imports no prints; the mode again chooses
                            // between full definitions and user settings only.
                            if (parImp.TylkoUstUzyWydrStd)
                                ImportPrintsWithSettings(z, wydrukiNode.ChildNodes, log);
                            else
                                ImportPrintDefinitions(z, wydrukiNode.ChildNodes, log);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Eksport definicji wydruków wg mapy
        /// </summary>
        /// <param name="parExp"></param>
        /// <param name="log"></param>
        public void EksportujDefinicjeWgMapy(ParametryEksportuImportuDefinicjiWydrukowWgMapy parExp,
                                             ILog log)
        {
            // The outer try turns a failure of the connection, query or map write into one error
            // entry, while the per-row try lets a failing print be logged and skipped as the rest
            // still export.
            try
            {
                string mapaedw = string.Empty;
                using (var cn = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    //wyodrębnienie wydruków
                    var where = "1=1";

                    // The filter starts from 1=1 so each excluded category can be appended as
                    // another AND; for example Standardowe false and WydrukiCrystal false give 1=1
                    // AND Wdr_Standardowy <> 1 AND Wdr_Typ <> 1.
                    if (!parExp.Standardowe)
                        where += " AND Wdr_Standardowy <> 1";
                    if (!parExp.Uzytkownika)
                        where += " AND Wdr_Standardowy <> 0";

                    if (!parExp.Uzytkownika)
                        where += " AND Wdr_Standardowy <> 0";

                    if (!parExp.WydrukiCrystal)
                        where += " AND Wdr_Typ <> 1";
                    if (!parExp.WydrukiGenRap)
                        where += " AND Wdr_Typ <> 3";
                    if (!parExp.WydrukisPrint)
                        where += " AND Wdr_Typ <> 4";
                    if (!parExp.WydrukiDeklaracje)
                        where += " AND Wdr_Typ <> 6";
                    if(!parExp.WydrukiXML)
                        where += " AND Wdr_Typ <> 2";

                    var cm = cn.CreateCommand();

                    // User prints (Standardowy 0) come before standard ones, each in ascending ID
                    // order, and the map lists them in that order.
                    cm.CommandText =
                        OptimaContext.Instance.Data.Query
                            .Select("Wdr_Standardowy, Wdr_ID")
                            .From("CDN.Wydruki")
                            .Where(where)
                            .OrderBy("Wdr_Standardowy, Wdr_ID")
                            .ToString();

                    var reader = cm.ExecuteReader();
                    while (reader.Read())
                    {
                        try
                        {
                            if (log.StopRequested)
                                break;

                            bool standardowy = Convert.ToBoolean(reader["Wdr_Standardowy"]);
                            int wdrId = Convert.ToInt32(reader["Wdr_ID"]);

                            var wydruk = new Wydruk(standardowy, wdrId);
                            // Loads the print's full data; its Nazwa and
                            // RozszerzeniePlikuDefinicji are then read for the file name.
                            wydruk.LadujDaneKompletne(false);

                            // The name encodes the key that ImportujDefinicjeWgMapy reads back:
                            // STD or UZY, the ID, then the print name and extension; a user print
                            // 17 named Faktura with extension xml gives UZY_17_Faktura.xml.
                            var nazwaPliku = (standardowy ? "STD" : "UZY") + "_" + wdrId + "_" + wydruk.Nazwa + "." + wydruk.RozszerzeniePlikuDefinicji;
                            nazwaPliku = FileHelper.MakeValidPath(nazwaPliku, '_');
                            var kompletnaSciezkaPliku = Path.Combine(parExp.KatalogEksportu, nazwaPliku);

                            // The definition goes to the export folder under the composed name,
                            // replacing any file of that name the export routine overwrites.
                            wydruk.EksportujDefinicjeDoPliku(kompletnaSciezkaPliku);

                            // Only names whose export got this far enter the map, joined by '\n'
                            // and relative to the export folder rather than full paths.
                            if (string.IsNullOrEmpty(mapaedw))
                                mapaedw = nazwaPliku;
                            else
                                mapaedw += "\n"+nazwaPliku;

                            log.Append(EventType.Info, String.Format(Optima.Common.Logic.Properties.Resources.Wydruk_0, wydruk.Nazwa));
                        }
                        catch (Exception ex)
                        {
                            // Logging the message and going on keeps one bad print from stopping
                            // the whole export.
                            log.Append(EventType.Error, ex.Message);
                        }
                    }
                    cn.Close();
                    // The map is written once after the loop in code page 1250, the encoding the
                    // import reads it with; after a stop it lists the files written so far.
                    File.WriteAllText(parExp.PlikMapy, mapaedw, Encoding.GetEncoding(1250));
                }
            }
            catch (Exception ex)
            {
                log.Append(EventType.Error, ex.Message);
            }
        }


        /// <summary>
        /// Import definicji wydruków wg mapy
        /// </summary>
        /// <param name="parImp"></param>
        /// <param name="log"></param>
        public void ImportujDefinicjeWgMapy(ParametryEksportuImportuDefinicjiWydrukowWgMapy parImp, ILog log)
        {
            try
            {
                // Every map line is taken as one definition file name inside KatalogImportu.
                var mapaEdw = File.ReadAllLines(parImp.PlikMapy, Encoding.GetEncoding(1250));

                foreach (var filepath in mapaEdw)
                {
                    try
                    {
                        if (log.StopRequested)
                            break;

                        // The line is joined to the import folder with a backslash.
                        var plikCalascie = parImp.KatalogImportu + "\\" + filepath;
                        bool standardowy = false;

                        // Lines not starting with STD count as user prints; a line shorter than
                        // three characters makes Substring throw, which the per-line catch logs as
                        // an error.
                        if (filepath.Substring(0, 3) == "STD")
                            standardowy = true;

                        // Lines of a category the caller did not select are skipped without a log
                        // entry.
                        if ((standardowy && !parImp.Standardowe) || (!standardowy && !parImp.Uzytkownika))
                            continue;

                        // The ID lies between the four-character prefix and the next underscore:
                        // in UZY_17_Faktura.xml the next '_' is at index 6, so Substring(4, 2)
                        // gives 17; a line with no further '_' is skipped, and a non-numeric ID
                        // throws into the per-line catch.
                        int prefiksLen = 4; //length of "STD_" and "UZY_" prefix 
                        var indexPodkreslenia = filepath.IndexOf("_", prefiksLen);
                        if (indexPodkreslenia < 0)
                            continue;
                        int wdrId = Convert.ToInt32(filepath.Substring(prefiksLen, indexPodkreslenia - prefiksLen));

                        // Only the prefix and ID in the file name choose which print receives the
                        // definition; the name part after the ID is ignored.
                        var wydruk = new Wydruk(standardowy, wdrId);

                        wydruk.LadujDaneKompletne(false);
                        wydruk.ImportujDefinicjeZPliku(plikCalascie);
                        // Each print is saved on its own, so a later failing line leaves the
                        // earlier imports in place.
                        wydruk.Zapisz();

                        log.Append(EventType.Info,
                                   String.Format(Optima.Common.Logic.Properties.Resources.RepozytoriumWydrukow_Zapisano_wydruk_0, wydruk.Nazwa));
                    }
                    catch (Exception ex)
                    {
                        log.Append(EventType.Error, ex.Message);
                    }
                }
            }
            catch(Exception ex)
            {
                // Failure to read the map itself, for example a missing file, ends up here as a
                // single error entry.
                log.Append(EventType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Metoda eksportująca mape wydruków w plikach tekstowych
        /// </summary>
        /// <param name="parExp">parametry eksportu</param>
        /// <param name="log">log</param>
        public void EksportujMapeWezla(ParametryEksportuMapyWezlaWydrukow parExp, ILog log)
        {
            // The whole map is built in memory as one string, with headers and the Append* helpers
            // adding to mapaedw through ref, and written out at the end.
            string mapaedw = string.Empty;
            //nagłówek
            string cos = "Eksport mapy";

            var wezel = parExp.Wezel;
            var cosdo = string.Empty;
            // cosdo words the header: singular for a single print node, plural for all others,
            // chosen by RodzajWydruku and left empty for any other kind.
            if (wezel is PodlaczenieWydruku)
            {
                if (parExp.RodzajWydruku == RodzajWydruku.RegularnyWydruk)
                    cosdo = "wydruku";
                if (parExp.RodzajWydruku == RodzajWydruku.FunkcjaDodatkowa)
                    cosdo = "funkcji dodatkowej";
            }
            else
            {
                if (parExp.RodzajWydruku == RodzajWydruku.RegularnyWydruk)
                    cosdo = "wydruków";
                if (parExp.RodzajWydruku == RodzajWydruku.FunkcjaDodatkowa)
                    cosdo = "funkcji dodatkowych";
            }

            var rodzajeWydrukow = RodzajeWydrukow.TylkoRegularneWydruki; //jeśli rodzaj wydruku regularny to jego funkcje dodatkowe nie są eksportowane
            if (parExp.RodzajWydruku == RodzajWydruku.FunkcjaDodatkowa)
                rodzajeWydrukow = RodzajeWydrukow.TylkoFunkcjeDodatkowe;

            // Each branch reloads or loads its node, opens a log level titled with the header,
            // walks the children through the Append* helpers and closes the level only if no stop
            // was requested.
            if (wezel is DrzewoWydrukowRoot)
            {
                cos = cos + " " + cosdo;
                log.OpenLevel(cos);
                // Only the root and single-print branches put the header text itself into the map.
                mapaedw += cos;
                var wezelroot = (DrzewoWydrukowRoot)wezel;
                // The cast root is immediately replaced by a freshly loaded root for the chosen
                // kinds, so the passed node's contents are not used.
                wezelroot = LadujWezelRoota(true, rodzajeWydrukow, false);
                // exphis is shared by reference across the Append calls of one export and starts
                // true only for the root.
                bool exphis = true;
                foreach (var item in wezelroot.PodlaczeniaZestawowWydrukow)
                {
                    AppendSetConnection(item, ref mapaedw, cos, ref exphis, log, parExp);
                }
                foreach (var item in wezelroot.Procedury)
                {
                    // After all root-level sets, each procedure of the root is appended in turn.
                    AppendProcedure(item, ref mapaedw, log, parExp);
                }
                if (!log.StopRequested)
                    log.CloseLevel();
            }
            else if (wezel is DrzewoWydrukowProcedura)
            {
                var wezelproc = (DrzewoWydrukowProcedura)wezel;
                // The procedure is reloaded by its ID; its set connections are appended first,
                // then its contexts.
                wezelproc = LadujWezelProcedury(wezelproc.ProcID, true, rodzajeWydrukow, false);
                cos = cos + " " + cosdo + " procedury [" + wezelproc.Nazwa + "]";
                log.OpenLevel(cos);
                bool exphis = false;
                foreach (var item in wezelproc.PodlaczeniaZestawowWydrukow)
                {
                    AppendSetConnection(item, ref mapaedw, cos, ref exphis, log, parExp);
                }
                foreach (var item in wezelproc.Konteksty)
                {
                    AppendContext(item, ref mapaedw, cos, ref exphis, log, parExp);
                }
                if (!log.StopRequested)
                    log.CloseLevel();
            }
            else if (wezel is DrzewoWydrukowKontekst)
            {
                var wezelkont = (DrzewoWydrukowKontekst)wezel;
                // The context is reloaded by procedure and context ID; only its set connections
                // are appended.
                wezelkont = LadujWezelKontekstu(wezelkont.ProcID, wezelkont.KontID, rodzajeWydrukow, false);
                cos = cos + " " + cosdo + " kontekstu [" + wezelkont.Nazwa + "] procedury [" + wezelkont.NazwaProcedury + "]";
                log.OpenLevel(cos);
                bool exphis = false;
                foreach (var item in wezelkont.PodlaczeniaZestawowWydrukow)
                {
                    AppendSetConnection(item, ref mapaedw, cos, ref exphis, log, parExp);
                }
                if (!log.StopRequested)
                    log.CloseLevel();
            }
            else if (wezel is PodlaczenieZestawuWydrukow)
            {
                var poddrzewozest = (PodlaczenieZestawuWydrukow)wezel;
                // Set and print nodes are not reloaded; only their starting data is loaded so the
                // name is there for the header.
                poddrzewozest.ZestawWydrukow.LadujDaneStartowe();
                cos = cos + " zestawu " + cosdo + " [" + poddrzewozest.ZestawWydrukow.Nazwa + "]";
                log.OpenLevel(cos);
                bool exphis = false;
                AppendSetConnection(poddrzewozest, ref mapaedw, cos, ref exphis, log, parExp);
                if (!log.StopRequested)
                    log.CloseLevel();
            }
            else if (wezel is PodlaczenieWydruku)
            {
                var poddrzewowydr = (PodlaczenieWydruku)wezel;
                poddrzewowydr.Wydruk.LadujDaneStartowe();
                cos = cos + " " + cosdo + " [" + poddrzewowydr.Wydruk.Nazwa + "]";
                log.OpenLevel(cos);
                mapaedw += cos;
                AppendPrint(poddrzewowydr, ref mapaedw, log, parExp);
                if (!log.StopRequested)
                    log.CloseLevel();
            }
            // The file is written even after a stop, holding whatever was gathered; log.Stop is
            // called only after that.
            File.WriteAllText(parExp.Plik, mapaedw, Encoding.GetEncoding(1250));
            if (log.StopRequested)
                log.Stop();
        }

        /// <summary>
        /// Metoda aktualizująca parametry kopii elektronicznej
        /// </summary>
        /// <param name="wezel"></param>
        /// <param name="kopiaEl"></param>
        /// <param name="kopiaElGdzie"></param>
        /// <param name="zestawy"></param>
        [System.ComponentModel.Localizable(false)]
        public void UstawFlageKopiiEl(object wezel, bool kopiaEl, ArchiwumPlikuWynikowegoWydruku kopiaElGdzie, bool zestawy)
        {
            // The SET fragments are built once for every node type: KopiaEl is always written, the
            // location only when the copy is on and the location is not Brak, so kopiaEl true with
            // location k gives "Wdr_KopiaEl = 1, Wdr_KopiaElGdzie = k", while kopiaEl false leaves
            // the stored location as it was.
            var kopiaElInt = kopiaEl ? 1 : 0;
            var kopiaElGdzieInt = (int)kopiaElGdzie;

            string wdr = "Wdr_KopiaEl = " + kopiaElInt;
            if (kopiaEl && kopiaElGdzie != ArchiwumPlikuWynikowegoWydruku.Brak)
                wdr += ", Wdr_KopiaElGdzie = " + kopiaElGdzieInt;

            string wdz = "WdZ_KopiaEl = " + kopiaElInt;
            if (kopiaEl && kopiaElGdzie != ArchiwumPlikuWynikowegoWydruku.Brak)
                wdz += ", WdZ_KopiaElGdzie = " + kopiaElGdzieInt;

            //wezel - wydruk
            if (wezel is PodlaczenieWydruku)
            {
                // A print connection updates exactly one print row, keyed by the connection's
                // Standardowy flag and the print's ID; a node of none of the handled types changes
                // nothing.
                using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    var cm = cn.CreateCommand();

                    string hlp = "update cdn.Wydruki set " + wdr +
                                 " where cdn.Wydruki.Wdr_Standardowy = " + (((PodlaczenieWydruku)wezel).Standardowy ? 1 : 0).ToString() +
                                 " and cdn.Wydruki.Wdr_ID = " + ((PodlaczenieWydruku)wezel).Wydruk.ID.ToString();

                    cm.CommandText = hlp;

                    cm.ExecuteNonQuery();
                    cn.Close();
                }
            }
            //wezel - zestaw
            if (wezel is PodlaczenieZestawuWydrukow)
            {
                using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    var cm = cn.CreateCommand();

                    // For a set, every print linked to it through WdrPodlaczeniaWydrukow is
                    // updated.
                    string hlp = "update cdn.Wydruki set " + wdr +
                                 " from cdn.WdrPodlaczeniaWydrukow pw " +
                                 " join cdn.Wydruki w on w.Wdr_Standardowy = pw.WdPW_Standardowy and w.Wdr_ID = pw.WdPW_WdrID " +
                                 " where pw.WdPW_Standardowy = " + (((PodlaczenieZestawuWydrukow)wezel).ZestawWydrukow.Standardowy ? 1 : 0).ToString() +
                                 " and pw.WdPW_WdZID = " + ((PodlaczenieZestawuWydrukow)wezel).ZestawWydrukow.ID.ToString();

                    // With zestawy true a second statement in the same command also updates the
                    // set row itself.
                    if (zestawy)
                        hlp += "; update cdn.WdrZestawy set " + wdz +
                               " where WdZ_Standardowy = " + (((PodlaczenieZestawuWydrukow)wezel).ZestawWydrukow.Standardowy ? 1 : 0).ToString() +
                               " and WdZ_ID = " + ((PodlaczenieZestawuWydrukow)wezel).ZestawWydrukow.ID.ToString();

                    cm.CommandText = hlp;
                    cm.ExecuteNonQuery();
                    cn.Close();
                }
            }
            //wezel - kontekst, procedura
            else if (wezel is DrzewoWydrukowKontekst || wezel is DrzewoWydrukowProcedura)
            {
                using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    string where = string.Empty;
                    // For a context or procedure the update runs from the set connections there
                    // through those sets' print connections to the prints, so every print of every
                    // set attached there changes.
                    if (wezel is DrzewoWydrukowKontekst)
                        where = " where pz.WdPZ_ProcID = " + ((int)(wezel as DrzewoWydrukowKontekst).ProcID).ToString() +
                                "and pz.WdPZ_KontID = " + (wezel as DrzewoWydrukowKontekst).KontID.ToString();
                    else
                        where = " where pz.WdPZ_ProcID = " + ((int)(wezel as DrzewoWydrukowProcedura).ProcID).ToString();

                    var cm = cn.CreateCommand();

                    string hlp = "update cdn.Wydruki set " + wdr +
                                 " from cdn.WdrPodlaczeniaZestawow pz " +
                                 " join cdn.WdrPodlaczeniaWydrukow pw on pw.WdPW_Standardowy = pz.WdPZ_Standardowy and pw.WdPW_WdZID = pz.WdPZ_WdZID " +
                                 " join cdn.Wydruki w on w.Wdr_Standardowy = pw.WdPW_Standardowy and w.Wdr_ID = pw.WdPW_WdrID " + where;

                    // With zestawy true those attached sets are updated as well, through the same
                    // connection table and filter.
                    if (zestawy)
                        hlp += "; update cdn.WdrZestawy set " + wdz +
                               " from cdn.WdrPodlaczeniaZestawow pz " +
                               " join cdn.WdrZestawy z on z.WdZ_Standardowy = pz.WdPZ_Standardowy and z.WdZ_ID = pz.WdPZ_WdZID " + where;

                    cm.CommandText = hlp;
                    cm.ExecuteNonQuery();
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Metoda aktualizująca parametry podpisu elektronicznego
        /// </summary>
        /// <param name="wezel"></param>
        /// <param name="podpisPdf"></param>
        /// <param name="zestawy"></param>
        [System.ComponentModel.Localizable(false)]
        public void UstawFlagePodpisPdf(object wezel, bool podpisPdf, bool zestawy)
        {
            // Follows UstawFlageKopiiEl with a single flag: Wdr_PodpisCyfrowy, and with zestawy
            // also the set's column, set to 1 or 0 over the same node scopes.
            var podpisPdfInt = podpisPdf ? 1 : 0;

            //wezel - wydruk
            if (wezel is PodlaczenieWydruku)
            {
                using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    var cm = cn.CreateCommand();

                    // A print connection updates only that print, keyed by Standardowy and ID.
                    string hlp = "update cdn.Wydruki set Wdr_PodpisCyfrowy = " + podpisPdfInt.ToString() +
                                 " where cdn.Wydruki.Wdr_Standardowy = " + (((PodlaczenieWydruku)wezel).Standardowy ? 1 : 0).ToString() +
                                 " and cdn.Wydruki.Wdr_ID = " + ((PodlaczenieWydruku)wezel).Wydruk.ID.ToString();

                    cm.CommandText = hlp;

                    cm.ExecuteNonQuery();
                    cn.Close();
                }
            }
            //wezel - zestaw
            if (wezel is PodlaczenieZestawuWydrukow)
            {
                using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    var cm = cn.CreateCommand();

                    // For a set, all prints linked to it are updated; zestawy adds the set row in
                    // the same command.
                    string hlp = "update cdn.Wydruki set Wdr_PodpisCyfrowy = " + podpisPdfInt.ToString() +
                                 " from cdn.WdrPodlaczeniaWydrukow pw " +
                                 " join cdn.Wydruki w on w.Wdr_Standardowy = pw.WdPW_Standardowy and w.Wdr_ID = pw.WdPW_WdrID " +
                                 " where pw.WdPW_Standardowy = " + (((PodlaczenieZestawuWydrukow)wezel).ZestawWydrukow.Standardowy ? 1 : 0).ToString() +
                                 " and pw.WdPW_WdZID = " + ((PodlaczenieZestawuWydrukow)wezel).ZestawWydrukow.ID.ToString();

                    if (zestawy)
                        hlp += "; update cdn.WdrZestawy set Wdz_PodpisCyfrowy = " + podpisPdfInt.ToString() +
                               " where WdZ_Standardowy = " + (((PodlaczenieZestawuWydrukow)wezel).ZestawWydrukow.Standardowy ? 1 : 0).ToString() +
                               " and WdZ_ID = " + ((PodlaczenieZestawuWydrukow)wezel).ZestawWydrukow.ID.ToString();

                    cm.CommandText = hlp;
                    cm.ExecuteNonQuery();
                    cn.Close();
                }
            }
            //wezel - kontekst, procedura
            else if (wezel is DrzewoWydrukowKontekst || wezel is DrzewoWydrukowProcedura)
            {
                using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    string where = string.Empty;
                    // A context filter adds the context ID to the procedure ID, while a procedure
                    // filter covers all its contexts' set connections.
                    if (wezel is DrzewoWydrukowKontekst)
                        where = " where pz.WdPZ_ProcID = " + ((int)(wezel as DrzewoWydrukowKontekst).ProcID).ToString() +
                                "and pz.WdPZ_KontID = " + (wezel as DrzewoWydrukowKontekst).KontID.ToString();
                    else
                        where = " where pz.WdPZ_ProcID = " + ((int)(wezel as DrzewoWydrukowProcedura).ProcID).ToString();

                    var cm = cn.CreateCommand();

                    // All prints in all sets attached at the procedure or context get the flag,
                    // and zestawy also updates those sets.
                    string hlp = "update cdn.Wydruki set Wdr_PodpisCyfrowy = " + podpisPdfInt.ToString() +
                                 " from cdn.WdrPodlaczeniaZestawow pz " +
                                 " join cdn.WdrPodlaczeniaWydrukow pw on pw.WdPW_Standardowy = pz.WdPZ_Standardowy and pw.WdPW_WdZID = pz.WdPZ_WdZID " +
                                 " join cdn.Wydruki w on w.Wdr_Standardowy = pw.WdPW_Standardowy and w.Wdr_ID = pw.WdPW_WdrID " + where;

                    if (zestawy)
                        hlp += "; update cdn.WdrZestawy set Wdz_PodpisCyfrowy = " + podpisPdfInt.ToString() +
                               " from cdn.WdrPodlaczeniaZestawow pz " +
                               " join cdn.WdrZestawy z on z.WdZ_Standardowy = pz.WdPZ_Standardowy and z.WdZ_ID = pz.WdPZ_WdZID " + where;

                    cm.CommandText = hlp;
                    cm.ExecuteNonQuery();
                    cn.Close();
                }
            }
        }



        /// <summary>
        /// Metoda odtwarzająca standardowe wydruki i funkcje dodatkowe
        /// </summary>
        public void OdtwarzajStandardoweWydrukiIFunkcjeDodatkowe()
        {
            // Restoring goes through a ConfigHolder bound to the configuration database taken from
            // OptimaAccess.
            var configHolder = new ConfigHolder();
            configHolder.Configuration = (CDNBase.IConfiguration)OptimaContext.Instance.OptimaAccess.ConfigDatabase;

            var restoreProgressEvent = OptimaContext.Instance.LogManager.StartProgressEvents();
            // RestoreStdPrintoutsWithProgress is registered as the callback of a progress-event
            // object, which is then handed to OpenProgress.
            restoreProgressEvent.Advise(new Action<IProgressEvents>(configHolder.RestoreStdPrintoutsWithProgress));
            OptimaContext.Instance.LogManager.OpenProgress(restoreProgressEvent);
        }


        /// <summary>
        /// Guards adding a set: only an unsaved set with ID 0 may be added, and a standard one only
        /// in supervisor mode; otherwise an InvalidOperationException with a resource message is
        /// thrown.
        /// </summary>
        public void SprawdzMozliwoscDodaniaZestawuWydrukow(ZestawWydrukow zestaw)
        {
            if (zestaw.ID != 0)
            {
                throw new InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_dodawać_zapisanych_zestawów_wydruków);
            }

            if (zestaw.Standardowy && !supervisorMode)
            {
                throw new InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_dodawać_zestawów_wydruków_standardowych);
            }
        }

        /// <summary>
        /// Guards changing a set: only a set already saved, with a non-zero ID, may be changed; ID
        /// 0 throws InvalidOperationException.
        /// </summary>
        public void SprawdzMozliwoscZmianyZestawuWydrukow(ZestawWydrukow zestaw)
        {
            if (zestaw.ID == 0)
            {
                throw new InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_zmieniać_nie_zapisanych_zestawów_wydruków);
            }
        }
    }
}
