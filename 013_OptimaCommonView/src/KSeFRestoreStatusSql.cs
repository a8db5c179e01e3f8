/*
 * Restores a KSeF document from status 11 back to status 0 when its error code is one of the
 * listed restorable codes and it has no KSeF number. Wczytaj loads the fields into
 * DokumentDoPrzywrocenia, whose properties give the display text, the eligibility check through
 * MoznaPrzywrocic, and whether the code is one without a KSeF decision. Przywroc repeats the
 * eligibility conditions inside its UPDATE, so a row changed since it was loaded is not touched,
 * and returns the number of rows updated.
 */
namespace Optima.Common.View
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using Optima.Common.Logic;

    /// <summary>
    /// Procedura SQL przywrócenia statusu „Nie wysłano".
    /// </summary>
    public static class KSeFRestoreStatusSql
    {
        /// <summary>Kody błędu / odrzucenia umożliwiające przywrócenie statusu.</summary>
        public static readonly int[] KodyDopuszczajacePowtorzenie = { 410, 415, 430, 435, 450, 500, 550 };

        /// <summary>
        /// Kody procesowe bez rozstrzygnięcia w KSeF. Dla nich przy przywróceniu czyszczone są
        /// numery referencyjne sesji i dokumentu.
        /// </summary>
        public static readonly int[] KodyBezRozstrzygnieciaWKSeF = { 21173, 21164 };

        /// <summary>
        /// Builds a new array of all nine restorable codes on every access.
        /// </summary>
        private static int[] PrzywracalneKodyKSeF
        {
            get
            {
                return KodyDopuszczajacePowtorzenie
                    .Concat(KodyBezRozstrzygnieciaWKSeF)
                    .ToArray();
            }
        }

        /// <summary>Czy wiersz można przywrócić do „Nie wysłano" - wspólny helper dla widoku i masowej operacji.</summary>
        public static bool MoznaPrzywrocic(int statusId, int? kodBledu, bool maNumerKSeF)
        {
            // A null error code fails the check, as does any code outside both lists, such as 440.
            return statusId == 11
                && !maNumerKSeF
                && kodBledu.HasValue
                && PrzywracalneKodyKSeF.Contains(kodBledu.Value);
        }
        
        /// <summary>Dane potrzebne do decyzji i potwierdzenia operacji.</summary>
        public class DokumentDoPrzywrocenia
        {
            public int Id;
            public string NumerPelny;
            public int TypDokumentu;
            public int StatusId;
            public int? KodBledu;
            public string OpisBledu;
            /// <summary>Niepusty NrKSeF.</summary>
            public bool MaNumerKSeF;

            /// <summary>
            /// Joins code and description: code 430 with the text Timeout gives "430 — Timeout".
            /// With no description it gives only the code, and with neither it gives an empty
            /// string.
            /// </summary>
            public string TrescBledu
            {
                get
                {
                    if (!string.IsNullOrWhiteSpace(OpisBledu))
                    {
                        return KodBledu.HasValue
                            ? KodBledu.Value + " — " + OpisBledu
                            : OpisBledu;
                    }

                    return KodBledu.HasValue ? KodBledu.Value.ToString() : string.Empty;
                }
            }

            public bool MoznaPrzywrocic
            {
                get
                {
                    return KSeFRestoreStatusSql.MoznaPrzywrocic(StatusId, KodBledu, MaNumerKSeF);
                }
            }

            /// <summary>
            /// Only these codes make Przywroc clear the session and document reference numbers.
            /// </summary>
            public bool BezRozstrzygnieciaWKSeF
            {
                get
                {
                    return KodBledu.HasValue
                        && KSeFRestoreStatusSql.KodyBezRozstrzygnieciaWKSeF.Contains(KodBledu.Value);
                }
            }
        }

        public static DokumentDoPrzywrocenia Wczytaj(OptimaContext context, int dokId)
        {
            // Only the length of the KSeF number is fetched, with NULL counted as empty.
            var dt = context.Data.SqlUtils.GetSqlDataTable(
                "\r\n        SELECT TrN_NumerPelny, TrN_TypDokumentu, TrN_KSeFStatusId, TrN_KSeFKodBledu, TrN_KSeFOpisBledu,\r\n               LEN(ISNULL(TrN_NrKSeF, '')) AS DlugoscNrKSeF\r\n        FROM CDN.TraNag\r\n        WHERE TrN_TrNID = @TrNId",
                false,
                new SqlParameter("@TrNId", dokId));

            // Null means that no such document exists.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            var row = dt.Rows[0];
            return new DokumentDoPrzywrocenia
            {
                Id = dokId,
                NumerPelny = row["TrN_NumerPelny"] as string ?? string.Empty,
                TypDokumentu = row["TrN_TypDokumentu"] == DBNull.Value ? 0 : Convert.ToInt32(row["TrN_TypDokumentu"]),
                StatusId = row["TrN_KSeFStatusId"] == DBNull.Value ? 0 : Convert.ToInt32(row["TrN_KSeFStatusId"]),
                KodBledu = row["TrN_KSeFKodBledu"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["TrN_KSeFKodBledu"]),
                OpisBledu = row["TrN_KSeFOpisBledu"] as string ?? string.Empty,
                MaNumerKSeF = Convert.ToInt32(row["DlugoscNrKSeF"]) > 0
            };
        }

        /// <summary>
        /// Przywraca status „Nie wysłano" i zwraca liczbę zmienionych wierszy. Wiersze z TrN_Bufor = -1
        /// są pomijane w zapytaniu.
        /// </summary>
        public static int Przywroc(OptimaContext context, int dokId, string statusMessage)
        {
            // The code lists are integer constants, so they are joined straight into the SQL text
            // instead of being passed as parameters.
            string kodyBezRozstrzygniecia = string.Join(", ", KodyBezRozstrzygnieciaWKSeF);
            // The WHERE clause repeats MoznaPrzywrocic and also skips rows whose TrN_Bufor is -1,
            // so the count can be 0 even for a row the view showed as restorable. The permission
            // date is always cleared, while the references are cleared only for the undecided
            // codes.
            string sql = @"
        UPDATE CDN.TraNag
        SET TrN_KSeFStatusId = @StatusNieWyslano,
            TrN_KSeFStatus = @StatusMessage,
            TrN_KSFDataDopuszczenia = NULL,
            TrN_KSeFSessionReferenceNumber = CASE WHEN TrN_KSeFKodBledu IN (" + kodyBezRozstrzygniecia + @")
                                                  THEN NULL ELSE TrN_KSeFSessionReferenceNumber END,
            TrN_KSeFReferenceNumber = CASE WHEN TrN_KSeFKodBledu IN (" + kodyBezRozstrzygniecia + @")
                                           THEN NULL ELSE TrN_KSeFReferenceNumber END
        WHERE TrN_TrNID = @TrNId
          AND TrN_Bufor <> -1
          AND TrN_KSeFStatusId = @StatusBladPrzetwarzania
          AND ISNULL(TrN_NrKSeF, '') = ''
          AND TrN_KSeFKodBledu IN (" + string.Join(", ", PrzywracalneKodyKSeF) + @")";

            // @@ROWCOUNT is selected in the same batch right after the UPDATE, so it reports that
            // statement's count.
            var dt = context.Data.SqlUtils.GetSqlDataTable(
                sql + "; SELECT @@ROWCOUNT AS Zmienione",
                false,
                new SqlParameter("@TrNId", dokId),
                Status("@StatusNieWyslano", 0),
                Status("@StatusBladPrzetwarzania", 11),
                new SqlParameter("@StatusMessage", statusMessage ?? string.Empty));

            // A missing result row is reported as 0 changes.
            return dt != null && dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0]["Zmienione"]) : 0;
        }

        private static SqlParameter Status(string nazwa, int status)
        {
            // The parameter is typed Int explicitly instead of being inferred from the value.
            return new SqlParameter(nazwa, SqlDbType.Int)
            {
                Value = status
            };
        }
    }
}
