/*
 * Shows a warning when the current operator's offline KSeF certificate is missing or expired.
 * WarnIfNeeded first requires that KSeF exchange is switched on for the company, that the operator
 * sends invoices to KSeF, and that the configured work mode is 2, 3 or 4. It then asks
 * GetStateForCurrentOperator, which reads the operator's certificate columns with one SQL query
 * and classifies them as Missing, Expired or Valid. A database error is logged and treated as
 * Valid, so no warning appears.
 */
using System;
using System.Data.SqlClient;
using CDNBase;
using log4net;

namespace Optima.Common.Logic.KSeF
{
    public static class KSeFOfflineCertificateWarning
    {
        private static readonly ILog logger =
            LogManager.GetLogger(typeof(KSeFOfflineCertificateWarning));

        private static bool IsOptInMode(int mode)
        {
            // Modes 2 to 4 inclusive need the offline certificate, and any other value skips the
            // warning.
            return mode >= 2
                && mode <= 4;
        }

        public static void WarnIfNeeded(OptimaContext context)
        {
            if (context.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") != 1)
                return;
            IParametryOperatora operatorParam =
                context.OptimaAccess.LoginInfo.OperatorParam;
            if (operatorParam.WysylanieFakturDoKSeF != 1)
                return;
            int mode = context.ConfigAccess.GetIntValue("KSeFTrybPracySystemu");
            if (!IsOptInMode(mode))
                return;

            DateTime validTo;
            KSeFOfflineCertificateState state =
                GetStateForCurrentOperator(context, out validTo);
            if (state == KSeFOfflineCertificateState.Valid)
                return;

            // The mode description goes into both messages, and the expired message also gets the
            // expiry date formatted as yyyy-MM-dd.
            string modeName = KSeFWorkModeDecider.DescribeMode(mode);
            if (state == KSeFOfflineCertificateState.Missing)
            {
                context.MessageShower.ShowMessage(OptimaMessageId.KSeF_BrakCertyfikatuOffline, modeName);
                return;
            }

            context.MessageShower.ShowMessage(
                OptimaMessageId.KSeF_CertyfikatOfflineWygasl,
                modeName,
                validTo.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// Select the state of KSeF offline certificate for current operator.
        /// </summary>
        public static KSeFOfflineCertificateState GetStateForCurrentOperator(
            OptimaContext context, out DateTime validTo)
        {
            validTo = DateTime.MinValue;
            try
            {
                // Each certificate and key column is cast to one character, which is enough to
                // test for presence without loading the whole value, and NULL becomes an empty
                // string.
                System.Data.DataTable table = context.Data.SqlUtils.GetSqlDataTable(@"SELECT TOP 1
                      ISNULL(CAST(Ope_KSeFCertificateOffline AS varchar(1)), '') AS Certyfikat,
                      ISNULL(CAST(Ope_KSeFCertificateOfflineKey AS varchar(1)), '') AS Klucz,
                      Ope_KSeFCertificateOfflineValidTo AS DataWaznosci
                  FROM CDN.Operatorzy
                  WHERE Ope_OpeID = @operatorId",
                    true,
                    new SqlParameter("@operatorId", context.OptimaAccess.LoginInfo.OperatorID));

                // A missing operator row is treated as a missing certificate.
                if (table.Rows.Count == 0)
                    return KSeFOfflineCertificateState.Missing;

                System.Data.DataRow row = table.Rows[0];
                bool hasCertAndKey =
                    !string.IsNullOrEmpty(Convert.ToString(row["Certyfikat"]))
                    && !string.IsNullOrEmpty(Convert.ToString(row["Klucz"]));
                if (!hasCertAndKey)
                    return KSeFOfflineCertificateState.Missing;

                // A certificate and key with no expiry date count as valid, and validTo stays
                // DateTime.MinValue.
                if (row["DataWaznosci"] == null || row["DataWaznosci"] == DBNull.Value)
                    return KSeFOfflineCertificateState.Valid;

                validTo = Convert.ToDateTime(row["DataWaznosci"]);
                // Expiry is compared with local time inclusively, so a certificate whose validity
                // ends exactly now is already Expired.
                return validTo <= DateTime.Now
                    ? KSeFOfflineCertificateState.Expired
                    : KSeFOfflineCertificateState.Valid;
            }
            catch (Exception ex)
            {
                // Don't block the main flow on an SQL error - assume valid.
                logger.Warn("KSeF: nie udało się sprawdzić stanu certyfikatu KSeF offline operatora.", ex);
                return KSeFOfflineCertificateState.Valid;
            }
        }
    }
}
