using Dapper;
using KsefApiHistory;
using Optima.Core.Abstractions;
using System;

namespace KsefDocumentPersistence
{
    /// <summary>
    /// Reads what the invoice qualification agent is given about a KSeF document (CDN.DokumentyKSeF): the seller's
    /// tax id and how the seller's earlier KSeF documents were registered.
    /// </summary>
    internal class KsefDocumentRepository
    {
        private readonly IOptimaDbConnectionFactory _connectionFactory;

        public KsefDocumentRepository(IOptimaDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>The document's tax id; null when the document does not exist.</summary>
        public string GetNip(int ksefDocumentId)
        {
            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                return connection.QueryFirstOrDefault<string>(
                    "SELECT COALESCE(DKF_NIP, '') FROM CDN.DokumentyKSeF WHERE DKF_DKFID = @KsefDocumentId",
                    new { KsefDocumentId = ksefDocumentId });
            }
        }

        /// <summary>
        /// Earlier documents with the same tax id: how many became purchase invoices (DKF_TrNId) and how many
        /// went to the VAT register (DKF_VaNId); none for a document without a tax id.
        /// </summary>
        public KsefInvoiceHistory GetHistory(int ksefDocumentId, string nip)
        {
            // A document without a tax id has no seller to look back on (as KsefDataRepository's category history).
            if (string.IsNullOrEmpty(nip))
            {
                return new KsefInvoiceHistory();
            }

            string sql = @"
SELECT
    SUM(CASE WHEN COALESCE(DKF_TrNId, 0) <> 0 THEN 1 ELSE 0 END) AS FzCount,
    SUM(CASE WHEN COALESCE(DKF_VaNId, 0) <> 0 THEN 1 ELSE 0 END) AS RvCount
FROM CDN.DokumentyKSeF
WHERE DKF_NIP = @Nip AND DKF_DKFID <> @KsefDocumentId";

            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                var row = connection.QueryFirstOrDefault<HistoryRow>(sql, new { Nip = nip, KsefDocumentId = ksefDocumentId });
                return new KsefInvoiceHistory { FzCount = row?.FzCount ?? 0, RvCount = row?.RvCount ?? 0 };
            }
        }

        /// <summary>
        /// No part reads or writes the e-invoice XML of a CDN.DokumentyKSeF document: the documents come from the KSeF
        /// import service (Optima.Core's IKSeFImportService), which is in no part.
        /// </summary>
        public string GetInvoiceXml(int ksefDocumentId)
        {
            throw new NotSupportedException("No part stores the e-invoice XML of a KSeF document (the KSeF import service, Optima.Core, is in no part).");
        }

        private class HistoryRow
        {
            public int? FzCount { get; set; }
            public int? RvCount { get; set; }
        }
    }
}
