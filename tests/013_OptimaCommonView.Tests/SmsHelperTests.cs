using System;
using System.Linq;
using CDNBase;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Exceptions;
using Optima.Common.Logic;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Logic.Sms;
using Optima.Common.View.Sms;
using Optima.Tests012;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// SmsHelper saves an SMS record for a document (the program's CDN.OptimaSmsy over the configuration database) and
    /// sends it: the SMS gateway's login asks the licence (ErpCustomerHelper.GetLoginHash), which a machine without a
    /// key refuses, so the login is turned down with the code's message and the record stays unsent (status 0).
    /// </summary>
    public class SmsHelperTests
    {
        [Fact]
        public void SmsForADocumentIsSavedAndItsSendStopsAtTheLicence()
        {
            LoginServiceTests.Execute("DELETE FROM CDN.Sms");
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            LoginServiceTests.UseTestServerCredential(context);
            new SmsConfigParameters(context).SmsFirmaNadawcaId = 7;
            IAdoSession session = context.OptimaAccess.CreateSession();
            var faktura = new OptimaObjectTypeInfoClass(null) { Type = 302, ID = 15, Name = "FA/1/2024", SubjectType = 1, SubjectId = 5 };

            var helper = new SmsHelper(context);
            helper.SaveSmsForOptimaDok(session, "600100200", faktura, 0, ProcedureId.None, AutomatSoa.Windykacja);
            // A template's text is read in T-SQL ([CDN].[MailSzablony]), which PostgreSQL refuses: no template, the text
            // is put on the record the helper holds.
            helper.OptimaSms.Tresc = "Przypominamy o terminie płatności FA/1/2024.";
            var error = Assert.Throws<OptimaMessageException>(() => helper.SendAndSaveMessage(session));

            Assert.Equal(OptimaMessageId.DANE_POTRZEBNE_DO_LOGOWANIA_DO_SERWISU_NIE_ZOSTALY_PODANE_LUB_SA_BLEDNE, error.MessageId);
            var row = session.ConfigConnection.Execute("SELECT SMS_Telefon, SMS_ObjType, SMS_ObjId, SMS_PodmiotAdresatID, SMS_Windykacja, SMS_Status FROM CDN.Sms", out object _, 1);
            Assert.Equal(new object[] { "600100200", 302, 15, 5, 1, 0 }, new[] { 0, 1, 2, 3, 4, 5 }.Select(i => row.Fields[i].Value));
        }
    }
}
