/*
 * Classifies exceptions by searching their messages for fixed text fragments, checks whether a
 * remote-desktop file channel works, and reads the current date from the SQL server. The fragment
 * constants are used only by the two classifier methods. The methods share no state and can be
 * called in any order.
 */
using Optima.Common.DataAccess;
using RDPFileLib;
using System;

namespace Optima.Common.Logic.Helpers.Customer
{
    public static class CustomerWebservicesHelper
    {
        /// <summary>
        /// Each fragment is matched with case-sensitive ordinal Contains against the exception
        /// message, so a message with any other wording or language will not match.
        /// </summary>
        public const string HTTP_ERRORMESSAGEPART_TYPE0 = "Wystąpił błąd podczas wysyłania żądania.";
        public const string HTTP_ERRORMESSAGEPART_TYPE1 = "brak nasłuchującego punktu końcowego, który mógłby odebrać komunikat";
        public const string HTTP_ERRORMESSAGEPART_TYPE2 = "Wystąpił problem z połączeniem sieciowym. Sprawdź, czy komunikacja HTTP/HTTPS jest dostępna.";
        public const string DVC_CONNECTION_ERRORMESSAGEPART_SAAS = "Nie można utworzyć połączenia przez kanał wirtualny. Sprawdź w zakładce Sterowniki na oknie logowania aplikacji Dalnerix ERP Optima Chmura Standard czy zainstalowano sterownik do obsługi połączń z komputerem lokalnym.";
        public const string DVC_CONNECTION_ERRORMESSAGEPART_TC = "Nie można utworzyć połączenia przez kanał wirtualny. Sprawdź czy zainstalowano \"Dalnerix ERP Sterowniki i usługi terminalowe\" oraz czy logujesz się do programu przez pulpit zdalny.";

        /// <summary>
        /// Sprawdza dwa scenariusze, w którch drukowanie albo sprawdzanie usb nie powiedzie sie.
        /// Rozłączenie z pulpitem zdalnym oraz user zdalny nie mający praw do usb
        /// </summary>
        /// <returns>true jeżeli połączenie z RDP jest prawidłowo nawiązane</returns>
        public static bool TestRDPConnection(RDPFile _rdp)
        {
            try
            {
                // A null or empty temp path counts as a failed connection. Any exception,
                // including one from a null _rdp, is caught and also returns false, so this method
                // does not throw.
                return !string.IsNullOrEmpty(_rdp.GetTempPath());
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool TestRDPConnection()
        {
            // Builds a new RDPFile for every check.
            return TestRDPConnection(new RDPFile());
        }

        public static bool IsDVCConnectionError(Exception _ex)
        {
            // If _ex is null, this line throws a NullReferenceException.
            return _ex.Message.Contains(DVC_CONNECTION_ERRORMESSAGEPART_SAAS) || _ex.Message.Contains(DVC_CONNECTION_ERRORMESSAGEPART_TC);
        }
        public static bool IsHttpError(Exception _ex)
        {
            return _ex.Message.Contains(HTTP_ERRORMESSAGEPART_TYPE0) || _ex.Message.Contains(HTTP_ERRORMESSAGEPART_TYPE1) || _ex.Message.Contains(HTTP_ERRORMESSAGEPART_TYPE2);
        }

        public static DateTime GetTodaySQL(IDataContext _dataContext)
        {
            // GETDATE returns the server's local time, and CONVERT to DATE removes the time part.
            // Taking .Date as well keeps the result at midnight.
            DateTime _today = _dataContext.SqlUtils.GetSqlDateTime("SELECT CONVERT(DATE, GETDATE())", false).Date;
            return _today;
        }
    }
}
