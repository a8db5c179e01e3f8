/*
 * Stores a KSeF work mode on one CDN.TraNag document in a single SQL batch. The mode id is mapped
 * to a status id and a JPK code. For modes 3 and 4 the failure window dates are read from
 * configuration. The batch updates the header, removes the document's codes of kind 5, and adds
 * the mapped code if it is not yet linked.
 */
namespace Optima.Common.View
{
    using System.Data.SqlClient;
    using Optima.Common.Logic;
    using Optima.Common.Logic.KSeF;

    /// <summary>
    /// SQL-owa część zapisywania trybu pracy systemu KSeF (§ 2.3.12 pkt 2.1).
    /// </summary>
    public static class KSeFOfflineModeSql
    {
        public static void StampWorkMode(OptimaContext context, int dokId, int trybId)
        {
            // Mode 1 maps to status 0 and every other mode to mode plus 5, so mode 4 gives status
            // 9 and code OFF; a status without a mapping gets an empty code, and then no code is
            // inserted.
            int statusId = trybId == 1 ? 0 : trybId + 5;
            string kodJPK = statusId switch { 7 => "DI", 8 => "DI", 9 => "OFF", 10 => "BFK", _ => string.Empty };
		    bool isAwaria = trybId == 3 || trybId == 4;
		    var defaultDate = KSeFWorkModeApplier.EmptyDateValue;
		    var dataOd = isAwaria ? KSeFWorkModeApplier.ReadConfigDate(context, "KSeFTrybPracySystemuAwariaDataOd") : defaultDate;
		    var dataDo = isAwaria ? KSeFWorkModeApplier.ReadConfigDate(context, "KSeFTrybPracySystemuAwariaDataDo") : defaultDate;
		    // Outside modes 3 and 4 the stored window is overwritten with the default empty date.
		    // In those modes it is overwritten only when the configured start date is non-empty;
		    // otherwise the existing dates stay.
		    bool parametrY = !isAwaria || !KSeFWorkModeApplier.IsEmptyDate(dataOd);
		    // For mode 5 the batch also clears the verification link and QR certificate fields.
		    // The delete runs first, so codes of kind 5 left from an earlier mode are removed
		    // before the mapped code is added.
		    context.Data.SqlUtils.ExecuteSqlQuery(
		        "\r\n        UPDATE CDN.TraNag\r\n        SET TrN_KSeFTrybPracySystemu = @tryb,\r\n            TrN_KSeFStatusId = @Status,\r\n            TrN_KSeFTrybPracySystemuAwariaDataOd = case when @ustawOkno = 1 then @dataOd\r\n                                                       else TrN_KSeFTrybPracySystemuAwariaDataOd end,\r\n            TrN_KSeFTrybPracySystemuAwariaDataDo = case when @ustawOkno = 1 then @dataDo\r\n                                                        else TrN_KSeFTrybPracySystemuAwariaDataDo end,\r\n            TrN_KSeFLinkWeryfikacyjny = case when @tryb = 5 then '' else TrN_KSeFLinkWeryfikacyjny end,\r\n            TrN_KSeFQRCertyfikat = case when @tryb = 5 then '' else TrN_KSeFQRCertyfikat end\r\n        WHERE TrN_TrNID = @TrNId;\r\n\r\n        DELETE FROM cdn.dokKodyJPKV7\r\n        WHERE DKV7_KV7ID IN (SELECT KV7_KV7ID FROM cdn.KodyJPKV7 WHERE KV7_Rodzaj = 5)\r\n        AND DKV7_ParentTyp = 1 AND DKV7_ParentID = @TrNId;\r\n\r\n        IF @kodJPK IS NOT NULL AND @kodJPK <> ''\r\n        BEGIN\r\n            IF NOT EXISTS (SELECT 1 FROM cdn.dokKodyJPKV7 INNER JOIN cdn.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID\r\n                WHERE DKV7_ParentTyp = 1 AND DKV7_ParentID = @TrNId AND KV7_Kod = @kodJPK)\r\n            BEGIN\r\n                INSERT INTO cdn.DokKodyJPKV7 (DKV7_ParentTyp, DKV7_ParentID, DKV7_KV7ID, DKV7_Status)\r\n                SELECT 1, @TrNId, KV7_KV7ID, 0 FROM cdn.KodyJPKV7 WHERE KV7_Kod = @kodJPK;\r\n            END\r\n        END",
		        new SqlParameter("@ustawOkno", parametrY ? 1 : 0),
		        new SqlParameter("@tryb", trybId),
		        new SqlParameter("@Status", statusId),
		        new SqlParameter("@TrNId", dokId),
		        new SqlParameter("@dataOd", dataOd),
		        new SqlParameter("@dataDo", dataDo),
                new SqlParameter("@kodJPK", kodJPK ?? string.Empty)
		    );
        }
    }
}
