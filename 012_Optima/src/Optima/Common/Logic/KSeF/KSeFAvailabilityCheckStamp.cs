using System;
using System.Data.SqlClient;
using log4net;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Wspólny ślad „kiedy to ostatnio robiliśmy", zapisany w CDN.Firma.
    /// </summary>
    public static class FirmaStamp
    {
        /// <summary>
        /// FirmaStamp stores a time in CDN.Firma.Fir_Wartosc as a style-120 string, "yyyy-mm-dd
        /// hh:mi:ss", under the row given by Fir_Numer.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(FirmaStamp));

        /// <summary>
        /// Czy od ostatniej czynności minęło co najmniej <paramref name="window"/> — i tym
        /// samym czy tę czynność wolno zacząć teraz.
        /// </summary>
        public static bool ShouldRun(OptimaContext context, int firNumer, TimeSpan window, string opisDoLogu)
        {
            try
            {
                // Czas serwera SQL, nie `DateTime.Now` klienta.
                var secondsSince = context.Data.SqlUtils.GetSqlInt(@"SELECT CASE WHEN
                      ISNULL(
                          (SELECT TOP 1 TRY_CONVERT(datetime, Fir_Wartosc, 120)
                           FROM CDN.Firma WHERE Fir_Numer = @firNumer),
                          CONVERT(datetime, '1899-12-30 00:00:00', 120))
                      > DATEADD(second, -@seconds, GETDATE())
                  THEN 0 ELSE 1 END",
                    false,
                    new SqlParameter("@firNumer", firNumer),
                    new SqlParameter("@seconds", (int)window.TotalSeconds)
                ) == 1;
                return secondsSince;
            }
            catch (Exception ex)
            {
                // Brak odczytu oznacza „spróbuj".
                Log.Warn($"KSeF: nie udało się odczytać znacznika {opisDoLogu}.", ex);
                // On read errors the check runs again instead of being suppressed.
                return true;
            }
        }

        /// <summary>
        /// Zapisuje, że czynność została właśnie przeprowadzona.
        /// </summary>
        public static void MarkRun(OptimaContext context, int firNumer, string opisDoLogu)
        {
            // Datę-czas wyliczamy po stronie SQL (`GETDATE()`), tą samą strefą co odczyt powyżej.
            try
            {
                // UPDATE then INSERT on @@ROWCOUNT=0 is not atomic; two concurrent first writes
                // may both insert.
                context.Data.SqlUtils.ExecuteSqlQuery(@"UPDATE CDN.Firma
                  SET Fir_Wartosc = CONVERT(varchar(19), GETDATE(), 120)
                  WHERE Fir_Numer = @firNumer;

                  IF @@ROWCOUNT = 0
                      INSERT INTO CDN.Firma (Fir_Numer, Fir_Wartosc, Fir_Opis)
                      VALUES (@firNumer, CONVERT(varchar(19), GETDATE(), 120), N'');",
                    false,
                    new SqlParameter("@firNumer", firNumer)
                );
            }
            catch (Exception ex)
            {
                // Brak zapisu oznacza ponowne przeprowadzenie czynności — mozolne, nie
                // uszkadzające.
                Log.Warn($"KSeF: nie udało się zapisać znacznika {opisDoLogu} — " +
                         "czynność będzie wykonywana częściej, niż wynika z odstępu.", ex);
            }
        }
    }

    /// <summary>
    /// Wspólny ślad „kiedy firma sprawdzała stan KSeF" i ostatni znany stan.
    /// </summary>
    public static class KSeFAvailabilityCheckStamp
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(KSeFAvailabilityCheckStamp));

        /// <summary>
        /// These Fir_Numer values key the rows in CDN.Firma: one holds the check time and one holds
        /// the last status code.
        /// </summary>
        private const int CheckStampOrder = 3415;
        private const int LastKnownStatusOrder = 3416;

        /// <summary>Domyślny odstęp między sprawdzeniami stanu KSeF.</summary>
        public static readonly TimeSpan CheckWindow = TimeSpan.FromMinutes(15);

        /// <summary>
        /// Czy od ostatniego zapisanego sprawdzenia minął odstęp
        /// <paramref name="window"/>. Odstęp nie pozwala pytać usługi KSeF o stan przy
        /// każdym otwarciu dokumentu.
        /// </summary>
        public static bool ShouldCheck(OptimaContext context, TimeSpan window)
        {
            return FirmaStamp.ShouldRun(context, CheckStampOrder, window, "ostatniego sprawdzenia stanu KSeF");
        }

        /// <summary>
        /// Zapisuje ostatni znany stan KSeF po udanym sprawdzeniu.
        /// </summary>
        /// <param name="suggestedWorkMode">Stan wyrażony kodem trybu pracy Optimy.</param>
        public static void SaveLastKnownStatus(OptimaContext context, int suggestedWorkMode)
        {
            // The status code is stored as an invariant-culture integer string, which is what
            // ReadLastKnownStatus parses back.
            SaveValue(context, LastKnownStatusOrder, suggestedWorkMode.ToString(System.Globalization.CultureInfo.InvariantCulture), "stanu KSeF");
        }

        /// <summary>
        /// Odczytuje ostatni znany stan KSeF. Brak wiersza lub niepoprawna wartość
        /// zwracają null.
        /// </summary>
        /// <returns>Kod stanu wyrażony jako tryb pracy Optimy albo null, gdy
        /// odczyt albo wartość nie jest poprawna.</returns>
        public static int? ReadLastKnownStatus(OptimaContext context)
        {
            try
            {
                var rows = context.Data.SqlUtils.GetSqlDataTable(@"SELECT TOP 1 ISNULL(Fir_Wartosc, '')
                                   FROM CDN.Firma WHERE Fir_Numer = @firNumer",
                    false,
                    new SqlParameter("@firNumer", LastKnownStatusOrder)
                );
                if (rows.Rows.Count == 0)
                    return null;

                // Zero, negative or non-numeric stored values are treated as "no status", the same
                // as a missing row.
                return int.TryParse(Convert.ToString(rows.Rows[0][0]), out var value) && value > 0 ? value : (int?)null;
            }
            catch (Exception ex)
            {
                // Brak bezpiecznego odczytu poprzedniego stanu. Nie imitujemy wtedy OK.
                Log.Warn("KSeF: nie udało się odczytać ostatniego znanego stanu KSeF.", ex);
                return null;
            }
        }

        /// <summary>
        /// Zapisuje, że firma właśnie przeprowadziła sprawdzenie — to, co
        /// ogranicza liczbę odpytań o stan KSeF w <see cref="KSeFAvailabilityGateway"/>.
        /// </summary>
        public static void Stamp(OptimaContext context)
        {
            // This only records the time; the status is written separately by SaveLastKnownStatus.
            FirmaStamp.MarkRun(context, CheckStampOrder, "ostatniego sprawdzenia stanu KSeF");
        }

        /// <summary>
        /// Used for status values; unlike MarkRun, the value comes from the caller rather than from
        /// GETDATE().
        /// </summary>
        private static void SaveValue(OptimaContext context, int order, string value, string opisDoLogu)
        {
            try
            {
                // UPDATE; gdy zero wierszy — INSERT.
                context.Data.SqlUtils.ExecuteSqlQuery(@"UPDATE CDN.Firma
                  SET Fir_Wartosc = @wartosc
                  WHERE Fir_Numer = @firNumer;

                  IF @@ROWCOUNT = 0
                      INSERT INTO CDN.Firma (Fir_Numer, Fir_Wartosc, Fir_Opis)
                      VALUES (@firNumer, @wartosc, N'');",
                    false,
                    new SqlParameter("@firNumer", order),
                    new SqlParameter("@wartosc", value ?? string.Empty)
                );
            }
            catch (Exception ex)
            {
                // Brak zapisu oznacza ponowne sprawdzenie stanu — mozolne, nie
                // uszkadzające.
                Log.Warn($"KSeF: nie udało się zapisać {opisDoLogu}.", ex);
            }
        }
    }
}
