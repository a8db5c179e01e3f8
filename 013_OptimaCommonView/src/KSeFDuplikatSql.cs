/*
 * Decides whether a KSeF document record can be marked as a duplicate, and loads the fields that
 * decision needs from CDN.TraNag. Wczytaj reads one row into DokumentDoOznaczenia. Its
 * MoznaOznaczyc property passes those fields to the static MoznaOznaczyc. That check first
 * requires MozeBycDuplikatem to pass, and then needs either both message numbers filled in or the
 * error description carrying both numbers.
 */
namespace Optima.Common.View
{
    using System;
    using System.Data.SqlClient;
    using Optima.Common.Logic;
    using Optima.Core.KSeF.Exports;

    /// <summary>
    /// Procedura SQL oznaczania dokumentu KSeF jako duplikat.
    /// </summary>
    public static class KSeFDuplikatSql
    {
        /// <summary>Czy dokument spełnia kryteria § 6.2.7 oznaczenia jako duplikat.</summary>
        public static bool MoznaOznaczyc(int statusId, int? kodBledu, bool maNumerKSeF, string numerKSeFZKomunikatu, string sesjaZKomunikatu, string opisBledu)
        {
            // Both parts must hold, so a document with status 11, code 440 and no KSeF number
            // still fails unless the message number and session are both non-blank or the error
            // text supplies both numbers.
            return MozeBycDuplikatem(statusId, kodBledu, maNumerKSeF)
                && (NumeryZKomunikatuUzupelnione(numerKSeFZKomunikatu, sesjaZKomunikatu) || KSeFRefusalNumbersReader.CarriesBothNumbers(opisBledu));
        }
        
        /// <summary>Czy dokument w ogóle spełnia „wstępne” kryteria § 6.2.7 oznaczenia duplikatu.</summary>
        public static bool MozeBycDuplikatem(int statusId, int? kodBledu, bool maNumerKSeF)
        {
            // A null kodBledu never equals 440, so a missing error code rules the document out.
            return statusId == 11
                && kodBledu == 440
                && !maNumerKSeF;
        }

        private static bool NumeryZKomunikatuUzupelnione(string numerKSeFZKomunikatu, string sesjaZKomunikatu)
        {
            // Whitespace-only values count as empty.
            return !string.IsNullOrWhiteSpace(numerKSeFZKomunikatu)
                && !string.IsNullOrWhiteSpace(sesjaZKomunikatu);
        }

        /// <summary>Dane potrzebne do decyzji oraz potwierdzenia operacji.</summary>
        public class DokumentDoOznaczenia
        {
            public int Id;
            public string NumerPelny;
            public DateTime DataWystawienia;
            public int StatusId;
            public int? KodBledu;
            public string NumerKSeFZKomunikatu;
            public string SesjaZKomunikatu;
            public string OpisBledu;
            /// <summary>Niepusty NrKSeF.</summary>
            public bool MaNumerKSeF;

            /// <summary>
            /// Evaluated on every read from the current field values, so changing a field changes
            /// the answer.
            /// </summary>
            public bool MoznaOznaczyc
            {
                get
                {
                    return KSeFDuplikatSql.MoznaOznaczyc(StatusId, KodBledu, MaNumerKSeF,
                        NumerKSeFZKomunikatu, SesjaZKomunikatu, OpisBledu);
                }
            }
        }

        public static DokumentDoOznaczenia Wczytaj(OptimaContext context, int dokId)
        {
            // The KSeF number itself is not read; only its length is returned, with NULL counted
            // as empty, so that MaNumerKSeF can be derived.
            var dt = context.Data.SqlUtils.GetSqlDataTable(
                "\r\n        SELECT TrN_NumerPelny, TrN_DataWys, TrN_KSeFStatusId, TrN_KSeFKodBledu,\r\n               TrN_KSeFNrZKomunikatu, TrN_KSeFSesjaZKomunikatu, TrN_KSeFOpisBledu,\r\n               LEN(ISNULL(TrN_NrKSeF, '')) AS DlugoscNrKSeF\r\n        FROM CDN.TraNag\r\n        WHERE TrN_TrNID = @TrNId",
                false,
                new SqlParameter("@TrNId", dokId));

            // Null signals that no document with this id exists, and callers must check for it.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            var row = dt.Rows[0];
            // NULL columns become empty strings, DateTime.MinValue, status 0 or a null error code,
            // so a NULL status is seen as 0 and fails the duplicate check.
            return new DokumentDoOznaczenia
            {
                Id = dokId,
                NumerPelny = row["TrN_NumerPelny"] as string ?? string.Empty,
                DataWystawienia = row["TrN_DataWys"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["TrN_DataWys"]),
                StatusId = row["TrN_KSeFStatusId"] == DBNull.Value ? 0 : Convert.ToInt32(row["TrN_KSeFStatusId"]),
                KodBledu = row["TrN_KSeFKodBledu"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["TrN_KSeFKodBledu"]),
                NumerKSeFZKomunikatu = row["TrN_KSeFNrZKomunikatu"] as string ?? string.Empty,
                SesjaZKomunikatu = row["TrN_KSeFSesjaZKomunikatu"] as string ?? string.Empty,
                OpisBledu = row["TrN_KSeFOpisBledu"] as string ?? string.Empty,
                MaNumerKSeF = Convert.ToInt32(row["DlugoscNrKSeF"]) > 0
            };
        }
    }
}
