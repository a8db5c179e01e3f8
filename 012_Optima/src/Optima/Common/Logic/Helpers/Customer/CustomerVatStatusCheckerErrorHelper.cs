using log4net;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Helpers.Customer
{
    /// <summary>
    /// Maps failures of the active-VAT-payer web service check to user messages; every path through
    /// GetDedicatedErrorMessage writes to log4net before returning or throwing.
    /// </summary>
    public class CustomerVatStatusCheckerErrorHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CustomerVatStatusCheckerErrorHelper));

        /// <summary>Otrzyma³em obiekt wyj¹tku z wywo³ania webservice. Zwracam komunikat jak¹ taka sytuacja wi¹¿e, na podstawie sprawdzenia typu
        /// tego wyj¹tku. Wewn¹trz metody wykonywany jest log4net.error, wiêc nie trzeba tego wykonywaæ na zewn¹trz.
        /// </summary>
        /// <param name="assemblyLoaded"> oznacza, czy biblioteka czynnych vatowców wyci¹gniêta z bazy aktualizacji zosta³a za³adowana pozytywnie w oparciu o Optima.AssemblyLoader</param>
        // Left out, assemblyLoaded is true: the callers that leave it out ask only after the library has loaded.
        public static string GetDedicatedErrorMessage(Exception ex, bool assemblyLoaded = true, bool startUpperCase = false)
        {
            ActiveVATPayerCheckResult result;
            // COMException is tested first, so a COM error is classified by its code even when
            // assemblyLoaded is false.
            if (ex is COMException) //DLL zosta³a za³adowana, wiêc webservice odpytane, ale jego wynik to b³¹d, któremu mo¿na przypisaæ dedykowany dla usera komunikat (lista kodów b³êdów na stronie RDP)
            {
                COMException comException = ex as COMException;

                log.Error($"assemblyLoaded = {assemblyLoaded}, COM exception catched", comException);

                // Subtracting 0x80050000 from the HRESULT leaves the service's own error code;
                // only code 30798 maps to ReadOnlyMode, and it takes priority over the
                // assembly-loaded check.
                if ((int)(comException.ErrorCode - 0x80050000L) == 30798) //wykryta próba po³¹czenia w trybie ReadOnly (klucz w Optimie wymagaj¹cy istnienia pliku-hara³a)
                    result = ActiveVATPayerCheckResult.ReadOnlyMode;
                else if (!assemblyLoaded)
                    result = ActiveVATPayerCheckResult.DllNotLoadedError;
                else
                    result = ActiveVATPayerCheckResult.OtherWebServiceError;
            }
            else //wywo³anie webservice nie powiod³o siê, je¿eli nie jest to wyj¹tek typu COMException - mo¿liwe, ¿e nara¿ony po³¹czy³ siê z webservice i tam error by³ zwrócony (RDP_SERV_TS_FAIL np.), lub webservice jest nieosi¹galny
            {
                log.Error($"assemblyLoaded = {assemblyLoaded}, not-COM exception catched", ex);

                if (!assemblyLoaded)
                {
                    result = ActiveVATPayerCheckResult.DllNotLoadedError;
                }
                else
                {
                    result = ActiveVATPayerCheckResult.OtherWebServiceError;

                    // HTTP failures do not return a message; they throw OptimaMessageException, so
                    // callers must handle that exception as well as the returned string.
                    if (CustomerWebservicesHelper.IsHttpError(ex))
                        throw new OptimaMessageException(OptimaMessageId.ConnectionProblem);
                }
            }

            // The exception message, plus the inner message when present, is passed into the user
            // text and also logged a second time after the type-specific entry.
            string ErrorMessage = GetKomunikatWyjatku(ex);
            // Customer acronym and NIP are unknown here, so they are passed as null and formats
            // that use them get empty placeholders.
            string msg = ComputeResultMessage(result, null, null, ErrorMessage, startUpperCase);

            log.Error(ErrorMessage, ex);

            return msg;
        }

        private static string GetKomunikatWyjatku(Exception exception)
        {
            string s = exception.Message;
            if (exception.InnerException != null)
                s += $" {exception.InnerException.Message}";
            return s;
        }

        /// <summary>
        /// Tworzy komunikat ostrze¿enia/b³êdu w oparciu o status weryfikacji podatnika VAT czynnego
        /// lub w oparciu o poszczególne parametry
        /// </summary>
        public static string ComputeResultMessage(ActiveVATPayerCheckResult _status, string _kntAkronim, string _nip, string _otherWebserviceErrorMessage, bool startUpperCase)
        {
            string sresult;

            bool termianlClient = OptimaContext.Instance.OptimaAccess.UseDataFromTerminalClient;
            bool civ = OptimaContext.Instance.LoginData.CIV;

            // The acronym is preferred as the displayed name; an empty or null acronym falls back
            // to the NIP.
            string cp = !string.IsNullOrEmpty(_kntAkronim)
                ? _kntAkronim
                : _nip;

            if (_status == ActiveVATPayerCheckResult.Yes)
                sresult = string.Format(CustomerResources.kntWeryfVAT_jest_podatnikiem_VAT_czynnym, cp);
            else if (_status == ActiveVATPayerCheckResult.No)
                sresult = string.Format(CustomerResources.kntWeryfVAT_nie_jest_podatnikiem_VAT_czynnym, cp);
            else if (_status == ActiveVATPayerCheckResult.Free)
                sresult = string.Format(CustomerResources.kntWeryfVAT_nie_jest_podatnikiem_VAT_czynnym, cp);
            else if (_status == ActiveVATPayerCheckResult.NIPError)
                sresult = string.Format(CustomerResources.kntWeryfVAT_błędny_numer_NIP, cp, _nip);
            else if (_status == ActiveVATPayerCheckResult.NIPsErrors)
                sresult = string.Format(CustomerResources.kntWeryfVAT_błędne_numery_NIP);
            else if (_status == ActiveVATPayerCheckResult.IncorrectDate)
                sresult = string.Format(CustomerResources.kntWeryfVAT_błędna_data, cp);
            else if (_status == ActiveVATPayerCheckResult.RDPConnectionFail)
                sresult = civ
                    ? string.Format(CustomerResources.kntWeryfVAT_blad, cp, _nip, CustomerResources.blad_RDP_CIV_FAIL)
                    : string.Format(CustomerResources.kntWeryfVAT_blad, cp, _nip, CustomerResources.blad_RDP_TS_FAIL);
            else if (_status == ActiveVATPayerCheckResult.DVCCommunicationError)
                sresult = string.Format(CustomerResources.kntWeryfVAT_blad, cp, _nip, _otherWebserviceErrorMessage);
            else if (_status == ActiveVATPayerCheckResult.DllNotLoadedError)
                if (termianlClient|civ)
                    sresult = string.Format(CustomerResources.kntWeryfVAT_blad, cp, _nip, CustomerResources.blad_RDP_CIV_LOAD_ASSEMBLY_FAIL);
                else
                    sresult = string.Format(CustomerResources.kntWeryfVAT_blad_ladowania_dll);
            else if (_status == ActiveVATPayerCheckResult.OtherWebServiceError)
                if (termianlClient | civ) 
                sresult = string.Format(CustomerResources.kntWeryfVAT_inny_błąd_zgłaszany_przez_webserwis_RDP, _otherWebserviceErrorMessage);
            else
                sresult = string.Format(CustomerResources.kntWeryfVAT_inny_błąd_zgłaszany_przez_webserwis, _otherWebserviceErrorMessage);
            else if (_status == ActiveVATPayerCheckResult.TypeNotFoundError)
                sresult = string.Format(CustomerResources.kntWeryfVAT_inne_błędy, cp, _nip, _otherWebserviceErrorMessage);
            else if (_status == ActiveVATPayerCheckResult.EmptyNIP)
                    sresult = string.Format(CustomerResources.knt_brak_numeru_NIP, cp);
            else if (_status == ActiveVATPayerCheckResult.EmptyNIPs)
                sresult = string.Format(CustomerResources.knt_brak_numerow_NIP);
            else if (_status == ActiveVATPayerCheckResult.NoInternetConnection)
                sresult = string.Format(CustomerResources.kntWeryfVAT_brak_połączenia_z_internetem, cp, _nip);
            else if (_status == ActiveVATPayerCheckResult.CannotConnectWebservice)
                sresult = string.Format(CustomerResources.kntWeryfVAT_brak_połączenia_z_webserwisem, cp, _nip);
            else if (_status == ActiveVATPayerCheckResult.NoGuarranty)
                sresult = string.Format(CustomerResources.kntWeryfVAT_brak_gwarancji, cp, _nip);
            else if (_status == ActiveVATPayerCheckResult.ReadOnlyMode)
                sresult = string.Format(CustomerResources.kntWeryfVAT_read_only_mode, _nip);
            else if (_status == ActiveVATPayerCheckResult.ServiceReturnedNoData)
                sresult = string.Format(CustomerResources.kntWeryfNrRach_blad_brak_danych_dla_kontrahenta, _nip);
            else
                if (!string.IsNullOrEmpty(_nip))
                sresult = string.Format(CustomerResources.kntWeryfVAT_inny_błąd, _nip);
            else
                sresult = string.Format(CustomerResources.kntWeryfVAT_inne_błędy);

            // Only the first character is uppercased, for example "brak" becomes "Brak"; the rest
            // is left unchanged.
            if (startUpperCase)
                sresult = sresult.Sub(0, 1).ToUpper() + sresult.Sub(1);

            return sresult;
        }
    }
}
