using System;
using System.Configuration;
using System.Linq;
using AdeClient;
using CDNBase;
using StandIns;
using Xunit;

namespace AdeClient.Tests
{
    /// <summary>
    /// The client as the program's host drives it through COM (a session creates AdeClient.CommunicationAdmin and
    /// AdeClient.CommunicationUser), logged in through CDNBase to the test databases, against a stand-in of the
    /// exchange service on 127.0.0.1 that the service-address settings point at.
    /// </summary>
    [Collection("certificates")]
    public class CommunicationTests : IDisposable
    {
        private const string Data = "<Dane><Dokument Numer=\"FS/7/2026\" Kwota=\"99.90\" /></Dane>";
        private readonly TestCertificates certificates;
        private readonly ExchangeStandIn service;
        private readonly ApplicationClass application;
        private readonly ILogin login;

        public CommunicationTests(TestCertificates certificates)
        {
            this.certificates = certificates;
            service = new ExchangeStandIn { DivisionCertificate = Convert.ToBase64String(certificates.Division.RawData) };
            // Writing through the settings indexer changes only the values held in memory for this
            // run; nothing is saved to a configuration file.
            var settings = (ApplicationSettingsBase)typeof(CommunicationAdmin).Assembly.GetType("AdeClient.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["AdeClient_AdminSrv_Admin"] = service.Url + "Admin.asmx";
            settings["AdeClient_UserSrv_User"] = service.Url + "User.asmx";

            TestDatabase.Create();
            application = new ApplicationClass { KonfigConnectStr = TestDatabase.ConnectionString };
            login = application.Login(TestDatabase.Operator, "", TestDatabase.Firm);
            // the division's certificate, as SelectDivision stores it after enrolment
            new Config(login).SetValue("ADE.CurrentDivision.Certificate", Convert.ToBase64String(certificates.DivisionPfx));
        }

        public void Dispose()
        {
            application.LoginOut();
            service.Dispose();
        }

        private string SendAndReceive(AdoSession session)
        {
            var admin = (IAdmin)session.CreateObject("AdeClient.CommunicationAdmin");
            admin.SetLogin(login);
            admin.SetCredentials(service.AccountId, service.Password);
            IDivision division = admin.ListDivisions().Single();

            var user = (CommunicationUser)session.CreateObject("AdeClient.CommunicationUser");
            user.SetLogin(login);
            user.SetCredentials(service.AccountId, service.Password);
            IMessage message = new Message();
            message.AccountingData = Data;
            message.Destination = division.Id;
            message.DestinationType = DestinationTypeEnum.Division;
            user.SendMessage(message);

            IMessageInformation sent = user.ListMessages(Direction.Incoming, Status.All).Single();
            return user.ReceiveMessage(sent.Id).AccountingData;
        }

        [Fact]
        public void Message_sent_to_the_division_is_listed_and_received_back()
        {
            string received = SendAndReceive(login.CreateSession());

            Assert.Equal(Data, received);
            Assert.Equal(new[] { "Login", "Login", "GetDivisions", "Login", "GetDivision", "StartMessageToDivisions", "AppendChunk", "EndMessage",
                "ListMessages", "GetMessageInformation", "GetChunk" }, service.Calls);
        }

        [Fact]
        public void Message_larger_than_the_configured_chunk_goes_and_comes_in_chunks()
        {
            // The sealed envelope is larger than 512 bytes even though the data itself is short.
            // The upload therefore needs more than one AppendChunk, and the download must take as
            // many GetChunk calls.
            new Config(login).SetValue("Ade.ChunkSize", "512");

            string received = SendAndReceive(login.CreateSession());

            Assert.Equal(Data, received);
            Assert.True(service.Calls.Count(c => c == "AppendChunk") > 1);
            Assert.Equal(service.Calls.Count(c => c == "AppendChunk"), service.Calls.Count(c => c == "GetChunk"));
        }

        [Fact]
        public void Wrong_password_is_reported_as_the_service_fault_type()
        {
            var admin = (IAdmin)login.CreateSession().CreateObject("AdeClient.CommunicationAdmin");
            admin.SetLogin(login);

            var e = Assert.Throws<AdeClientException>(() => admin.SetCredentials(service.AccountId, "wrong"));

            Assert.Equal("InvalidLogin", e.Type);
            // 0x80050000 does not fit in an int, so unchecked turns it into the matching negative
            // value before the offset is added.
            Assert.Equal(unchecked((int)0x80050000) + 33658, e.HResult);
        }
    }
}
