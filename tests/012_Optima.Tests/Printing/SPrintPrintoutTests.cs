using System;
using System.IO;
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.LegacySPrint;
using Xunit;

namespace Optima.Tests012.Printing
{
    /// <summary>
    /// Two sPrint printouts exported to PDF by 012's sPrint executor, as its manager drives it (the company connection,
    /// then the export), after a sign-in: through 007's proxy they reach the sPrint stand-in installed beside the program
    /// (sPrint/ from stubs/sPrint), whose licence check at the licence server the program hands it refuses.
    /// </summary>
    public class SPrintPrintoutTests
    {
        [Fact]
        public void TwoReportsExportedToPdfStopAtTheBackendsLicenceCheck()
        {
            var service = LoginServiceTests.Start(out _);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            string folder = Path.Combine(Path.GetTempPath(), "sprint-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            foreach (int id in new[] { 1, 2 })
            {
                var wydruk = new Wydruk(false, RodzajWydruku.RegularnyWydruk, null) { Typ = TypWydruku.sPrint };
                wydruk.Definicja = "<report><query>SELECT TrN_NumerPelny FROM CDN.TraNag WHERE TrN_TrNId = " + id + "</query>"
                    + "<parameter name=\"Miasto\" type=\"String\">Kraków</parameter><parameter name=\"Kopia\" type=\"Int64\">" + id + "</parameter></report>";
                var executor = new WykonywaczWydrukuDedykowany_sPrint2(wydruk, null);
                executor.UstawDanePolaczeniaZBaza("127.0.0.1", "firma_demo", false, "ksiegowa", "haslo".ToSecureString());
                string file = Path.Combine(folder, "wydruk" + id + ".pdf");

                // The backend checks its licence at the licence server the program hands it, which refuses: the
                // executor's own error for an sPrint failure, and no file.
                var error = Assert.Throws<Exception>(() => executor.EksportujDoPliku(UrzadzenieWydrukuFormatEksportu.PortableDocFormat, file));

                Assert.Contains("refused the licence", error.Message);
                Assert.False(File.Exists(file));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AFilterAppendedAgainToAReportWithoutWhereStandsAlone()
        {
            var service = LoginServiceTests.Start(out _);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            var wydruk = new Wydruk(false, RodzajWydruku.RegularnyWydruk, null) { Typ = TypWydruku.sPrint };
            wydruk.Definicja = "<report><query>SELECT TrN_NumerPelny FROM CDN.TraNag</query></report>";
            var executor = new WykonywaczWydrukuDedykowany_sPrint2(wydruk, null);

            // The first filter adds the WHERE; the second, appended, has no definition filter to join.
            executor.UstawFiltr("TrN_TrNId = 1", true);
            executor.UstawFiltr("TrN_TrNId = 2", true);

            Assert.Equal("TrN_TrNId = 2", executor.FiltrBiezacy_Silnik);
        }
    }
}
