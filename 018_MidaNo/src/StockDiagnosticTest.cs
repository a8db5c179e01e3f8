/*
 * Calls a stock diagnostic operation over a SOAP channel and records the result on the given test
 * item. The service's reply is checked in layers: the reported status and schema flag first, then
 * the returned sample XML and its article records against the reported count. Passing replies set
 * the item to Success or NoData. Timeouts and unsupported operations become readable errors, and
 * all other failures propagate.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using NorvoNor;

namespace MidaNo
{
    static class StockDiagnosticTest
    {
        public static void Run(SetupPageItemTesting item, EndpointAddress endpoint, bool https, string user, string password)
        {
            // Transport security applies only when https is true. The 20-second send timeout is
            // the limit quoted in the timeout message below.
            ChannelFactory<IStockDiagnosticService> factory = new ChannelFactory<IStockDiagnosticService>(new BasicHttpBinding(https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None) { OpenTimeout = TimeSpan.FromSeconds(3), SendTimeout = TimeSpan.FromSeconds(20), CloseTimeout = TimeSpan.FromSeconds(1), MaxReceivedMessageSize = 262144 }, endpoint);
            IClientChannel channel = null;
            try
            {
                var client = factory.CreateChannel();
                // The channel is kept separately so the finally block can abort it; it stays null
                // if CreateChannel throws.
                channel = (IClientChannel)client;
                channel.Open();
                var result = client.DiagnoseArticleStock(user, password);
                if (result == null) throw new InvalidOperationException("Pusta odpowiedz diagnostyki stanow.");
                // Response text is set before any validation, so the message and raw sample stay
                // on the item even when a later check throws.
                item.ResponseText = result.Message + " Czas: " + result.ElapsedMilliseconds + " ms.\r\n" + result.SampleXml;
                if (!result.SchemaValid || (result.Status != "Success" && result.Status != "NoData")) throw new InvalidOperationException(result.Status + ": " + result.Message);
                var sample = XDocument.Parse(result.SampleXml);
                if (sample.Root?.Name != "StockSample") throw new InvalidOperationException("Niepoprawny XML probki stanow.");
                // A missing Articles element yields an empty array, counted as zero articles.
                var articles = sample.Root.Element("Articles")?.Elements("Article").ToArray() ?? new XElement[0];
                // Example: Success with ArticleCount 0 and no Article elements fails, while NoData
                // with 0 passes; six matching articles also fail.
                if (articles.Length != result.ArticleCount || articles.Length > 5 || articles.Any(a => a.Element("id") == null || a.Element("quantity") == null) || (result.Status == "Success" && articles.Length == 0)) throw new InvalidOperationException("Niepoprawna liczba lub zawartosc rekordow probki stanow.");
                item.ItemTestingResultType = result.Status == "NoData" ? ItemTestingResultTypes.NoData : ItemTestingResultTypes.Success;
            }
            catch (ActionNotSupportedException)
            {
                throw new InvalidOperationException("Webservice XL nie obsluguje diagnostyki stanow. Zaktualizuj instancje.");
            }
            catch (TimeoutException)
            {
                throw new InvalidOperationException("Przekroczono czas odpowiedzi diagnostyki stanow (20 s).");
            }
            finally
            {
                // The channel and factory are aborted on every exit path, including success.
                if (channel != null) channel.Abort();
                factory.Abort();
            }
        }
    }
}
