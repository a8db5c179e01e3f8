using log4net;
using System;
using System.Data.SqlClient;

namespace Optima.Common.Logic.Windykacja
{
    /// <summary>
    /// Lock na poziomie firmy do ochrony uruchamiania globalnych procesów.
    ///
    /// Heartbeat:
    /// "FIRMA.Fir_Wartosc" jest ustawiane na czas (np. 2026-05-07 13:42:10).
    /// </summary>
    public static class FirmaLock
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(FirmaLock));

        /// <summary>
        /// Próba zajęcia locka firmy. UPDATE atomic: jeśli Fir_Wartosc puste LUB stale (>staleAfter),
        /// ustaw bieżący timestamp w formacie "yyyy-MM-dd HH:mm:ss" jako marker. Zwraca true gdy lock
        /// zajęty (UPDATE zaktualizował 1 wiersz), false gdy ktoś inny trzyma aktywnie.
        /// </summary>
        public static bool TryAcquire(OptimaContext context, int firNumer, TimeSpan staleAfter, string opisDoLogu)
        {
            try
            {
                // The check and the set run as one UPDATE, so of two callers racing for the same
                // row only one can match. @@ROWCOUNT tells this caller whether it won. Style 120
                // gives "yyyy-MM-dd HH:mm:ss", which is exactly 19 characters.
                string sql = @"UPDATE CDN.Firma
                     SET Fir_Wartosc = CONVERT(varchar(19), GETDATE(), 120)
                   WHERE Fir_Numer = @firNumer
                     AND (Fir_Wartosc IS NULL
                          OR Fir_Wartosc = ''
                          OR TRY_CONVERT(datetime, Fir_Wartosc, 120) IS NULL
                          OR TRY_CONVERT(datetime, Fir_Wartosc, 120) < DATEADD(second, -@staleSeconds, GETDATE()));
                  SELECT @@ROWCOUNT;";

                var p = new SqlParameter("@firNumer", firNumer);
                // The cast truncates: 90.7 s becomes 90. Staleness is measured against the server
                // clock (GETDATE), not the caller's clock.
                var rows = context.Data.SqlUtils.GetSqlInt(sql, false, p, new SqlParameter("@staleSeconds", (int)staleAfter.TotalSeconds));
                // Zero rows means either another holder has a fresh timestamp or no row has this
                // Fir_Numer.
                return rows == 1;
            }
            catch (Exception ex)
            {
                // A database error returns false, so callers treat it exactly like a lock held by
                // someone else.
                _logger.Warn("Nie udało się zająć locka " + opisDoLogu + ".", ex);
                return false;
            }
        }

        /// <summary>
        /// Heartbeat: odśwież Fir_Wartosc na bieżący timestamp. Wołane okresowo przez uruchomionego
        /// managera żeby dowiedzieć się że proces nadal działa (jeśli crash procesu, lock zostanie
        /// stale po staleAfter — nie zablokuje nowych uruchomień).
        /// </summary>
        public static void Beat(OptimaContext context, int firNumer, string opisDoLogu)
        {
            try
            {
                // This UPDATE has no condition on the current value, so it writes the timestamp
                // even after the lock was released or taken by another process.
                string sql = @"UPDATE CDN.Firma
                     SET Fir_Wartosc = CONVERT(varchar(19), GETDATE(), 120)
                   WHERE Fir_Numer = @firNumer;";

                var p = new SqlParameter("@firNumer", firNumer);
                context.Data.SqlUtils.ExecuteSqlQuery(sql, false, p);
            }
            catch (Exception ex)
            {
                _logger.Warn("Nie udało się odświeżyć heartbeat locka " + opisDoLogu + ".", ex);
            }
        }

        /// <summary>
        /// Zwolnienie locka: ustaw Fir_Wartosc pustą wartość.
        /// </summary>
        public static void Release(OptimaContext context, int firNumer, string opisDoLogu)
        {
            try
            {
                // TryAcquire treats an empty string as free, so the next attempt succeeds at once.
                string sql = @"UPDATE CDN.Firma
                     SET Fir_Wartosc = ''
                   WHERE Fir_Numer = @firNumer;";

                var p = new SqlParameter("@firNumer", firNumer);
                context.Data.SqlUtils.ExecuteSqlQuery(sql, false, p);
            }
            catch (Exception ex)
            {
                _logger.Warn("Nie udało się zwolnić locka " + opisDoLogu + ".", ex);
            }
        }
    }
}
