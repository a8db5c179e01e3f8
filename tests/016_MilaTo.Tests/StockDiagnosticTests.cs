/*
 * Hosts an in-process WCF service for IStockDiagnosticService on a free loopback port and runs
 * StockDiagnosticTest.Run against it, checking what it records on a SetupPageItemTesting. The fake
 * returns the configured result only for the credentials ws/pw. A valid sample gives Success and a
 * response text starting with the message and the time. A sample article with no quantity makes
 * Run throw, but the reply has already been written to the item.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using MidaNo;
using NorvoNor;
using Xunit;

namespace MilaTo.Tests
{
    /// <summary>A local stand-in for the XL web service's stock diagnostics operation.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class FakeStockDiagnosticService : IStockDiagnosticService
    {
        /// <summary>
        /// Set by the test before the host opens. With a single instance, every call sees this same
        /// object.
        /// </summary>
        public StockDiagnosticResult Result;
        /// <summary>
        /// Wrong credentials get an Error status, so a test passing other credentials would fail on
        /// the status, not on the sample.
        /// </summary>
        public StockDiagnosticResult DiagnoseArticleStock(string user, string password) =>
            user == "ws" && password == "pw" ? Result : new StockDiagnosticResult { Status = "Error", Message = "login" };
    }

    public class StockDiagnosticTests
    {
        private static void Host(StockDiagnosticResult result, Action<EndpointAddress> test)
        {
            // Binding to port 0 lets the system choose a free port, which is read and then
            // released so the service host can listen on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var address = new Uri($"http://127.0.0.1:{port}/ws");
            // Hosting a ready-made service instance requires the single-instance context mode
            // declared on the fake.
            var host = new ServiceHost(new FakeStockDiagnosticService { Result = result }, address);
            // The empty relative address puts the BasicHttpBinding endpoint at the base address
            // itself.
            host.AddServiceEndpoint(typeof(IStockDiagnosticService), new BasicHttpBinding(), "");
            host.Open();
            // Mono's ServiceHost.Open leaves an ambient transaction on this thread, which later connections would enlist in.
            System.Transactions.Transaction.Current = null;
            // Abort tears the host down at once, whether or not the test passed.
            try { test(new EndpointAddress(address)); }
            finally { host.Abort(); }
        }

        [Fact]
        public void Run_records_a_valid_stock_sample()
        {
            var result = new StockDiagnosticResult
            {
                Status = "Success", SchemaValid = true, ArticleCount = 1, ElapsedMilliseconds = 12, Message = "OK.",
                SampleXml = "<StockSample><Articles><Article><id>5</id><quantity>2</quantity></Article></Articles></StockSample>",
            };
            Host(result, endpoint =>
            {
                var item = new SetupPageItemTesting();
                // ws and pw are the only credentials the fake accepts.
                StockDiagnosticTest.Run(item, endpoint, false, "ws", "pw");
                Assert.Equal(ItemTestingResultTypes.Success, item.ItemTestingResultType);
                // The text starts with the service message followed by the 12 ms elapsed time from
                // the result.
                Assert.StartsWith("OK. Czas: 12 ms.", item.ResponseText);
            });
        }

        [Fact]
        public void Run_rejects_a_sample_article_without_quantity_but_keeps_the_reply()
        {
            var result = new StockDiagnosticResult
            {
                Status = "Success", SchemaValid = true, ArticleCount = 1, Message = "OK.",
                SampleXml = "<StockSample><Articles><Article><id>5</id></Article></Articles></StockSample>",
            };
            Host(result, endpoint =>
            {
                var item = new SetupPageItemTesting();
                // The reply reports Success, yet Run rejects the sample because its article has no
                // quantity element.
                var ex = Assert.Throws<InvalidOperationException>(() => StockDiagnosticTest.Run(item, endpoint, false, "ws", "pw"));
                Assert.Equal("Niepoprawna liczba lub zawartosc rekordow probki stanow.", ex.Message);
                // The raw reply is kept on the item even though Run threw.
                Assert.Contains("<id>5</id>", item.ResponseText);
            });
        }
    }
}
