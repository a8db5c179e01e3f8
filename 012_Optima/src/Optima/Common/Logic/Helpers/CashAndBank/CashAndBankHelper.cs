/*
 * Static helpers for cash and bank: map a document class code to a flow direction, normalize and
 * compare account numbers, and classify bank exchange formats (BnkFormatyWym records) by their
 * CDC, CDCWariant, XML and XML_Rodzaj fields. Several checks come in two forms: one takes a format
 * ID and loads the record through an ADO session with a BFN_BFNID filter, the other takes the
 * loaded format. The ID forms show exceptions through the context's MessageShower and fall back to
 * a neutral result. GetBnkExchangeFormatType is the central classifier used by GetBnkServiceID and
 * the statement check, and the list builders filter all formats by a BankFormatListKind.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.CashAndBank.BnkServices;
using Optima.Common.Logic.Properties;
using CDNBase;
using BnkService;
using OP_KASBOLib;
using p = Optima.Common.Logic.Helpers.CashAndBank.CashAndBankHelper;

namespace Optima.Common.Logic.Helpers.CashAndBank
{
    public static class CashAndBankHelper
    {
        /// <summary>
        /// Metoda zwraca kierunek przepływu środków w obrębie danej klasy KB.
        /// </summary>
        public static KierunekKB KierunekPrzeplywuSrodkow(int _klasa)
        {
            // Codes not listed fall to Nieokreslony; for example 102 gives KsiegiHandlowe, 101
            // gives KasaBank and 103 gives Nieokreslony.
            switch (_klasa)
            {
                #region Kasa/Bank -> Księgi Handlowe

                case 102:
                case 201:
                case 224:
                case 225:
                case 301:
                case 307:
                case 313:
                case 345:
                case 600:
                case 650:
                    return KierunekKB.KsiegiHandlowe;

                #endregion Kasa/Bank -> Księgi Handlowe

                #region Księgi Handlowe -> Kasa/Bank

                case 101:
                case 202:
                case 221:
                case 302:
                case 305:
                case 306:
                case 308:
                case 314:
                    return KierunekKB.KasaBank;

                #endregion Księgi Handlowe -> Kasa/Bank

                default:
                    return KierunekKB.Nieokreslony;
            }
        }

        /// <summary>
        /// Creates the named collection with no filter, so every row is read; if the created object
        /// is not an IAdoCollection the cast yields null and a foreach over it throws
        /// NullReferenceException.
        /// </summary>
        private static IAdoCollection KasaBankGetCollection(String _nazwaObiektu, ISession _session)
        {
            return _session.CreateObject(_nazwaObiektu, null) as IAdoCollection;
        }

        /// <summary>
        /// The PL prefix is matched case-insensitively, only at the very start, before spaces are
        /// removed, and only when the string is longer than two characters, so a bare "PL" is kept.
        /// Example: "pl 12-34 56" becomes "123456", while " PL12" with a leading space becomes
        /// "PL12". A null argument throws at the Length check.
        /// </summary>
        public static string RachunekNrBezKresekSpacjiIKoduKrajuPL(string _rachunekNumer)
        {
            String ret = _rachunekNumer;

            if (ret.Length > 2 && ret.Substring(0, 2).ToUpper() == "PL")
            {
                ret = ret.Substring(2);
            }

            ret = ret.Replace("-", "").Replace(" ", "");
            return ret;
        }

        /// <summary>
        /// Equal when both normalized forms match exactly, so "PL12-34" equals "12 34"; any other
        /// letters still compare case-sensitively.
        /// </summary>
        public static bool PorownajNumeryRachunkow(string _nrRach1, string _nrRach2)
        {
            return p.RachunekNrBezKresekSpacjiIKoduKrajuPL(_nrRach1) == p.RachunekNrBezKresekSpacjiIKoduKrajuPL(_nrRach2);
        }

        /// <summary>
        /// If the created object is not a BnkFormatWym the cast gives null and the overload below
        /// returns BnkServiceNone. An exception is shown only when a context is given, and every
        /// failure ends in BnkServiceNone.
        /// </summary>
        public static BnkServiceID GetBnkServiceID(int _formatID, IAdoSession _session, OptimaContext _context)
        {
            try
            {
                return p.GetBnkServiceID((_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID = " + _formatID.ToString()) as BnkFormatWym), _context);
            }
            catch (Exception ex)
            {
                _context?.MessageShower.ShowMessage(ex);
            }
            return BnkServiceID.BnkServiceNone;
        }

        public static BnkServiceID GetBnkServiceID(IBnkFormatWym _format, OptimaContext _context)
        {
            // Only a format with CDC exactly 1 that is also classified as BnkWebservice maps to a service.
            if (_format == null || _format.CDC != 1 || p.GetBnkExchangeFormatType(_format) != BnkExchangeFormatType.BnkWebservice)
            {
                return BnkServiceID.BnkServiceNone;
            }
            // A new ComponentsCommonTools is built from the context on each call to resolve the
            // concrete service for the format.
            return new ComponentsCommonTools(_context).GetBnkServiceID(_format);
        }

        /// <summary>
        /// Same lookup-and-fallback pattern as GetBnkServiceID by ID: a thrown exception is shown
        /// when a context exists and None is returned.
        /// </summary>
        public static BnkExchangeFormatType GetBnkExchangeFormatType(int _formatID, IAdoSession _session, OptimaContext _context)
        {
            try
            {
                return p.GetBnkExchangeFormatType(_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID = " + _formatID.ToString()) as BnkFormatWym);
            }
            catch (Exception ex)
            {
                _context?.MessageShower.ShowMessage(ex);
            }
            return BnkExchangeFormatType.None;
        }

        /// <summary>
        /// CDC takes precedence over XML. CDC variants above 50 are BnkWebservice, the rest CdcWebservice; XML
        /// kinds 10 and higher are all XMLImport.
        /// </summary>
        public static BnkExchangeFormatType GetBnkExchangeFormatType(IBnkFormatWym _format)
        {
            if (_format == null)
            {
                return BnkExchangeFormatType.None;
            }
            // Example: CDC 2 with CDCWariant 53 gives BnkWebservice, CDC 1 with CDCWariant 50
            // gives CdcWebservice; the XML fields are then never read.
            int cdc = _format.CDC;
            bool isCdc = cdc != 0;
            if (isCdc)
            {
                int cdcVariant = _format.CDCWariant;
                bool isCdnVariant = cdcVariant > 50;
                if (isCdnVariant)
                {
                    return BnkExchangeFormatType.BnkWebservice;
                }
                return BnkExchangeFormatType.CdcWebservice;
            }
            else
            {
                int xml = _format.XML;
                bool isXml = xml != 0;
                if (isXml)
                {
                    int xmlKind = _format.XML_Rodzaj;
                    // Kind 14 also satisfies the later >= 10 test, so both paths give XMLImport;
                    // only XML kinds below 10, for example 3, give plain XML.
                    bool isImport = xmlKind == 14;
                    if (isImport)
                    {
                        return BnkExchangeFormatType.XMLImport;
                    }
                    int xmlKind2 = _format.XML_Rodzaj;
                    bool isCitiXml = xmlKind2 >= 10;
                    if (isCitiXml)
                    {
                        return BnkExchangeFormatType.XMLImport;
                    }
                    return BnkExchangeFormatType.XML;
                }
            }
            // Reached when CDC and XML are both zero, the same condition
            // CzyFormatBankowyDefiniowalny uses for a definable format.
            return BnkExchangeFormatType.None;
        }

        /// <summary>
        /// CdcWebservice and XMLImport formats always support getting statements; among BnkWebservice formats only
        /// variants 53 and 55 do.
        /// </summary>
        public static bool IsBankFormatImplementingGetStatementOperation(OP_KASBOLib.IBnkFormatWym _format)
        {
            if (_format == null)
            {
                return false;
            }

            // The classifier is re-run for each test, re-reading the format fields each time.
            if (p.GetBnkExchangeFormatType(_format) == BnkExchangeFormatType.CdcWebservice)
            {
                return true;
            }

            if (p.GetBnkExchangeFormatType(_format) == BnkExchangeFormatType.BnkWebservice)
            {
                // Variant 53 is what IsCitiWeb and 55 what IsSantander recognise; IsPKOBP's 56 is
                // a BnkWebservice variant that gives false here.
                return _format.CDCWariant == 53 || _format.CDCWariant == 55;
            }

            if (p.GetBnkExchangeFormatType(_format) == BnkExchangeFormatType.XMLImport)
            {
                return true;
            }
            // Plain XML and None formats end here.
            return false;
        }

        /// <summary>
        /// True when the bank has a nonzero Format whose record has any nonzero CDC, a looser test
        /// than GetBnkServiceID, which needs CDC exactly 1. A null bank or Format 0 gives false
        /// without a query; any exception, including the one raised when the lookup yields no
        /// format, is shown and leaves the result false.
        /// </summary>
        public static bool CzyBankObslugiwanySerwisemBankowym(CDNHeal.IBank _bank, IAdoSession _session, OptimaContext _context)
        {
            var result = false;

            try
            {
                if (_bank != null && _bank.Format != 0)
                {
                    result = (_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID = " + _bank.Format.ToString()) as IBnkFormatWym).CDC != 0;
                }
            }
            catch (Exception ex)
            {
                _context?.MessageShower.ShowMessage(ex);
            }

            return result;
        }

        /// <summary>
        /// Metoda sprawdza, czy dany format bankowy jest formatem definiowalnym. Metoda nie uwzględnia zestawów cech.
        /// </summary>
        public static bool CzyFormatBankowyDefiniowalny(OP_KASBOLib.IBnkFormatWym _format)
        {
            // The argument must not be null; only CDC and XML are read.
            return _format.CDC == 0 && _format.XML == 0;
        }

        /// <summary>
        /// True only for a non-null format with nonzero CDC and CDCWariant 53; IsSantander (55) and
        /// IsPKOBP (56) follow the same pattern.
        /// </summary>
        public static bool IsCitiWeb(IBnkFormatWym _format)
        {
            if (_format != null)
            {
                int cdc = _format.CDC;
                bool isCdc = cdc != 0;
                if (isCdc)
                {
                    int cdcVariant = _format.CDCWariant;
                    bool result = cdcVariant == 53;
                    return result;
                }
            }
            return false;
        }

        /// <summary>
        /// Format ID 0 returns false without touching the session; otherwise the format is loaded
        /// by ID, and a null cast result also gives false.
        /// </summary>
        public static bool IsCitiWeb(int _formatID, IAdoSession _session)
        {
            if (_formatID == 0)
            {
                return false;
            }
            return p.IsCitiWeb((_session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID = " + _formatID.ToString()) as BnkFormatWym));
        }

        /// <summary>
        /// Unlike GetBnkExchangeFormatType, which accepts any nonzero XML, the Citi XML checks need
        /// XML exactly 1; export covers kinds 10 through 13 and import only kind 14.
        /// </summary>
        public static bool IsCitiXMLExport(OP_KASBOLib.IBnkFormatWym _format)
        {
            if (_format != null)
            {
                int xml = _format.XML;
                bool isXml = xml == 1;
                if (isXml)
                {
                    int xmlKind = _format.XML_Rodzaj;
                    bool isExport = xmlKind >= 10 && xmlKind <= 13;

                    return isExport;
                }
            }
            return false;
        }

        public static bool IsCitiXMLImport(OP_KASBOLib.IBnkFormatWym _format)
        {
            if (_format != null)
            {
                int xml = _format.XML;
                bool isXml = xml == 1;
                if (isXml)
                {
                    int xmlKind = _format.XML_Rodzaj;
                    bool isImport = xmlKind == 14;
                    return isImport;
                }
            }
            return false;
        }

        /// <summary>
        /// Kind 10 also passes IsCitiXMLExport, so such a format is reported as both.
        /// </summary>
        public static bool IsCitiXMLDomesticOrSplitPay(OP_KASBOLib.IBnkFormatWym _format)
        {
            if (_format != null)
            {
                int xml = _format.XML;
                bool isXml = xml == 1;
                if (isXml)
                {
                    int xmlKind = _format.XML_Rodzaj;
                    bool isDomestic = xmlKind == 10;
                    return isDomestic;
                }
            }
            return false;
        }

        public static bool IsSantander(OP_KASBOLib.IBnkFormatWym _format)
        {
            if (_format != null)
            {
                int cdc = _format.CDC;
                bool isCdc = cdc != 0;
                if (isCdc)
                {
                    int cdcVariant = _format.CDCWariant;
                    bool result = cdcVariant == 55;
                    return result;
                }
            }
            return false;
        }

        public static bool IsPKOBP(OP_KASBOLib.IBnkFormatWym _format)
        {
            if (_format != null)
            {
                int cdc = _format.CDC;
                bool isCdc = cdc != 0;
                if (isCdc)
                {
                    int cdcVariant = _format.CDCWariant;
                    bool result = cdcVariant == 56;
                    return result;
                }
            }
            return false;
        }

        /// <summary>
        /// Selects the filter the list builders apply on top of the active-only test; None adds no
        /// filter, so every active format is listed.
        /// </summary>
        public enum BankFormatListKind
        {
            None,
            Export,
            TaxExport,
            Import,
            TransferExport,
            TransferImport,
        }

        /// <summary>
        /// These three wrappers return ID-to-name lists headed by a 0 entry for none; the two
        /// transfer wrappers below return format objects without that entry.
        /// </summary>
        public static IDictionary<int, string> BnkFormatyWym_BankFormatyEksportu_Zwykle(IAdoSession _session)
        {
            return CashAndBankHelper.BnkFormatyWym_BankFormatyEksportu(_session, BankFormatListKind.Export);
        }

        public static IDictionary<int, string> BnkFormatyWym_BankFormatyEksportu_USZUS(IAdoSession _session)
        {
            return CashAndBankHelper.BnkFormatyWym_BankFormatyEksportu(_session, BankFormatListKind.TaxExport);
        }

        public static IDictionary<int, string> BnkFormatyWym_BankFormatyImportu(IAdoSession _session)
        {
            return CashAndBankHelper.BnkFormatyWym_BankFormatyEksportu(_session, BankFormatListKind.Import);
        }

        public static IDictionary<IBnkFormatWym, string> BnkFormatyWym_EksportPrzelewow(IAdoSession _session)
        {
            return CashAndBankHelper.BnkFormatyEksportuImportu(_session, BankFormatListKind.TransferExport);
        }

        public static IDictionary<IBnkFormatWym, string> BnkFormatyWym_ImportPrzelewow(IAdoSession _session)
        {
            return CashAndBankHelper.BnkFormatyEksportuImportu(_session, BankFormatListKind.TransferImport);
        }

        private static IDictionary<int, string> BnkFormatyWym_BankFormatyEksportu(IAdoSession _session, BankFormatListKind _t)
        {
            IDictionary<int, string> dictionary = new Dictionary<int, string>();
            foreach (BnkFormatWym bnkFormatWym in p.KasaBankGetCollection("CDN.BnkFormatyWym", (ISession)_session))
            {
                if (bnkFormatWym.Nieaktywny == 0)
                {
                    // Each nested test reads "_t is not this kind, or the kind's condition holds",
                    // so only the condition for _t applies. Example for TaxExport: a format needs
                    // Nieaktywny 0, ID at least 5, CDC other than 1 and ObslugaEksportu nonzero;
                    // for Import only Nieaktywny 0 and ObslugaImportu nonzero.
                    if (_t != BankFormatListKind.Export || (bnkFormatWym.ID >= 5 && bnkFormatWym.ObslugaEksportu != 0))
                    {
                        if (_t != BankFormatListKind.TaxExport || (bnkFormatWym.ID >= 5 && bnkFormatWym.CDC != 1 && bnkFormatWym.ObslugaEksportu != 0))
                        {
                            if (_t != BankFormatListKind.Import || bnkFormatWym.ObslugaImportu != 0)
                            {
                                if (_t != BankFormatListKind.TransferExport || (bnkFormatWym.ID >= 5 && bnkFormatWym.ObslugaEksportu != 0))
                                {
                                    if (_t != BankFormatListKind.TransferImport || bnkFormatWym.ObslugaImportu != 0)
                                    {
                                        if (bnkFormatWym.Standardowy != 0)
                                        {
                                            // Indexer assignment, so a repeated ID overwrites
                                            // instead of throwing.
                                            dictionary[bnkFormatWym.ID] = bnkFormatWym.Nazwa + " " + WspolneKasaBank_Resources.BnkFormatWym_Standardowy;
                                        }
                                        else
                                        {
                                            dictionary[bnkFormatWym.ID] = bnkFormatWym.Nazwa;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Sorting happens before the none entry is added, so that entry is not placed among
            // the format names.
            dictionary = dictionary.SortByValue<int, string>();
            IDictionary<int, string> dictionary2 = new Dictionary<int, string>();
            // Key 0 is added before the sorted entries are copied in; the ID limit of 5 applies
            // only to the export kinds, so an Import list containing a format with ID 0 would
            // throw on the duplicate key.
            dictionary2.Add(0, Optima.Common.ViewResources.CommonResources.Brak);
            foreach (KeyValuePair<int, string> keyValuePair in dictionary)
            {
                dictionary2.Add(keyValuePair);
            }
            return dictionary2;
        }

        /// <summary>
        /// Same filters as the ID-keyed builder, but keyed by the loaded format object so callers
        /// get the formats directly; no none entry is added.
        /// </summary>
        private static IDictionary<IBnkFormatWym, string> BnkFormatyEksportuImportu(IAdoSession _session, BankFormatListKind _t)
        {
            IDictionary<OP_KASBOLib.IBnkFormatWym, string> dictionary = new Dictionary<OP_KASBOLib.IBnkFormatWym, string>();
            foreach (OP_KASBOLib.IBnkFormatWym bnkFormatWym in CashAndBankHelper.KasaBankGetCollection("CDN.BnkFormatyWym", (ISession)_session))
            {
                if (bnkFormatWym.Nieaktywny == 0)
                {
                    if (_t != BankFormatListKind.Export || (bnkFormatWym.ID >= 5 && bnkFormatWym.ObslugaEksportu != 0))
                    {
                        if (_t != BankFormatListKind.TaxExport || (bnkFormatWym.ID >= 5 && bnkFormatWym.CDC != 1 && bnkFormatWym.ObslugaEksportu != 0))
                        {
                            if (_t != BankFormatListKind.Import || bnkFormatWym.ObslugaImportu != 0)
                            {
                                if (_t != BankFormatListKind.TransferExport || (bnkFormatWym.ID >= 5 && bnkFormatWym.ObslugaEksportu != 0))
                                {
                                    if (_t != BankFormatListKind.TransferImport || bnkFormatWym.ObslugaImportu != 0)
                                    {
                                        if (bnkFormatWym.Standardowy != 0)
                                        {
                                            dictionary[bnkFormatWym] = bnkFormatWym.Nazwa + " " + WspolneKasaBank_Resources.BnkFormatWym_Standardowy;
                                        }
                                        else
                                        {
                                            dictionary[bnkFormatWym] = bnkFormatWym.Nazwa;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            dictionary = dictionary.SortByValue<IBnkFormatWym, string>();
            return dictionary;
        }
    }
}
