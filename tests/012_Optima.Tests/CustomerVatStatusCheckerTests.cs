/*
 * Two tests on the contractor side of the AI chat. The first logs in, runs the add-contractor
 * command, then runs the VAT-payer check with the register library stored as a custom assembly.
 * The second passes a hand-built account-number response for two customers sharing one NIP to the
 * one-package processor. It checks that each customer keeps its own account.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CDNHeal;
using Moq;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.Helpers.Customer;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The AI chat's add-contractor command and the VAT-payer check it runs on the new contractor: the command stops at
    /// its licence check (no key server), and the check, with the register library (VATSTATUS_OPT, stubs/) in place as a
    /// download would leave it, ends where the register cannot be reached: a failed check with the service-error text.
    /// </summary>
    public class CustomerVatStatusCheckerTests
    {
        [Fact]
        public void AddContractorStopsAtItsLicenceCheckAndTheVatCheckEndsAtTheUnreachableRegister()
        {
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);

            // Handle gets a success text with a {0} placeholder and a failure text. When it does
            // not succeed, Description carries the failure text unchanged.
            var chat = new AiAssistantCommandHandler().Handle(AiAssistantCommandType.AddContractor,
                new Dictionary<string, object> { { "nip", "5250001122" } }, "Dodano {0}", "Nie dodano kontrahenta");
            Assert.False(chat.Success);
            Assert.Equal("Nie dodano kontrahenta", chat.Description);
            // The command type is internal, so it is created by reflection through its non-public
            // constructor. IsEligible returning false is the check that stopped Handle.
            var command = Activator.CreateInstance(typeof(AiAssistantCommandHandler).Assembly.GetType("CustomerRegistryImport.AddContractorCommand", true), true);
            Assert.False((bool)command.GetType().GetMethod("IsEligible").Invoke(command, null));

            // The library bytes are read from the test output folder and stored as a custom
            // assembly. GetAssembly then loads them back before the checker needs them.
            var library = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VATSTATUS_OPT.dll"));
            context.Data.DbAssembliesManager.SetCustomAssembly("VATSTATUS_OPT", library);
            context.Data.DbAssembliesManager.GetAssembly("VATSTATUS_OPT");
            // Only Nip and Akronim are set up on the mocked contractor; other members return Moq
            // defaults.
            var contractor = new Mock<IKontrahent>();
            contractor.SetupGet(k => k.Nip).Returns("5250001122");
            contractor.SetupGet(k => k.Akronim).Returns("HURTPAP");

            // The checker returns the status, and message is an out value it sets alongside that
            // status.
            var status = new CustomerVatStatusChecker(context.Data, context.LoginData.Login).GetStatusFromService(contractor.Object, out string message, false);

            Assert.Equal(ActiveVATPayerCheckResult.OtherWebServiceError, status);
            // The expected text comes from the same helper, given only the status with null
            // details and false, so the test does not hard-code the wording.
            Assert.Equal(CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.OtherWebServiceError, null, null, null, false), message);
        }

        [Fact]
        public void AccountsOfTwoCustomersSharingANipStayWithEachCustomer()
        {
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            // The response is built from ExpandoObjects holding Exception, RequestId and Entries.
            // Each entry has an Identifier and a Subjects list whose item carries a Nip. Both
            // entries list the same subject, so both accounts come back under one NIP.
            dynamic subject = new System.Dynamic.ExpandoObject();
            subject.Nip = "5250001122";
            dynamic entry1 = new System.Dynamic.ExpandoObject();
            entry1.Identifier = "11111111111111111111111111";
            entry1.Subjects = new List<object> { subject };
            dynamic entry2 = new System.Dynamic.ExpandoObject();
            entry2.Identifier = "22222222222222222222222222";
            entry2.Subjects = new List<object> { subject };
            dynamic response = new System.Dynamic.ExpandoObject();
            response.Exception = null;
            response.RequestId = "R1";
            response.Entries = new List<object> { entry1, entry2 };
            // The two customers share the NIP, but each owns one of the two accounts. Ids 1 and 2
            // are what the assertions look up.
            var customers = new List<CustomerWithAccountNumbersData>
            {
                new CustomerWithAccountNumbersData(1, "5250001122", "ODDZIAL1", new List<string> { "11111111111111111111111111" }),
                new CustomerWithAccountNumbersData(2, "5250001122", "ODDZIAL2", new List<string> { "22222222222222222222222222" }),
            };

            // The processor gets the customers, the list of both account numbers, the response and
            // today's date.
            CustomersAccountNumbersCheckResult result = new CustomersAccountNumbersCheckerOnePackageResponseProcessor().ProcessOnePackageResponse(
                customers, new List<string> { "11111111111111111111111111", "22222222222222222222222222" }, response, DateTime.Today, 1, false);

            Assert.Equal(2, result.PerCustomersResults.Count);
            // Customer 2's single checked account must be its own number, not the one listed for
            // customer 1 under the same NIP.
            Assert.Equal("22222222222222222222222222", result.PerCustomersResults.Find(r => r.CustomerId == 2).AccountNumbersCheckResults.Single().AccountNumber);
        }
    }
}
