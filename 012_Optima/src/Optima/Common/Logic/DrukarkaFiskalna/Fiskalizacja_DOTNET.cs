/*
 * Fiscalizes one sales document. It loads the TraNag header and the non-deposit lines for an id,
 * rejects documents that fail a series of checks, then drives CDrukarkaFiskalnaEx (used without an
 * instance) through start, opening an invoice or receipt, item, deposit and payment calls, closing
 * and stop. raw_Fiskalizuj is the only entry that runs this path, and put_Login must come first
 * because it supplies the two ADO connections and the configuration object that every query and
 * option read uses. The fields hold per-run state shared by the steps: dokumentID, the open header
 * and line recordsets, the flags czyZaliczkaSystemowa, rozliczajZaliczki and isInvoice, and the
 * running iloscZaliczki. Most item methods run twice, first with podglad true to compute
 * iloscZaliczki and then again to print. Results and error codes are written back to TrN_Fiskalna
 * and TrN_FiskalnaErr of the document and of its 305/306 documents linked by TrN_FaId.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using ADODB;
using CDNBase;
using CDNKONFIGLib;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Properties;
using Optima.Common;

namespace Optima.Common.Logic.DrukarkaFiskalna
{
    // Resources is the resource class of Properties, not the namespace Optima.Common.Logic.Resources
    using Resources = Optima.Common.Logic.Properties.Resources;

    /// <summary>
    /// COM clients create the object through the ProgId and GUID. ClassInterfaceType.None exposes
    /// only the members of IFiskalizacja_DOTNET, so a member added here reaches COM only once it is
    /// also added to that interface.
    /// </summary>
    [Guid("D7DD3CE0-A294-46bb-BD59-21C3CB503670")]
    [ProgId("CDN.Fiskalizacja_DOTNET")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFiskalizacja_DOTNET))]
    [ComVisible(true)]
    [System.ComponentModel.Localizable(false)]
    public class Fiskalizacja_DOTNET : IFiskalizacja_DOTNET
    {
        /// <summary>
        /// True when the run prints an invoice rather than a receipt. WykonajFiskalizacje sets it,
        /// and DodajZwroty and SprawdzCzyWydrukowacPlatnosci read it and skip deposits and payments
        /// for invoices.
        /// </summary>
        private bool isInvoice;
        /// <summary>
        /// en-US formatting gives amounts a '.' decimal separator whatever the machine culture, so
        /// 23 formats as "23.00".
        /// </summary>
        private CultureInfo numberTemplate;
        private ILogin login;
        private Connection db1Cnn;
        private Connection db2Cnn;
        /// <summary>
        /// Header row from CDN.TraNagDlaFiskalizacji, kept open for the whole run. It is never
        /// moved, so every GetXxxValue call on it reads the same current row.
        /// </summary>
        private Recordset traNag;
        /// <summary>
        /// Non-deposit lines (TrE_Kaucja=0). Each pass rewinds the recordset with MoveFirst,
        /// because the preview pass leaves it at EOF.
        /// </summary>
        private Recordset recordsetPozycjeFaktury;
        /// <summary>
        /// Id of the document being fiscalized; it is concatenated into most SQL texts or bound as
        /// a parameter. PobierzDaneNaglowka rejects 0.
        /// </summary>
        private long dokumentID;
        /// <summary>
        /// Result of CDN.IstniejaFaZal for this document, set in PobierzParametry.
        /// </summary>
        private bool czyZaliczkaSystemowa;
        /// <summary>
        /// When false, DodajZaliczkeSimple prints rows grouped by VAT rate in place of the item
        /// lines; PobierzParametry decides the value.
        /// </summary>
        private bool rozliczajZaliczki;
        /// <summary>
        /// WNa_WNaID of the document currency, read over the second connection. It is 0 when the
        /// symbol has no row, and SprawdzWstepnie rejects values above 1.
        /// </summary>
        private long currency;
        /// <summary>
        /// Amount handed to CloseInvoice/CloseReceipt and compared against payments. Each item
        /// method either resets or accumulates it, so its value depends on which method ran last.
        /// </summary>
        private double iloscZaliczki;
        private IKonfiguracja konfigAPI;

        /// <summary>
        /// rozliczajZaliczki starts true, so the document is printed line by line until
        /// PobierzParametry decides otherwise.
        /// </summary>
        public Fiskalizacja_DOTNET()
        {
            numberTemplate = CultureInfo.GetCultureInfo("en-US");
            isInvoice = false;
            czyZaliczkaSystemowa = false;
            rozliczajZaliczki = true;
            dokumentID = 0L;
        }

        /// <summary>
        /// Reads a column of the recordset's current row. NULL or DBNull gives 0; any other value
        /// goes through Convert.ToInt64, which throws on non-numeric text. The sibling helpers
        /// below follow the same rule and return 0 or an empty string.
        /// </summary>
        private long GetLongNumericValue(string _SQLFieldName, Recordset _SQLRecordset)
        {
            object result = ((_Recordset)_SQLRecordset).Fields[(object)_SQLFieldName].Value;
            if (result == null || result == DBNull.Value)
                return 0;
            else
                return Convert.ToInt64(result);
        }

        private double GetDoubleNumericValue(string _SQLFieldName, Recordset _SQLRecordset)
        {
            object result = ((_Recordset)_SQLRecordset).Fields[(object)_SQLFieldName].Value;
            if (result == null || result == DBNull.Value)
                return 0;
            else
                return Convert.ToDouble(result);
        }

        private decimal GetDecimalValue(string _SQLFieldName, Recordset _SQLRecordset)
        {
            object result = ((_Recordset)_SQLRecordset).Fields[(object)_SQLFieldName].Value;
            if (result == null || result == DBNull.Value)
                return 0;
            else
                return Convert.ToDecimal(result);
        }

        private string GetStringValue(string _SQLFieldName, Recordset _SQLRecordset)
        {
            object result = ((_Recordset)_SQLRecordset).Fields[(object)_SQLFieldName].Value;
            if (result == null || result == DBNull.Value)
                return "";
            else
                return result.ToString();
        }

        /// <summary>
        /// Must run before raw_Fiskalizuj. Connection 0 (db1Cnn) serves every document query and
        /// update, connection 1 (db2Cnn) serves only the currency lookup in PobierzSymbolisig, and
        /// konfigAPI serves all option reads.
        /// </summary>
        public void put_Login(ILogin newVal)
        {
            login = newVal;
            konfigAPI = (IKonfiguracja)login.CreateObject("CDNKonfig.Konfiguracja");
            db1Cnn = login.GetConnection(0);
            db2Cnn = login.GetConnection(1);
        }

        /// <summary>
        /// Delegates to CDrukarkaFiskalnaEx.CheckConfig with the login passed in, so it works
        /// without put_Login.
        /// </summary>
        public bool CzyJestFiskalnaDOTNET(ILogin newVal)
        {
            return CDrukarkaFiskalnaEx.CheckConfig(newVal);
        }

        public void raw_Fiskalizuj(long _TrnId)
        {
            // Non-serial overload; serialMode ends up in CDrukarkaFiskalnaEx.Status.
            raw_Fiskalizuj(_TrnId, false);
        }

        public void raw_Fiskalizuj(long _TrnId, bool serialMode)
        {
            // Order matters. Header and lines must be loaded before the checks read them, and
            // every check runs before the interface is started, so a rejected document throws
            // without reaching the device. Exceptions from these three steps are not caught here.
            dokumentID = _TrnId;
            PobierzDaneNaglowka();
            SprawdzWstepnie();
            InicjalizacjaInterfejsu(serialMode);

            try
            {
                // Any failure while printing is recorded in TrN_FiskalnaErr, as the printer
                // exception's Number or as 9999 for any other exception. Stop is then attempted
                // with its own failure swallowed, so the original exception is the one rethrown by
                // throw; with its stack intact.
                WykonajFiskalizacje();
            }
            catch (ExceptionDrukarkaFiskalna ex)
            {
                ZapiszBladFiskalizacji(ex.Number);
                try
                {
                    CDrukarkaFiskalnaEx.Stop();
                } catch { }
                throw;
            }
            catch
            {
                ZapiszBladFiskalizacji(9999);
                try
                {
                    CDrukarkaFiskalnaEx.Stop();
                } catch { }
                throw;
            }
            // On success Stop runs here; the failure paths call it themselves.
            CDrukarkaFiskalnaEx.Stop();
        }

        /// <summary>
        /// Runs a text query on db1Cnn, or on db2Cnn when db2 is true, and takes column valueRet
        /// from the first row. Any exception is swallowed and treated like an empty result. A
        /// missing row, NULL or DBNull becomes 0.0 or "" depending on zwrocLiczbe. Numeric results
        /// come back as a boxed double, which is why callers unbox with (long)(double); a string
        /// result is the value's ToString().
        /// </summary>
        private object ExecAndReturnValue(string valueRet, string sql, bool db2, bool zwrocLiczbe)
        {
            object obj;
            object result = null;
            try
            {
                Recordset rst;

                if (db2)
                    rst = ((_Connection)db2Cnn).Execute(sql, out obj, (int)CommandTypeEnum.adCmdText);
                else
                    rst = ((_Connection)db1Cnn).Execute(sql, out obj, (int)CommandTypeEnum.adCmdText);

                // True unless EOF and BOF are both set, which is how an empty recordset shows; the
                // whole file uses this test.
                if (!((_Recordset)rst).EOF || !((_Recordset)rst).BOF)
                {
                    result = ((_Recordset)rst).Fields[(object)valueRet].Value;
                }

                ((_Recordset)rst).Close();
            }
            catch { }
            if (result == null || result == DBNull.Value)
            {
                if (zwrocLiczbe)
                {
                    result = 0.00;
                }
                else
                {
                    result = "";
                }
            }
            if (zwrocLiczbe)
            {
                return Convert.ToDouble(result);
            }
            return result.ToString();
        }

        /// <summary>
        /// Throws OptimaMessageException at the first failed rule, in the order written; the early
        /// rules read only traNag and the later ones query the database. It ends with
        /// PobierzParametry, which sets the flags that the printing pass relies on.
        /// </summary>
        private void SprawdzWstepnie()
        {
            long jednostkaMiar;

            // jednostkaMiar holds TrN_Rodzaj.
            jednostkaMiar = this.GetLongNumericValue("TrN_Rodzaj", traNag);

            // For these three TrN_Rodzaj values, a non-zero TrN_FaId rejects the document.
            if (jednostkaMiar == 305000 || jednostkaMiar == 305004 || jednostkaMiar == 305008)
            {
                if (this.GetLongNumericValue("TrN_FaId", traNag) != 0)
                    throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFiskalizacjiPAprzeksztalconyDoFS));
            }

            if (jednostkaMiar == 302100L || jednostkaMiar == 305100L)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFiskalizacjiDokumentPierwotny));

            // TrN_Bufor 1 and -1 are rejected with different messages; every other value passes.
            if (this.GetLongNumericValue("TrN_Bufor", traNag) == 1)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFiskalizacjiDokumentWBuforze));

            if (this.GetLongNumericValue("TrN_Bufor", traNag) == -1)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFiskalizacjiDokumentAnulowany));

            if (this.GetLongNumericValue("TrN_Korekta", traNag) != 0)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFiskalizacjiKorekta));

            // A non-zero link in any of TrN_VaNId, TrN_RycID or TrN_KPRID rejects the document.
            if (this.GetLongNumericValue("TrN_VaNId", traNag) != 0 ||
                this.GetLongNumericValue("TrN_RycID", traNag) != 0 ||
                this.GetLongNumericValue("TrN_KPRID", traNag) != 0)

                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFiskalizacjiDokumentZaksiegowany));

            if (this.GetLongNumericValue("TrN_TypNB", traNag) == 1)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFiskalizacjiDokumentOdNetto));

            // PobierzSymbolisig returns 0 when the symbol is not found, so such a document passes
            // the next check.
            currency = PobierzSymbolisig(this.GetStringValue("TrN_Waluta", traNag));

            // Only ids 0 and 1 pass; anything higher stops the document.
            if (currency > 1)
            {
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFiskalizacjiDokumentWWalucie));
            }

            // Yields Precyzja 1 under three conditions: the document is type 302 and not of Rodzaj
            // 320000 or 302200; some line's price has more than two decimals; and that line's
            // quantity times price differs from TrE_WartoscBrutto after rounding to 4 places when
            // Tre_CenaZCzteremaMiejscami is 1, else to 2. Example: price 1.2345, quantity 3 and
            // rounding to 2 give 3.70, so a stored 3.71 rejects the document.
            String sql =
               @"if exists(SELECT TrE_TwrNazwa FROM CDN.TraNag JOIN CDN.TraElem ON TrN_TrNId = TrE_TrNId WHERE TrN_TypDokumentu = 302 and TrN_Rodzaj not in (320000,302200) and ROUND(TrE_IloscJm * TrE_CenaT, case when Tre_CenaZCzteremaMiejscami = 1 then 4 else 2 end) <> TrE_WartoscBrutto and round(TrE_CenaT,2) != TrE_CenaT and TrN_TrNId =" + dokumentID.ToString() + ") Select 1 as Precyzja else Select 0 as Precyzja";

            // The boxed double is truncated to long, so 1.0 gives 1 and a query that fails reads
            // as 0.
            if ((long)(double)ExecAndReturnValue("Precyzja", sql, false, true) == 1)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_CenaCzteryMiejscaPoPrzecinku));

            PobierzParametry(this.GetLongNumericValue("TrN_TypDokumentu", traNag));

            // With a system advance, the preview pass computes iloscZaliczki; a result of zero
            // refuses the document here.
            if (czyZaliczkaSystemowa)
            {
                WyliczSystemowaZaliczke();
                if (iloscZaliczki == 0.0)
                {
                    // Looks for other 302200/302202 documents that are not cancelled and are
                    // either not fiscalized or carry a stored error, and whose TrN_FaId points at
                    // a type-320 document linked to this one. If none is found, code 0 is written
                    // (stored as NULL), otherwise -4. Both writes also set TrN_Fiskalna to 1
                    // before the exception.
                    string sql2 =
                    "IF EXISTS (SELECT TrN_TrNId FROM cdn.TraNag WHERE TrN_TrNId <> " + dokumentID.ToString() +
                    " AND TrN_Rodzaj IN (302200,302202)" +
                    " AND TrN_Bufor <> -1" +
                    " AND (TrN_Fiskalna = 0 OR IsNull(TrN_FiskalnaErr, 0) <> 0)" +
                    " AND TrN_FaId IN (SELECT IsNull(TrN_TrNId,0) FROM cdn.TraNag WHERE TrN_TypDokumentu = 320 AND TrN_FaId = " + dokumentID.ToString() +
                    ") ) SELECT 1 As NieZafisk ELSE SELECT 0 As NieZafisk";

                    if ((long)(double)ExecAndReturnValue("NieZafisk", sql2, false, true) == 0)
                    {
                        ZapiszBladFiskalizacji(0);
                    }
                    else
                    {
                        ZapiszBladFiskalizacji(-4);
                    }

                    throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladFakturaFinalnaRownaZero));
                }
            }
        }

        /// <summary>
        /// Resets CDrukarkaFiskalnaEx with Dispose, hands it the document id and login, then calls
        /// Status, Start and OpenCashBox in that order. On failure it writes the error number (the
        /// printer exception's Number, or 9999), tries Dispose again with its errors ignored and
        /// rethrows. raw_Fiskalizuj therefore never calls Stop after a failed start.
        /// </summary>
        private void InicjalizacjaInterfejsu(bool serialMode)
        {
            try
            {
                CDrukarkaFiskalnaEx.Dispose();
                CDrukarkaFiskalnaEx.put_DokumentId(dokumentID);
                CDrukarkaFiskalnaEx.put_Login(login);
                CDrukarkaFiskalnaEx.Status(serialMode);
                CDrukarkaFiskalnaEx.Start();
                CDrukarkaFiskalnaEx.OpenCashBox();
            }
            catch (Exception error)
            {
                if (error is ExceptionDrukarkaFiskalna)
                {
                    ZapiszBladFiskalizacji(((ExceptionDrukarkaFiskalna)error).Number);
                }
                else
                {
                    ZapiszBladFiskalizacji(9999);
                }
                try
                {
                    CDrukarkaFiskalnaEx.Dispose();
                } catch { }
                throw error;
            }
        }

        /// <summary>
        /// Returns 0 when the option value is null; otherwise Convert.ToInt32 applies, so an empty
        /// or non-numeric value throws. Used for DFOpakowania and DFFormyPlatnosci.
        /// </summary>
        private long PobierzWartoscOpcjiKonfiguracji(string nazwaOpcji) {
            object value = konfigAPI.get_Value(nazwaOpcji);
            if (value != null)
                return Convert.ToInt32(value);
            else
                return 0;
        }

        /// <summary>
        /// Unlike the method above, a null or empty value maps to "0" before Convert.ToInt64, so
        /// only non-numeric text throws.
        /// </summary>
        private long PobierzWartoscOpcjiKonfiguracjiLong(string nazwaOpcji) {
            string value = konfigAPI.get_Value(nazwaOpcji);
            if (string.IsNullOrEmpty(value)) {
                value = "0";
            }

            return Convert.ToInt64(value);
        }

        /// <summary>
        /// rozliczajZaliczki ends false only for type 302 when FZALDrukujPelnePozycje is not 1 and
        /// CDN.IstniejaFaZal returned 1; every other combination leaves it true. Example: type 302,
        /// option 0 and FaZal 1 give false, and the run prints settlement rows by VAT rate.
        /// </summary>
        private void PobierzParametry(long typDokumentu)
        {
            string sql = "Select FaZal=CDN.IstniejaFaZal(" + dokumentID.ToString() + ")";
            // Comparing to 1 makes a missing, NULL or failed function result false.
            this.czyZaliczkaSystemowa = ((long)(double)ExecAndReturnValue("FaZal", sql, false, true) == 1);

            this.rozliczajZaliczki = true;

            // For any type other than 302 both flags are final here, with rozliczajZaliczki true.
            if (typDokumentu != 302)
                return;

            // FZALDrukujPelnePozycje = 1 forces line-by-line printing regardless of the advance.
            this.rozliczajZaliczki = (PobierzWartoscOpcjiKonfiguracjiLong("FZALDrukujPelnePozycje") == 1) ? true : false;
            if (this.rozliczajZaliczki) return;

            if (!this.czyZaliczkaSystemowa)
            { this.rozliczajZaliczki = true; return; }

            this.rozliczajZaliczki = false;
        }

        /// <summary>
        /// Looks the symbol up in cdn.WalNazwy over the second connection, with DbString quoting
        /// and escaping it. No row gives 0.
        /// </summary>
        private long PobierzSymbolisig(string symbolWaluty)
        {
            string sql =
                "Select WNa_WNaID From cdn.WalNazwy Where  WNa_Symbol = " + DbString(symbolWaluty, true);

            return (long)(double)ExecAndReturnValue("WNa_WNaID", sql, true, true);

        }

        /// <summary>
        /// Builds the rate text appended to item names. Flag 1 gives "ZW" and 4 gives "NP". Flags 2
        /// and 3 give the rate right-aligned in five characters with two decimals and a percent
        /// sign, so 8 gives " 8.00%" and 23 gives "23.00%". Any other flag gives an empty string.
        /// </summary>
        private string GetStawkaStr(double stawka, long flaga)
        {
            string result = "";
            double value = stawka;

            switch (flaga)
            {
                case 1:
                    result = "ZW";
                    break;
                case 2:
                    result = string.Format(numberTemplate, "{0,5:0.00}", value) + "%";
                    break;
                case 3:
                    result = string.Format(numberTemplate, "{0,5:0.00}", value) + "%";
                    break;
                case 4:
                    result = "NP";
                    break;
                default:
                    result = "";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Adds payment lines to the open document only when every payment row maps to a printer
        /// payment form and the payments cover iloscZaliczki; any gap returns before a single
        /// payment is added. Skipped for invoices, when system advances are settled line by line,
        /// and when WyliczSystemowaZaliczkeDoPlatnosci returns false.
        /// </summary>
        private void SprawdzCzyWydrukowacPlatnosci()
        {
            if (czyZaliczkaSystemowa && rozliczajZaliczki)
                return;

            if (isInvoice)
                return;

            double zaliczkaSystemowa;
            long kwotaZaliczkiSytemowejFormaPlatnosciId;
            if (!WyliczSystemowaZaliczkeDoPlatnosci(out zaliczkaSystemowa, out kwotaZaliczkiSytemowejFormaPlatnosciId))
                return;


            string kwotaWaluta;
            double kwotaSystem;
            string sql;
            long formaId;
            double pozostalaKwotaDoWydrukowania;
            double kwotaFp;
            long rodzaj = this.GetLongNumericValue("TrN_Rodzaj", traNag);

            // For TrN_Rodzaj 302200, one payment for the whole TrN_RazemBrutto is added. It uses
            // the printer form mapped to TrN_FplId for the current printer (get_NrLp), and only
            // when that form is not -1 and GetPayment returns a name.
            if (rodzaj == 302200L)
            {
                sql =
                    "Select IsNull(FPD_Numer, -1) As FormaId From Cdn.FormyPlatnosciDF Where FPD_FPlId = " +
                    this.GetLongNumericValue("TrN_FplId", traNag).ToString() + " And FPD_DFLp = " + CDrukarkaFiskalnaEx.get_NrLp.ToString();

                formaId = (long)(double)ExecAndReturnValue("FormaId", sql, false, true);
                if (formaId != -1)
                {
                    if (!string.IsNullOrEmpty(CDrukarkaFiskalnaEx.GetPayment((int)formaId)))
                    {
                        kwotaFp = this.GetDoubleNumericValue("TrN_RazemBrutto", traNag);

                        kwotaSystem = kwotaFp;
                        if (currency == 0 || currency == 1)
                        {
                            kwotaWaluta = "";
                        }
                        else
                        {
                            kwotaFp = this.GetDoubleNumericValue("TrN_RazemBruttoWal", traNag);
                            kwotaWaluta = string.Format(numberTemplate, "{0,10:0.00}", kwotaFp) + " " + GetStringValue("TrN_Waluta", traNag);
                        }

                        CDrukarkaFiskalnaEx.AddPayment(formaId, kwotaSystem, kwotaWaluta);
                    }
                }
                return;
            }

            // Payment rows come from cdn.BnkZdarzenia through a parameterized command. ADO binds ?
            // markers by position and ignores the names, so parameters must be appended in the
            // order the markers appear.
            Command command = new CommandClass();
            ((_Command)command).ActiveConnection = db1Cnn;
            ((_Command)command).CommandType = CommandTypeEnum.adCmdText;
            // Without DFOpakowania, or for Rodzaj 302090, only this document's own positive
            // payments are read, one row per event.
            if (PobierzWartoscOpcjiKonfiguracji("DFOpakowania") == 0 || rodzaj == 302090)
            {
                sql =
               "Select BZd_FplId, BZd_KwotaSys, BZd_Kwota, BZd_Waluta,\r\n                            (Select IsNull(FPD_Numer, -1) From Cdn.FormyPlatnosciDF Where FPD_FPlId = BZd_FplId And FPD_DFLp=?) As FPD_Numer \r\n                            From cdn.BnkZdarzenia Where BZd_Kwota > 0 And BZd_DokumentTyp=1 And BZd_DokumentId = ?";

                ((_Command)command).CommandText = sql;

                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@DFLp", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 4, (object)CDrukarkaFiskalnaEx.get_NrLp));

                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrnId1", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)this.dokumentID));
            }
            else
            {
                // Otherwise payments are summed per form and currency over several documents: this
                // one, its 305 documents, and its 314 documents linked by TrN_FaId, by
                // TrN_RelTrNId, or through the first 306 document pointing at it. The six ?
                // markers take TrnId1 (for @RelWZId), DFLp, then TrnId2 to TrnId5, matching the
                // append order below.
                sql =
                    @"DECLARE @RelWZId BIGINT; 
                    SELECT @RelWZId = (SELECT TOP 1 TrN_TrNId FROM cdn.TraNag WHERE TrN_TypDokumentu=306 And TrN_FaID=?); 

                    Select BZd_FplId, 
                    IsNull( (Select IsNull(FPD_Numer, -1) From Cdn.FormyPlatnosciDF Where FPD_FPlId = BZd_FplId And FPD_DFLp=?), -1) As FPD_Numer 
                    ,BZd_Waluta, Sum(BZd_KwotaSys) As BZd_KwotaSys, Sum(BZd_Kwota) As BZd_Kwota 
                    From cdn.BnkZdarzenia Join cdn.TraNag on TrN_TrnId = BZd_DokumentId And BZd_DokumentTyp IN (1, 101, 102)
                    Where BZd_Kwota > 0 And TrN_TrnId IN (
                        SELECT ?
                        UNION ALL
                        SELECT TrN_TrNId 
                        FROM cdn.TraNag 
                        WHERE TrN_TypDokumentu=305 And TrN_FaId=?
                        UNION ALL
                        SELECT TrN_TrNId 
                        FROM cdn.TraNag 
                        WHERE TrN_TypDokumentu=314 And TrN_Bufor=0 And TrN_Korekta=0 And TrN_FaId=?
                        UNION ALL
                        SELECT TrN_TrNId 
                        FROM cdn.TraNag 
                        WHERE TrN_TypDokumentu=314 And TrN_Bufor=0 And TrN_Korekta=0 And TrN_RelTrNId=?
                        UNION ALL
                        SELECT TrN_TrNId 
                        FROM cdn.TraNag 
                        WHERE TrN_TypDokumentu=314 And TrN_Bufor=0 And TrN_Korekta=0 And TrN_RelTrNId=@RelWZId
                    )
                    Group By Bzd_FplId, BZd_Waluta";

                ((_Command)command).CommandText = sql;

                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrnId1", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)this.dokumentID));
                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@DFLp", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 4, (object)CDrukarkaFiskalnaEx.get_NrLp));
                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrnId2", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)this.dokumentID));
                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrnId3", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)this.dokumentID));
                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrnId4", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)this.dokumentID));
                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrnId5", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)this.dokumentID));
            }

            object recId;
            object parametry = Type.Missing;
            // Passing Type.Missing makes the command use the Parameters collection appended above.
            Recordset recordset = ((_Command)command).Execute(out recId, ref parametry, (int)ExecuteOptionEnum.adOptionUnspecified);

            // Starts from the system-advance amount. For drivers not matched by the DriverName
            // check below, it is dropped once payment rows exist, so only the rows' own amounts
            // count.
            pozostalaKwotaDoWydrukowania = zaliczkaSystemowa;

            if (recordset != null)
            {
                if (!((_Recordset)recordset).EOF || !((_Recordset)recordset).BOF)
                {
                    if (!CDrukarkaFiskalnaEx.DriverName.Contains("dalnerix:msp:novitus"))
                        pozostalaKwotaDoWydrukowania = 0;

                    ((_Recordset)recordset).MoveFirst();
                    // This first pass only validates. A row whose form is -1, or whose form has no
                    // GetPayment name, ends the method before any payment is added.
                    while (!((_Recordset)recordset).EOF)
                    {
                        formaId = GetLongNumericValue("FPD_Numer", recordset);
                        if (formaId == -1)
                        {
                            return;
                        }

                        if (String.IsNullOrEmpty(CDrukarkaFiskalnaEx.GetPayment((int)formaId)))
                        {
                            return;
                        }

                        pozostalaKwotaDoWydrukowania += GetDoubleNumericValue("BZd_KwotaSys", recordset);

                        ((_Recordset)recordset).MoveNext();
                    }

                    // A zero total falls back to zaliczkaSystemowa.
                    if (pozostalaKwotaDoWydrukowania == 0)
                    {
                        pozostalaKwotaDoWydrukowania = zaliczkaSystemowa;
                    }

                    // Recomputes iloscZaliczki in preview mode. With deposits enabled, the result
                    // includes their value from DodajZwroty, and this is the value Close later
                    // receives.
                    WyliczSystemowaZaliczke();

                    // Both sides are compared in thousandths after rounding: 99.9996 and 100.0
                    // both become 100000 and payments are printed, while 99.99 against 100.00
                    // returns without payments.
                    if (Math.Round(pozostalaKwotaDoWydrukowania * 1000d) < Math.Round(iloscZaliczki * 1000d))
                    {
                        return;
                    }

                    ((_Recordset)recordset).MoveFirst();
                    // The second pass adds each row. For the matched driver, the row whose form
                    // equals the advance's form also carries zaliczkaSystemowa in the system
                    // amount. A foreign-currency row with that form gets the advance added to its
                    // currency amount for any driver.
                    while (!((_Recordset)recordset).EOF)
                    {
                        formaId = GetLongNumericValue("FPD_Numer", recordset);
                        kwotaFp = this.GetDoubleNumericValue("BZd_KwotaSys", recordset);
                        if (formaId == kwotaZaliczkiSytemowejFormaPlatnosciId && CDrukarkaFiskalnaEx.DriverName.Contains("dalnerix:msp:novitus"))
                        {
                            kwotaFp = kwotaFp + zaliczkaSystemowa;
                        }
                        kwotaSystem = kwotaFp;
                        // A currency id of 0 or 1 means no currency text. Otherwise the text is
                        // the row amount right-aligned in ten characters, followed by the currency
                        // symbol.
                        if (this.PobierzSymbolisig(this.GetStringValue("BZd_Waluta", recordset)) <= 1)
                        {
                            kwotaWaluta = "";
                        }
                        else
                        {
                            kwotaFp = this.GetDoubleNumericValue("BZd_Kwota", recordset);
                            if (formaId == kwotaZaliczkiSytemowejFormaPlatnosciId)
                            {
                                kwotaFp = kwotaFp + zaliczkaSystemowa;
                            }
                            kwotaWaluta = string.Format(numberTemplate, "{0,10:0.00}", kwotaFp) + " " + this.GetStringValue("BZd_Waluta", recordset);
                        }
                        // For drivers whose name starts with this prefix, except the one exact
                        // name excluded, the third AddPayment argument carries the payment form
                        // name from cdn.FormyPlatnosci instead of currency text.
                        if (CDrukarkaFiskalnaEx.DriverName.StartsWith("dalnerix:msp:elzab") && CDrukarkaFiskalnaEx.DriverName != "dalnerix:msp:elzab:online")
                        {
                            kwotaWaluta = "";
                            sql = "SELECT FPl_Nazwa FROM Cdn.FormyPlatnosci Where FPl_FPlId =" + this.GetLongNumericValue("BZd_FplId", recordset).ToString();
                            Recordset rst = ((_Connection)this.db1Cnn).Execute(sql, out recId, (int)CommandTypeEnum.adCmdText);
                            if (!((_Recordset)rst).EOF || !((_Recordset)rst).BOF)
                            {
                                kwotaWaluta = ((_Recordset)rst).Fields[(object)"FPl_Nazwa"].Value.ToString();
                            }
                            ((_Recordset)rst).Close();
                        }
                        CDrukarkaFiskalnaEx.AddPayment(formaId, kwotaSystem, kwotaWaluta);
                        ((_Recordset)recordset).MoveNext();
                    }
                    ((_Recordset)recordset).Close();
                }
            }
        }


        /// <summary>
        /// Printing pass, run inside raw_Fiskalizuj's handler once the interface has started. It
        /// must open the document, then add items, then payments, and only then close it;
        /// CDrukarkaFiskalnaEx receives the calls in exactly that order.
        /// </summary>
        private void WykonajFiskalizacje()
        {
            // Operation log entry. The full number goes through DbString without outer quotes
            // because the format string already supplies them.
            object recId;
            ((_Connection)this.db1Cnn).Execute(string.Format("[CDN].[RejestrOperacjiDodaj] @ObiektTyp={0}, @ObiektSubTyp=0, @ObiektID={1}, @ObiektNazwa ='{2}', @OperacjaTyp={3}, @Opis = ''", this.GetLongNumericValue("TrN_TypDokumentu", this.traNag), this.dokumentID, this.DbString(this.GetStringValue("TrN_NumerPelny", this.traNag), false), (int)OperacjaTypEnum.PrintFiscal), out recId, 128);
            this.isInvoice = false;
            // The document is marked before any printing, so a later failure leaves TrN_Fiskalna
            // at 1 with the error code stored by the handler.
            if (this.GetLongNumericValue("TrN_Fiskalna", this.traNag) != 1L)
                ((_Connection)this.db1Cnn).Execute(" Update cdn.TraNag Set TrN_Fiskalna = 1 Where (TrN_TrNId = " + this.dokumentID.ToString() + ") OR ((TrN_TypDokumentu=305 OR TrN_TypDokumentu=306) And TrN_FaId = " + this.dokumentID.ToString() + ")", out recId, 128);
            // Invoice mode needs DFDrukujFaktureVat to parse as a non-zero integer and the
            // document type to be 302; text that does not parse counts as 0.
            string drukujFakture = this.konfigAPI.get_Value("DFDrukujFaktureVat");
            int drukujFaktureWartosc = 0;
            int.TryParse(drukujFakture, out drukujFaktureWartosc);
            this.isInvoice = drukujFaktureWartosc != 0;
            this.isInvoice &= this.GetLongNumericValue("TrN_TypDokumentu", this.traNag) == 302L;
            // Buyer data and the receipt NIP come from this fresh full row of cdn.TraNag, not from
            // traNag.
            string sqlNaglowek = "SELECT * FROM cdn.TraNag WHERE TrN_TrNId =" + this.dokumentID.ToString();
            Recordset rst = ((_Connection)this.db1Cnn).Execute(sqlNaglowek, out recId, 1);
            if (rst == null || ((_Recordset)rst).EOF && ((_Recordset)rst).BOF)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_NiePowiodloSieOdczytanieDanychZBD));
            if (isInvoice)
            {
                string numer = this.GetStringValue("TrN_NumerPelny", rst);
                string ms = this.konfigAPI.get_Value("DFNrSkroconyFa");
                int numerSkrocony = 0;
                int.TryParse(ms, out numerSkrocony);
                // Builds a shortened number by aligning the '/'-separated parts of TrN_NumerPelny
                // with the lowercased tokens of the DDf_Numeracja pattern; "@brak" tokens are
                // dropped from the pattern first.
                if (numerSkrocony != 0)
                {
                    string definicjaId = this.GetStringValue("TrN_DDfId", rst);
                    string sqlNumeracja = "SELECT [DDf_Numeracja] FROM [CDN].[DokDefinicje]  WHERE [DDf_DDfID] =" + definicjaId;
                    string numeracja = this.ExecAndReturnValue("DDf_Numeracja", sqlNumeracja, false, false).ToString();
                    List<string> elementyNumeracji = new List<string>();
                    foreach (string element in numeracja.Split('/'))
                    {
                        if (!(element.ToLower() == "@brak"))
                            elementyNumeracji.Add(element.ToLower());
                    }
                    List<string> elementyNumeru = numer.Split('/').ToList<string>();
                    bool jestSymbol = false;
                    for (int index = 0; index < elementyNumeracji.Count; ++index)
                    {
                        if (elementyNumeracji[index] == "@symbol")
                            jestSymbol = true;
                    }
                    // @numer and @numers parts lose leading zeros through int.Parse, which throws
                    // on a non-numeric part. @symbol parts are blanked, and when the pattern has
                    // no @symbol a literal "fs" token blanks its part. Example: pattern
                    // "@symbol/@numer" and number "FS/0012" give the parts "" and "12".
                    for (int index = 0; index < elementyNumeracji.Count; ++index)
                    {
                        if (elementyNumeracji[index] == "@numers" || elementyNumeracji[index] == "@numer")
                        {
                            elementyNumeru[index] = int.Parse(elementyNumeru[index]).ToString();
                        }
                        if (elementyNumeracji[index] == "@symbol")
                            elementyNumeru[index] = "";
                        if (!jestSymbol && elementyNumeracji[index] == "fs")
                            elementyNumeru[index] = "";
                    }
                    bool skrocRok = false;
                    int dlugosc = 0;
                    // Measures the parts as if joined with '/' and skipping empty ones: "ABC" and
                    // "12" give 3 + 1 + 2 = 6.
                    foreach (string element in elementyNumeru)
                    {
                        if (element.Length > 0 && dlugosc > 0)
                            ++dlugosc;
                        dlugosc += element.Length;
                    }
                    if (dlugosc > 15)
                        skrocRok = true;
                    // Above 15 characters, each @rok_kal part keeps only its third and fourth
                    // characters, so a four-digit year keeps its last two digits.
                    if (skrocRok)
                    {
                        for (int index = 0; index < elementyNumeracji.Count; ++index)
                        {
                            if (elementyNumeracji[index] == "@rok_kal")
                                elementyNumeru[index] = elementyNumeru[index].Substring(2, 2);
                        }
                    }
                    // Rejoins the non-empty parts with '/', so blanked parts leave no empty
                    // segments: "" and "12" give "12".
                    numer = "";
                    foreach (string element in elementyNumeru)
                    {
                        if (numer.Length > 0 && element.Length > 0)
                            numer += "/";
                        if (element.Length > 0)
                            numer += element;
                    }
                }

                // Applies to both full and shortened numbers; the exception propagates to
                // raw_Fiskalizuj's handler.
                if (numer.Length > 15)
                {
                    throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_BladNrFakturyMax15Znakow));
                }
                var podNipE = this.GetStringValue("TrN_PodNipE", rst);
                var podNazwa1 = this.GetStringValue("TrN_PodNazwa1", rst);
                // The street line is street plus house number, followed by " / " and the flat
                // number when one is set.
                var podUlica = this.GetStringValue("TrN_PodUlica", rst) + " " + this.GetStringValue("TrN_PodNrDomu", rst);
                var podMieszkanie = this.GetStringValue("TrN_PodNrLokalu", rst);
                if (!string.IsNullOrEmpty(podMieszkanie))
                {
                    podUlica = podUlica + " / " + podMieszkanie;
                }
                var podPlcP = this.GetStringValue("TrN_PodPoczta", rst);
                var podMiasto = this.GetStringValue("TrN_PodMiasto", rst);
                // The postal line is postal code plus post office, followed by " , " and the city
                // only when post office and city differ after trimming and upper-casing.
                var podPlc = this.GetStringValue("TrN_PodKodPocztowy", rst) + " " + podPlcP;
                if (podPlcP.ToUpper().Trim() != podMiasto.ToUpper().Trim())
                {
                    podPlc = podPlc + " , " + podMiasto;
                }
                var podNazwa2 = this.GetStringValue("TrN_PodNazwa2", rst);
                var podNazwa3 = this.GetStringValue("TrN_PodNazwa3", rst);
                var odebral = this.GetStringValue("TrN_Odebral", rst);
                // An empty receiver becomes a single space before it reaches OpenNewInvoice.
                if (String.IsNullOrEmpty(odebral))
                    odebral = " ";
                var zaplata = "";

                string sql =
                   "Select IsNull(FPD_Numer, -1) As FormaId From Cdn.FormyPlatnosciDF Where FPD_FPlId = " +
                   this.GetLongNumericValue("TrN_FplId", this.traNag).ToString() + " And FPD_DFLp = " + CDrukarkaFiskalnaEx.get_NrLp.ToString();

                // The payment text stays empty unless TrN_FplId maps to a printer form that is not
                // -1 and that GetPayment names.
                long formaId = (long)(double)ExecAndReturnValue("FormaId", sql, false, true);
                if (formaId != -1)
                {
                    zaplata = CDrukarkaFiskalnaEx.GetPayment((int)formaId);
                    if (String.IsNullOrEmpty(zaplata))
                        zaplata = "";
                }
                // Any value that is not a DateTime becomes DateTime.MinValue.
                object termin = ((_Recordset)rst).Fields[(object)"TrN_Termin"].Value;
                if (termin == null || termin == DBNull.Value || !(termin is DateTime))
                    termin = DateTime.MinValue;
                DateTime terminPlatnosci = (DateTime)termin;
                var osObslugujacaEWP = ((IParametryOperatora)this.login.OperatorParam).Nazwisko;
                // The buyer block is always five lines in this order: name 1, street line, postal
                // line, name 2, name 3.
                CDrukarkaFiskalnaEx.OpenNewInvoice(1, numer, new string[5]
                {
          podNazwa1,
          podUlica,
          podPlc,
          podNazwa2,
          podNazwa3
                }, podNipE, terminPlatnosci, zaplata, odebral, osObslugujacaEWP);
            }
            else
            {
                // The receipt carries the buyer NIP only when DFDrukujNip is set and non-zero.
                // Unlike DFDrukujFaktureVat it goes through Convert.ToInt32, so non-numeric text
                // throws.
                string nip = "";
                string drukujNip = this.konfigAPI.get_Value("DFDrukujNip");
                if (!string.IsNullOrEmpty(drukujNip) && Convert.ToInt32(drukujNip) != 0)
                    nip = this.GetStringValue("TrN_PodNipE", rst);
                CDrukarkaFiskalnaEx.OpenNewReceipt(this.GetStringValue("TrN_NumerPelny", this.traNag), nip);
            }
            // Same branch order as WyliczSystemowaZaliczke, now printing. Rodzaj 302200 prints
            // advance rows by VAT, rozliczajZaliczki false prints grouped settlement rows, and
            // otherwise item lines are printed followed by deposits.
            this.iloscZaliczki = 0.0;
            if (this.GetLongNumericValue("TrN_Rodzaj", this.traNag) == 302200)
                this.DodajZaliczkeFakturowe(false);
            else if (!this.rozliczajZaliczki)
                this.DodajZaliczkeSimple(false);
            else
            {
                this.DodajPozycjeWgElementow(false);
                this.DodajZwroty(false);
            }
            // This call may rerun the preview pass and overwrite iloscZaliczki before Close reads
            // it.
            this.SprawdzCzyWydrukowacPlatnosci();
            if (this.isInvoice)
                CDrukarkaFiskalnaEx.CloseInvoice(this.iloscZaliczki);
            else
                CDrukarkaFiskalnaEx.CloseReceipt(this.iloscZaliczki);
            // Success stores NULL in TrN_FiskalnaErr.
            this.ZapiszBladFiskalizacji(0);
        }

        /// <summary>
        /// Preview counterpart of the item step: computes iloscZaliczki without printing, using the
        /// same branch order as WykonajFiskalizacje so that both passes pick the same method.
        /// </summary>
        private void WyliczSystemowaZaliczke()
        {
            this.iloscZaliczki = 0.0;
            if (this.GetLongNumericValue("TrN_Rodzaj", this.traNag) == 302200)
            {
                this.DodajZaliczkeFakturowe(true);
                return;
            }

            if (!this.rozliczajZaliczki)
            {
                this.DodajZaliczkeSimple(true);
                return;
            }

            this.DodajPozycjeWgElementow(true);
            this.DodajZwroty(true);
        }

        /// <summary>
        /// Reads VAT rows from cdn.TraVat; with none, it returns without touching iloscZaliczki.
        /// Otherwise iloscZaliczki becomes TrN_RazemBruttoWal, and print mode sends each row as one
        /// piece priced at net plus VAT, e.g. net 100 and VAT 23 print at 123. Zero rows are
        /// skipped.
        /// </summary>
        private void DodajZaliczkeFakturowe(bool podglad)
        {
            string sql =
                "Select TrV_Stawka, TrV_Flaga, TrV_Netto, TrV_Vat " +
                "From cdn.TraVat " +
                "Where TrV_TrNId = " + dokumentID.ToString();

            object recId;
            Recordset rst = ((_Connection)db1Cnn).Execute(sql, out recId, (int)CommandTypeEnum.adCmdText);
            if (rst == null || (((_Recordset)rst).EOF && ((_Recordset)rst).BOF))
            {
                return;
            }

            // iloscZaliczki is the header's TrN_RazemBruttoWal, not a sum of the VAT rows.
            iloscZaliczki = GetDoubleNumericValue("TrN_RazemBruttoWal", traNag);

            if (podglad)
            {
                return;
            }

            ((_Recordset)rst).MoveFirst();
            while (!((_Recordset)rst).EOF)
            {
                string stawkaStr;
                double stawka = this.GetDoubleNumericValue("TrV_Stawka", rst);
                long flaga = this.GetLongNumericValue("TrV_Flaga", rst);
                stawkaStr = "Zaliczka stawka " + GetStawkaStr(stawka, flaga);

                decimal ilosc;
                string jm;
                ilosc = 1;
                jm = "szt.";
                double vat = this.GetDoubleNumericValue("TrV_Vat", rst);
                double netto = this.GetDoubleNumericValue("TrV_Netto", rst);
                netto = netto + vat;
                double wartosc = netto;
                if (wartosc != 0)
                {
                    CDrukarkaFiskalnaEx.PrintItem(stawkaStr, ilosc, jm, netto, stawka, flaga, wartosc);
                }

                ((_Recordset)rst).MoveNext();
            }
            ((_Recordset)rst).Close();
        }

        /// <summary>
        /// Groups cdn.TraVat by rate and flag, valuing each group at Sum(net+VAT). iloscZaliczki is
        /// reset, then set to TrN_RazemBruttoWal when rows exist.
        /// </summary>
        private void DodajZaliczkeSimple(bool podglad)
        {
            iloscZaliczki = 0;

            string stawkaStr;
            object recId;
            string sql = "Select TrV_Stawka, TrV_Flaga, Sum(TrV_Netto + TrV_Vat) As Wartosc From cdn.TraVat Where TrV_TrNId = " + dokumentID.ToString() + " Group by TrV_Stawka, TrV_Flaga";

            Recordset recordset = ((_Connection)db1Cnn).Execute(sql, out recId, (int)CommandTypeEnum.adCmdText);
            if (recordset == null || (((_Recordset)recordset).EOF && ((_Recordset)recordset).BOF))
                return;

            iloscZaliczki = GetDoubleNumericValue("TrN_RazemBruttoWal", traNag);

            double val;
            double stawka;
            long flaga;
            // Preview only checks signs. The first negative group stores error -5 and throws a
            // warning naming its rate; when rozliczajZaliczki is false this first happens in
            // SprawdzWstepnie, before the printer starts.
            if (podglad)
            {
                ((_Recordset)recordset).MoveFirst();
                while (!((_Recordset)recordset).EOF)
                {
                    val = GetDoubleNumericValue("Wartosc", recordset);
                    if (val < 0)
                    {
                        stawka = GetDoubleNumericValue("TrV_Stawka", recordset);
                        flaga = GetLongNumericValue("TrV_Flaga", recordset);
                        stawkaStr = "Rozliczenie zal. " + GetStawkaStr(stawka, flaga);
                        ZapiszBladFiskalizacji(-5);
                        throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieOstrzezenieWykonaniaRaportu, new MessageParameter("Opis", string.Format(Resources.Fiskalizacja_WartoscPozycjiMniejszaNizZero, (object)stawkaStr)));
                    }
                    else
                        ((_Recordset)recordset).MoveNext();
                }
                return;
            }

            ((_Recordset)recordset).MoveFirst();
            // Print mode emits one settlement row per group with a non-zero value, quantity 1 and
            // unit "szt.".
            while (!((_Recordset)recordset).EOF)
            {
                stawka = GetDoubleNumericValue("TrV_Stawka", recordset);
                flaga = GetLongNumericValue("TrV_Flaga", recordset);
                stawkaStr = "Rozliczenie zal. " + GetStawkaStr(stawka, flaga);

                decimal ilosc2;
                string jm;
                ilosc2 = 1;
                jm = "szt.";
                val = GetDoubleNumericValue("Wartosc", recordset);
                double wartosc = val;
                if (val != 0)
                    CDrukarkaFiskalnaEx.PrintItem(stawkaStr, ilosc2, jm, val, stawka, flaga, wartosc);
                ((_Recordset)recordset).MoveNext();
            }

            ((_Recordset)recordset).Close();
        }

        /// <summary>
        /// Walks all non-deposit lines from the first and adds each TrE_WartoscBruttoWal to
        /// iloscZaliczki in both modes. Print mode sends only lines with a non-zero value, using
        /// TrE_CenaWWD as the price. The recordset is left at EOF.
        /// </summary>
        private void DodajPozycjeWgElementow(bool podglad)
        {
            iloscZaliczki = 0;

            ((_Recordset)recordsetPozycjeFaktury).MoveFirst();
            while (!((_Recordset)recordsetPozycjeFaktury).EOF)
            {
                string titleStr = this.GetStringValue("TrE_TwrNazwa", recordsetPozycjeFaktury);
                string jmStr = this.GetStringValue("TrE_JM", recordsetPozycjeFaktury);
                decimal qtyVal = this.GetDecimalValue("TrE_IloscJM", recordsetPozycjeFaktury);
                double vatValue = this.GetDoubleNumericValue("TrE_CenaWWD", recordsetPozycjeFaktury);
                double stawkaValue = this.GetDoubleNumericValue("TrE_Stawka", recordsetPozycjeFaktury);
                long flagaValue = this.GetLongNumericValue("TrE_Flaga", recordsetPozycjeFaktury);
                double wartoscValue = this.GetDoubleNumericValue("TrE_WartoscBruttoWal", recordsetPozycjeFaktury);
                iloscZaliczki += wartoscValue;
                if (!podglad && wartoscValue != 0)
                {
                    CDrukarkaFiskalnaEx.PrintItem(titleStr, qtyVal, jmStr, vatValue, stawkaValue, flagaValue, wartoscValue);
                }

                ((_Recordset)recordsetPozycjeFaktury).MoveNext();
            }
        }

        /// <summary>
        /// Deposits are skipped for invoices, when DFOpakowania is 0, and for Rodzaj 302090; the
        /// payment logic also leaves deposits out in exactly these cases.
        /// </summary>
        private void DodajZwroty(bool podglad)
        {
            if (isInvoice)
            {
                return;
            }

            if (PobierzWartoscOpcjiKonfiguracji("DFOpakowania") == 0)
            {
                return;
            }

            if (302090L == GetLongNumericValue("TrN_Rodzaj", traNag))
            {
                return;
            }

            string idKat;
            long ilosc;
            double cena;

            // NazwaFiskalnaDrukarka is read as a long, so an empty option means 0 and fiscal names
            // are not used.
            long nazwaFiskalna = PobierzWartoscOpcjiKonfiguracjiLong("NazwaFiskalnaDrukarka");
            var uzywajNazwFiskalnych = nazwaFiskalna == 1;
            string nazwa;
            string sql;

            // Selects the deposit lines (TrE_Kaucja 1 or 3) of this document, plus all lines of
            // non-buffered, non-correction 314 documents linked by TrN_FaId, by TrN_RelTrNId, or
            // to the first 306 document pointing at this one.
            sql =
               "select TwR_NumerKat, TrE_IloscJM, TrE_CenaWWD, Twr_Nazwa, Twr_NazwaFiskalna " +
               "from cdn.TraElem " +
               "join cdn.Towary on TrE_TwrId = TwR_TwRId " +
               "where (TrE_Kaucja = 1 or TrE_Kaucja = 3) and TrE_TrNId = " + dokumentID.ToString() +

               " union all " +

               "select TwR_NumerKat, TrE_IloscJM, TrE_CenaWWD, Twr_Nazwa, Twr_NazwaFiskalna " +
               " from cdn.TraNag " +
               "join cdn.TraElem on TrN_TrnId = TrE_TrNId " +
               "join cdn.Towary on TrE_TwrId = TwR_TwRId " +
               "where TrN_TypDokumentu=314 And TrN_Bufor=0 And TrN_Korekta=0 And (TrN_FaId = " + dokumentID.ToString() + " or TrN_RelTrNId = " + dokumentID.ToString() +
               " or TrN_RelTrNId = (SELECT TOP 1 TrN_TrNId FROM cdn.TraNag WHERE TrN_TypDokumentu=306 And TrN_FaID= " + dokumentID.ToString() + "))";

            object recId;
            Recordset rst = ((_Connection)db1Cnn).Execute(sql, out recId, (int)CommandTypeEnum.adCmdText);
            if (rst == null || (((_Recordset)rst).EOF && ((_Recordset)rst).BOF))
            {
                return;
            }

            ((_Recordset)rst).MoveFirst();
            while (!((_Recordset)rst).EOF)
            {
                long categoryId = 0;

                var nazwafiskalnaTowaru = GetStringValue("Twr_NazwaFiskalna", rst);

                // The fiscal name wins only when NazwaFiskalnaDrukarka is 1 and Twr_NazwaFiskalna
                // is not blank.
                if (uzywajNazwFiskalnych && !string.IsNullOrWhiteSpace(nazwafiskalnaTowaru))
                    nazwa = nazwafiskalnaTowaru;
                else
                    nazwa = GetStringValue("TwR_Nazwa", rst);

                idKat = GetStringValue("TwR_NumerKat", rst);

                // TwR_NumerKat becomes the category only when it is an integer from 1 to 127: "5"
                // gives 5, while "200" or "A1" give 0.
                if (CzyLiczba(idKat))
                {
                    categoryId = Convert.ToInt64(idKat);
                }

                if (categoryId < 1 || categoryId > 127)
                {
                    categoryId = 0;
                }

                // The quantity is truncated to a whole number, so 2.7 becomes 2, both for the
                // preview total and for AddDeposit.
                ilosc = (long)GetDoubleNumericValue("TrE_IloscJM", rst);
                cena = GetDoubleNumericValue("TrE_CenaWWD", rst);

                if (podglad)
                {
                    // Preview adds quantity times price to iloscZaliczki on top of what the item
                    // lines accumulated, e.g. 3 × 0.50 adds 1.50.
                    iloscZaliczki += (ilosc * cena);
                }
                else
                {
                    CDrukarkaFiskalnaEx.AddDeposit(categoryId, ilosc, cena, nazwa);
                }
                ((_Recordset)rst).MoveNext();
            }

            ((_Recordset)rst).Close();
        }

        /// <summary>
        /// Decides whether payments may be printed and how much deposit value they must absorb.
        /// False means skip payments: either DFFormyPlatnosci is 0, or a deposit amount needs
        /// settling but the form maps to -1. True with 0 and -1 means no deposit adjustment. True
        /// with values gives the deposit total in wartoscWaluta and the form it is added to.
        /// </summary>
        private bool WyliczSystemowaZaliczkeDoPlatnosci(out double wartoscWaluta, out System.Int64 formaPlatnosciId)
        {
            wartoscWaluta = 0;
            formaPlatnosciId = -1;

            if (PobierzWartoscOpcjiKonfiguracji("DFFormyPlatnosci") == 0)
                return false;

            // With deposits off, or for Rodzaj 302090, payments proceed without any deposit
            // amount.
            if (PobierzWartoscOpcjiKonfiguracji("DFOpakowania") == 0)
                return true;

            if (302090L == GetLongNumericValue("TrN_Rodzaj", traNag))
                return true;

            double wartoscZaliczkiSystemowej = 0;
            // Deposit total is quantity × price over this document's deposit lines and over the
            // lines of linked 314 documents. The four ? markers are filled by TrNId1 to TrNId4 in
            // order. A Sum over no rows is NULL, which reads as 0.
            string sql =
                @"DECLARE @RelWZId BIGINT; 
                            SELECT @RelWZId = (SELECT TOP 1 TrN_TrNId FROM cdn.TraNag WHERE TrN_TypDokumentu=306 And TrN_FaID=?); 
                            Select Wartosc = Sum(TrE_IloscJM * TrE_CenaWWD) 
                            From (
                                Select TrE_IloscJM, TrE_CenaWWD
                                From cdn.TraElem
                                Where TrE_TrNId=? AND TrE_Kaucja IN (1, 3)
                                UNION ALL
                                Select TrE_IloscJM, TrE_CenaWWD
                                From cdn.TraNag Join cdn.TraElem on TrN_TrnId = TrE_TrNId
                                Where TrN_TypDokumentu=314 And TrN_Bufor=0 And TrN_Korekta=0 And TrN_FaId=?
                                UNION ALL
                                Select TrE_IloscJM, TrE_CenaWWD
                                From cdn.TraNag Join cdn.TraElem on TrN_TrnId = TrE_TrNId
                                Where TrN_TypDokumentu=314 And TrN_Bufor=0 And TrN_Korekta=0 And TrN_RelTrNId IN (?, @RelWZId)
                            ) AS Combined";

            Command command = new CommandClass();
            ((_Command)command).ActiveConnection = db1Cnn;
            ((_Command)command).CommandText = sql;
            ((_Command)command).CommandType = CommandTypeEnum.adCmdText;
            ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrNId1", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)dokumentID));
            ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrNId2", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)dokumentID));
            ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrNId3", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)dokumentID));
            ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrNId4", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)dokumentID));
            object recId;
            object parametry = Type.Missing;
            Recordset recordset = ((_Command)command).Execute(out recId, ref parametry, (int)ExecuteOptionEnum.adOptionUnspecified);
            ((_Recordset)recordset).MoveFirst();
            // An aggregate query returns a single row, so only that row is read.
            if (!((_Recordset)recordset).EOF)
                wartoscZaliczkiSystemowej = GetDoubleNumericValue("Wartosc", recordset);
            ((_Recordset)recordset).Close();

            // Positive payments recorded against linked 314 documents; three ? markers take the
            // three parameters in order.
            sql =
                @"DECLARE @RelWZId BIGINT; 
                        SELECT @RelWZId = (SELECT TOP 1 TrN_TrNId FROM cdn.TraNag WHERE TrN_TypDokumentu=306 And TrN_FaID=?)
                        Select Wartosc=IsNull(Sum(BZd_KwotaSys),0) 
                        From (
                            Select BZd_KwotaSys From cdn.BnkZdarzenia 
                            join cdn.TraNag  on TrN_TrnId = BZd_DokumentId 
                            where 
                            BZd_Kwota > 0 AND TrN_FaId=? And TrN_TypDokumentu=314 And TrN_Bufor=0 And TrN_Korekta=0  
                            UNION ALL
                            Select BZd_KwotaSys From cdn.BnkZdarzenia 
                            join cdn.TraNag  on TrN_TrnId = BZd_DokumentId 
                            where 
                            BZd_Kwota > 0 AND TrN_RelTrNId IN (?, @RelWZId ) And TrN_TypDokumentu=314 And TrN_Bufor=0 And TrN_Korekta=0 
                        ) AS Combined";

            command = new CommandClass();
            ((_Command)command).ActiveConnection = db1Cnn;
            ((_Command)command).CommandText = sql;
            ((_Command)command).CommandType = CommandTypeEnum.adCmdText;
            ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrNId1", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)dokumentID));
            ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrNId2", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)dokumentID));
            ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrNId3", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)dokumentID));
            parametry = Type.Missing;
            recordset = ((_Command)command).Execute(out recId, ref parametry, (int)ExecuteOptionEnum.adOptionUnspecified);
            double opakowaniaWNotachWartosc = 0;
            ((_Recordset)recordset).MoveFirst();
            if (!((_Recordset)recordset).EOF)
                opakowaniaWNotachWartosc = GetDoubleNumericValue("Wartosc", recordset);
            ((_Recordset)recordset).Close();

            double wartoscDoRozliczenia = opakowaniaWNotachWartosc;
            // With no such payments, the surplus is this document's own positive payments minus
            // TrN_RazemBrutto, e.g. 105 paid on a total of 100 leaves 5.
            if (wartoscDoRozliczenia == 0)
            {
                sql =
                "Select\tWartosc=IsNull(Sum(BZd_KwotaSys),0) " +
                "From cdn.BnkZdarzenia " +
                "join cdn.TraNag  on TrN_TrnId = BZd_DokumentId " +
                "where " +
                "BZd_Kwota > 0 And TrN_TrNId=?";

                command = new CommandClass();
                ((_Command)command).ActiveConnection = db1Cnn;
                ((_Command)command).CommandText = sql;
                ((_Command)command).CommandType = CommandTypeEnum.adCmdText;
                ((_Command)command).Parameters.Append(((_Command)command).CreateParameter("@TrNId", DataTypeEnum.adBigInt, ParameterDirectionEnum.adParamInput, 8, (object)dokumentID));
                parametry = Type.Missing;
                recordset = ((_Command)command).Execute(out recId, ref parametry, (int)ExecuteOptionEnum.adOptionUnspecified);
                wartoscDoRozliczenia = 0;
                ((_Recordset)recordset).MoveFirst();
                if (!((_Recordset)recordset).EOF)
                    wartoscDoRozliczenia = GetDoubleNumericValue("Wartosc", recordset);
                ((_Recordset)recordset).Close();

                double wartoscDokumentu = GetDoubleNumericValue("TrN_RazemBrutto", traNag);
                wartoscDoRozliczenia = wartoscDoRozliczenia - wartoscDokumentu;
            }

            // Example with a deposit total of 10: a surplus of 5 returns the total and its form so
            // the caller adds it to that payment, while a surplus of 10 or more, or a negative
            // one, needs no adjustment.
            if (wartoscDoRozliczenia < 0 || wartoscDoRozliczenia >= wartoscZaliczkiSystemowej)
                return true;

            wartoscWaluta = wartoscZaliczkiSystemowej;
            formaPlatnosciId = PobierzFormePlatnosci();

            if (formaPlatnosciId > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Writes the outcome to the document and to its 305/306 documents linked by TrN_FaId.
        /// TrN_Fiskalna is always set to 1, and TrN_FiskalnaErr gets the code, with 0 stored as
        /// NULL. Called with 0 on success, and with printer numbers, 9999, -4 or -5 on failure.
        /// </summary>
        private void ZapiszBladFiskalizacji(long numer)
        {
            string kod;
            if (numer == 0L)
                kod = "NULL";
            else
                kod = numer.ToString();
            object recId;
            ((_Connection)this.db1Cnn).Execute(" Update cdn.TraNag Set TrN_Fiskalna=1, TrN_FiskalnaErr = " + kod + " Where (TrN_TrNId = " + this.dokumentID.ToString() + ") OR ((TrN_TypDokumentu=305 OR TrN_TypDokumentu=306) And TrN_FaId = " + this.dokumentID.ToString() + ")", out recId, 1);
        }

        /// <summary>
        /// Loads the run's state from db1Cnn: first the header through CDN.TraNagDlaFiskalizacji
        /// with the operator id, then the line recordset kept open in recordsetPozycjeFaktury. A
        /// throw here stops raw_Fiskalizuj before the checks and before any status is written.
        /// </summary>
        private void PobierzDaneNaglowka()
        {
            if (this.dokumentID == 0L)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_IDDokumentuRowneZero));
            string sql = "exec CDN.TraNagDlaFiskalizacji " + this.dokumentID.ToString() + "," + this.login.OperatorID.ToString();
            this.traNag = (Recordset)null;
            object recId;
            this.traNag = ((_Connection)this.db1Cnn).Execute(sql, out recId, 1);
            if (this.traNag == null || ((_Recordset)this.traNag).EOF && ((_Recordset)this.traNag).BOF)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_NiePowiodloSieOdczytanieDanychZBD));
            // A non-empty MagZakaz column from the procedure becomes the exception text as it is.
            string str = this.GetStringValue("MagZakaz", this.traNag);
            if (str.Length > 0)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", str));

            this.recordsetPozycjeFaktury = (Recordset)null;
            string sql2 = "";

            // With NazwaFiskalnaDrukarka = 1, the fiscal name replaces the line name unless it is
            // an empty string. The alias keeps the column name TrE_TwrNazwa that
            // DodajPozycjeWgElementow reads.
            if (PobierzWartoscOpcjiKonfiguracjiLong("NazwaFiskalnaDrukarka") == 1)
            {
                sql2 = "Select (case when twr_Nazwafiskalna = '' then TrE_TwrNazwa else twr_Nazwafiskalna end) as TrE_TwrNazwa, TrE_IloscJm, TrE_JM, TrE_CenaWWD, TrE_Stawka, TrE_Flaga, TrE_WartoscBruttoWal From cdn.TraElem join cdn.towary on tre_twrid = twr_twrid Where TrE_Kaucja=0 And TrE_TrNId = " + this.dokumentID.ToString();
            }
            else
            {
                sql2 = "Select TrE_TwrNazwa, TrE_IloscJm, TrE_JM, TrE_CenaWWD, TrE_Stawka, TrE_Flaga, TrE_WartoscBruttoWal From cdn.TraElem Where TrE_Kaucja=0 And TrE_TrNId = " + this.dokumentID.ToString();
            }

            this.recordsetPozycjeFaktury = ((_Connection)this.db1Cnn).Execute(sql2, out recId, 1);
            // A document with no non-deposit lines is rejected, even if it has deposit lines.
            if (this.recordsetPozycjeFaktury == null || ((_Recordset)this.recordsetPozycjeFaktury).EOF && ((_Recordset)this.recordsetPozycjeFaktury).BOF)
                throw new OptimaMessageException(OptimaMessageId.RaportRozstrzygniecieBladWykonaniaRaportu, new MessageParameter("Opis", Resources.Fiskalizacja_DokumentNiePosiadaPozycjiLubBladOdczytuZBD));
        }

        /// <summary>
        /// Printer payment form number for TrN_FplId on the current printer (get_NrLp); a NULL
        /// FPD_Numer reads as -1.
        /// </summary>
        private long PobierzFormePlatnosci()
        {
            string sql =
                "Select IsNull(FPD_Numer, -1) As FormaId From Cdn.FormyPlatnosciDF Where FPD_FPlId = " +
                this.GetLongNumericValue("TrN_FplId", this.traNag).ToString() + " And FPD_DFLp = " + CDrukarkaFiskalnaEx.get_NrLp.ToString();
            return (long)(double)this.ExecAndReturnValue("FormaId", sql, false, true);
        }

        /// <summary>
        /// Null or empty is not a number; otherwise Int64.TryParse decides, so text outside the
        /// long range also fails.
        /// </summary>
        private bool CzyLiczba(string _sValue)
        {
            if (String.IsNullOrEmpty(_sValue))
            {
                return false;
            }
            else
            {
                long temp;
                return Int64.TryParse(_sValue, out temp);
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a SQL literal, and adds the
        /// surrounding quotes itself when bNullable is true: a'b becomes 'a''b', or a''b without
        /// them.
        /// </summary>
        private string DbString(string strValue, bool bNullable)
        {
            string result = "";
            if (bNullable) {
                result = "'";
            }
            result += strValue.Replace("'", "''");
            if (bNullable) {
                result += "'";
            }

            return result;
        }
    }
}
