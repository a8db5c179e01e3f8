/*
 * Tests SlownikiService's payment-form dictionaries against a company table seeded through
 * LoginServiceTests.Execute, after ADMIN signs in through the login service. The id-to-name
 * dictionary keeps only the rows whose FPl_Nieaktywny is 0. FormyPlatnosciObj, given a form loaded
 * through the same session, contains that form as a key. A separate test checks ZipHelper: zipping
 * a changed file and unzipping it again onto the same target leaves the new content.
 */
using System.Collections.Generic;
using System.IO;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The module services read their dictionaries for the screens through the company session of the signed-in
    /// operator: the payment forms (CDN.FormyPlatnosci) offered are the active ones.
    /// </summary>
    public class ModuleServicesTests
    {
        [Fact]
        public void PaymentFormsOfferedAreTheActiveOnesOfTheCompany()
        {
            // The table is created if absent and emptied, so rows from other tests do not count.
            // Row 2 is marked inactive with 1.
            LoginServiceTests.Execute(
                "CREATE TABLE IF NOT EXISTS CDN.FormyPlatnosci (FPl_FPlId integer PRIMARY KEY, FPl_Nazwa varchar(40) NOT NULL, FPl_Nieaktywny smallint NOT NULL DEFAULT 0);" +
                "DELETE FROM CDN.FormyPlatnosci;" +
                "INSERT INTO CDN.FormyPlatnosci VALUES (1, 'gotówka', 0), (2, 'czek', 1), (3, 'przelew', 0)");
            var service = LoginServiceTests.Start(out OptimaContext context);
            // GetOperatorProperties is called before Login, the same order the other tests in this
            // document use.
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);

            using (var slowniki = new SlownikiService(context))
                Assert.Equal(new Dictionary<int, string> { { 1, "gotówka" }, { 3, "przelew" } }, slowniki.FormyPlatnosci);
        }

        [Fact]
        public void PaymentFormOfAFormIsAmongThoseOfferedForIt()
        {
            LoginServiceTests.Execute(
                "CREATE TABLE IF NOT EXISTS CDN.FormyPlatnosci (FPl_FPlId integer PRIMARY KEY, FPl_Nazwa varchar(40) NOT NULL, FPl_Nieaktywny smallint NOT NULL DEFAULT 0);" +
                "DELETE FROM CDN.FormyPlatnosci;" +
                "INSERT INTO CDN.FormyPlatnosci VALUES (1, 'gotówka', 0), (3, 'przelew', 0)");
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);

            var session = context.OptimaAccess.CreateSession();
            // Loads the form with id 3 through the signed-in session, which is the session then
            // passed to FormyPlatnosciObj.
            var przelew = (OP_KASBOLib.IFormaPlatnosci)session.CreateObject("CDN.FormyPlatnosci", "FPl_FPlId = 3");
            using (var slowniki = new SlownikiService(context))
                Assert.True(slowniki.FormyPlatnosciObj(przelew, session).ContainsKey(przelew));
        }

        [Fact]
        public void UnzippingAgainReplacesTheFileUnzippedBefore()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // The target sits in an "out" subfolder that does not exist yet, so the first
                // unzip must also create it.
                string source = Path.Combine(folder, "eksport.xml"), archive = Path.Combine(folder, "eksport.zip"), target = Path.Combine(folder, "out", "import.xml");
                var zip = new ZipHelper();
                File.WriteAllText(source, "<a/>");
                zip.ZipFile(source, archive);
                zip.UnzipFile(archive, target);
                File.WriteAllText(source, "<b/>");
                zip.ZipFile(source, archive);
                // The second unzip writes onto an existing file. The assertion shows it is
                // overwritten, not kept and not failing.
                zip.UnzipFile(archive, target);
                Assert.Equal("<b/>", File.ReadAllText(target));
            }
            finally
            {
                // The recursive delete also removes the archive and the "out" folder.
                Directory.Delete(folder, true);
            }
        }
    }
}
