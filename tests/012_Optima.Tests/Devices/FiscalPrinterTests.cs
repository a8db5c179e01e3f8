using System;
using System.Collections.Generic;
using System.Linq;
using CDNBase;
using CDNKONFIGLib;
using Moq;
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Logic.DrukarkaFiskalna;
using Xunit;

namespace Optima.Tests012.Devices
{
    /// <summary>
    /// A receipt fiscalised as the native side does it (COM CDN.Fiskalizacja_DOTNET: put_Login with the operator's login,
    /// raw_Fiskalizuj with the document id) on a machine where the configured printer's driver is not installed: the
    /// header and the two items are read (the company database's T-SQL answered by a scripted connection), loading the
    /// driver fails, the document is marked as failed and the driver's message reaches the caller.
    /// </summary>
    public class FiscalPrinterTests
    {
        [Fact]
        public void ReceiptEndsInTheMissingDriverError()
        {
            var db = new ScriptedDbConnection()
                .Answer("TraNagDlaFiskalizacji", ScriptedDbConnection.Table(
                    new[] { "TrN_Rodzaj", "TrN_TypDokumentu", "TrN_FaId", "TrN_Bufor", "TrN_Korekta", "TrN_VaNId", "TrN_RycID", "TrN_KPRID", "TrN_TypNB", "TrN_Waluta", "TrN_NumerPelny", "MagZakaz" },
                    new[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(string), typeof(string), typeof(string) },
                    new object[] { 305000, 305, 0, 0, 0, 0, 0, 0, 0, "PLN", "PA/7/2024", "" }))
                .Answer("From cdn.TraElem", ScriptedDbConnection.Table(
                    new[] { "TrE_TwrNazwa", "TrE_IloscJm", "TrE_JM", "TrE_CenaWWD", "TrE_Stawka", "TrE_Flaga", "TrE_WartoscBruttoWal" },
                    new[] { typeof(string), typeof(decimal), typeof(string), typeof(decimal), typeof(decimal), typeof(int), typeof(decimal) },
                    new object[] { "Chleb", 2m, "szt", 4.50m, 5m, 2, 9.00m },
                    new object[] { "Mleko", 1m, "l", 3.20m, 5m, 2, 3.20m }));
            var settings = new Dictionary<string, string>
            {
                { "Fiskalne_Driver", "dalnerix:msp:posnet:thermal" }, { "Fiskalne_Port", "COM1" }, { "Fiskalne_Baudrate", "9600" }
            };
            var konfig = new Mock<IKonfiguracja>();
            konfig.Setup(k => k.get_Value(It.IsAny<string>())).Returns((string name) => settings.TryGetValue(name, out string value) ? value : null);
            var login = new Mock<ILogin>();
            login.Setup(l => l.OperatorID).Returns(1);
            login.Setup(l => l.CreateObject("CDNKonfig.Konfiguracja")).Returns(konfig.Object);
            login.Setup(l => l.GetConnection(It.IsAny<int>())).Returns(() =>
            {
                var connection = new ScriptedDbConnection(db);
                connection.Open();
                return new ADODB.Connection(connection);
            });

            IFiskalizacja_DOTNET fiskalizacja = new Fiskalizacja_DOTNET();
            fiskalizacja.put_Login(login.Object);
            var error = Assert.Throws<OptimaMessageException>(() => fiskalizacja.raw_Fiskalizuj(7));

            Assert.Equal(OptimaMessageId.OptimaOpisExceptionId, error.MessageId);
            Assert.Contains("dalnerix:msp:posnet:thermal", Convert.ToString(error.Parameters["Opis"]));
            Assert.Contains(db.Commands, c => c.Sql.Contains("From cdn.TraElem Where TrE_Kaucja=0 And TrE_TrNId = 7"));
            // a driver that failed to load (-3), then the failed fiscalisation (9999), on the document
            var marks = db.Commands.Select(c => c.Sql).Where(sql => sql.Contains("TrN_FiskalnaErr") && sql.Contains("TrN_TrNId = 7")).ToList();
            Assert.Equal(2, marks.Count);
            Assert.Contains("TrN_FiskalnaErr = -3", marks[0]);
            Assert.Contains("TrN_FiskalnaErr = 9999", marks[1]);
        }
    }
}
