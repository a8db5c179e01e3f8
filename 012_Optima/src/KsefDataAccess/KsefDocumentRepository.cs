using ContractorLookupModels;
using Dapper;
using Optima.Core.Abstractions;

namespace KsefDataAccess
{
    /// <summary>
    /// Reads the contractor of a KSeF document (CDN.DokumentyKSeF) for the contractor verification agent.
    /// </summary>
    internal class KsefDocumentRepository
    {
        private readonly IOptimaDbConnectionFactory _connectionFactory;

        public KsefDocumentRepository(IOptimaDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// The invoice's subject as the document names it; null when the document does not exist.
        /// existsInDictionary tells whether the document is joined to a contractor of CDN.Kontrahenci.
        /// </summary>
        public ContractorLookupDto GetInvoiceSubject(int ksefDocumentId, out bool existsInDictionary)
        {
            existsInDictionary = false;
            string sql = @"
SELECT COALESCE(DKF_NIP, '') AS DKF_NIP, COALESCE(DKF_PelnaNazwa, '') AS DKF_PelnaNazwa, COALESCE(DKF_PodmiotId, 0) AS DKF_PodmiotId
FROM CDN.DokumentyKSeF
WHERE DKF_DKFID = @KsefDocumentId";

            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                var row = connection.QueryFirstOrDefault<SubjectRow>(sql, new { KsefDocumentId = ksefDocumentId });
                if (row == null)
                {
                    return null;
                }

                existsInDictionary = row.DKF_PodmiotId != 0;
                return new ContractorLookupDto { Nip = row.DKF_NIP, Nazwa = row.DKF_PelnaNazwa };
            }
        }

        private class SubjectRow
        {
            public string DKF_NIP { get; set; }
            public string DKF_PelnaNazwa { get; set; }
            public int DKF_PodmiotId { get; set; }
        }
    }
}
