/*
 * Declares a WCF service with one stock diagnostic operation, which takes a user and password and
 * returns a serializable result of status, schema validity, article count, elapsed time, sample
 * XML and a message.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace NorvoNor
{
    [DataContract(Namespace="http://talderix.example/xl/diagnostics")]
    public sealed class StockDiagnosticResult
    {
        [DataMember] public string Status { get; set; }
        [DataMember] public bool SchemaValid { get; set; }
        [DataMember] public int ArticleCount { get; set; }
        [DataMember] public long ElapsedMilliseconds { get; set; }
        [DataMember] public string SampleXml { get; set; }
        [DataMember] public string Message { get; set; }
    }

    /// <summary>
    /// Clients see the contract under the name ISOAPService, not the interface name.
    /// </summary>
    [ServiceContract(Name = "ISOAPService", Namespace = "http://WelbelioXl_GalneVex.Server.Services")]
    public interface IStockDiagnosticService
    {
        [OperationContract] StockDiagnosticResult DiagnoseArticleStock(string user, string password);
    }
}
