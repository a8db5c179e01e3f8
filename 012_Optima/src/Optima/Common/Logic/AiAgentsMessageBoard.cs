/*
 * Stores short texts under keys in the CDN.KonfigText table so that they are shared through the
 * database. BuildKey forms the key, ReadText reads a value, Publish writes one unconditionally and
 * PublishCompareAndSwap writes only while the stored value still matches. Every query sizes the
 * key parameter at 49 characters, which BuildKey respects when it appends its suffix.
 * Duplicate-key errors from concurrent inserts are caught: Publish skips its write and the
 * compare-and-swap reports failure.
 */
using System;
using System.Data.SqlClient;
using log4net;

namespace Optima.Common.Logic;

internal static class AiAgentsMessageBoard
{
    private static readonly ILog _log = LogManager.GetLogger(typeof(AiAgentsMessageBoard));

    public static string BuildKey(string key)
    {
        var optimaAccess = OptimaContext.Instance.OptimaAccess;
        // With CIV set the key is used as given; otherwise a dot and the trimmed HASP key number
        // are appended, so each key number gets its own row.
        if (optimaAccess.CIV)
        {
            return key;
        }

        string suffix = "." + optimaAccess.Application.HASPKeyNumberEx.Trim();
        // The suffix is cut so the result fits in 49 characters. For example, a 45-character key
        // leaves room for 4, so ".12345" becomes ".123"; a 49-character key gets no suffix.
        int maxKeyLength = 49 - key.Length;
        return key + (suffix.Length <= maxKeyLength ? suffix : suffix.Substring(0, maxKeyLength));
    }

    public static string ReadText(string key)
    {
        object scalar = OptimaContext.Instance.Data.SqlUtils
            .GetSqlScalar(
                "SELECT KTx_Value FROM CDN.KonfigText WHERE KTx_Key = @key",
                true,
                new SqlParameter("@key", System.Data.SqlDbType.NVarChar, 49) { Value = key });
        // Returns null when no row matches.
        return scalar?.ToString();
    }

    public static void Publish(string key, string text)
    {
        try
        {
            // The update runs first and the insert only when no row was updated. If two writers
            // both miss the row and both insert, the loser's duplicate-key error is logged and its
            // write dropped, so the other writer's value stays.
            OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(
                @"
UPDATE CDN.KonfigText WITH (ROWLOCK) SET KTx_Value = @value WHERE KTx_Key = @key;
IF @@ROWCOUNT = 0
    INSERT INTO CDN.KonfigText (KTx_Key, KTx_Value) VALUES (@key, @value);
",
                true,
                new SqlParameter("@key", System.Data.SqlDbType.NVarChar, 49) { Value = key },
                new SqlParameter("@value", System.Data.SqlDbType.NVarChar, -1) { Value = text });
        }
        catch (SqlException ex) when (ex.Number == 2627 || ex.Number == 2601)
        {
            _log.Debug("Agenci AI: rownolegly INSERT wiersza KonfigText '" + key + "' — zapis pominiety.", ex);
        }
    }

    public static bool PublishCompareAndSwap(string key, string expectedText, string newText)
    {
        try
        {
            // A null expected text means "create only if absent", and UPDLOCK with HOLDLOCK keeps
            // the existence check and the insert together. Otherwise the row is replaced only if
            // it still holds expectedText. Example: the row holds "a", a caller expecting "a"
            // writes "b" and gets true; a second caller also expecting "a" then updates 0 rows and
            // gets false.
            object result = OptimaContext.Instance.Data.SqlUtils.GetSqlScalar(
                @"
DECLARE @affected INT = 0;
IF @expected IS NULL
BEGIN
    INSERT INTO CDN.KonfigText (KTx_Key, KTx_Value)
    SELECT @key, @value
     WHERE NOT EXISTS (SELECT 1 FROM CDN.KonfigText WITH (UPDLOCK, HOLDLOCK) WHERE KTx_Key = @key);
    SET @affected = @@ROWCOUNT;
END
ELSE
BEGIN
    UPDATE CDN.KonfigText WITH (ROWLOCK) SET KTx_Value = @value WHERE KTx_Key = @key AND KTx_Value = @expected;
    SET @affected = @@ROWCOUNT;
END
SELECT @affected;
",
                true,
                new SqlParameter("@key", System.Data.SqlDbType.NVarChar, 49) { Value = key },
                new SqlParameter("@expected", System.Data.SqlDbType.NVarChar, -1) { Value = (object)expectedText ?? System.DBNull.Value },
                new SqlParameter("@value", System.Data.SqlDbType.NVarChar, -1) { Value = newText });
            return Convert.ToInt32(result) == 1;
        }
        catch (SqlException ex) when (ex.Number == 2627 || ex.Number == 2601)
        {
            // A concurrent insert that wins the race counts as a lost swap.
            return false;
        }
    }
}
