using System;
using System.Collections.Generic;
using System.IO;
using Optima.Common;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Xunit;

namespace Optima.Tests012.Printing
{
    /// <summary>
    /// Two Crystal printouts of one report exported to PDF files as the print menu runs them (Wydruk.Wykonaj with a file
    /// device, then 012's printout executor), after a sign-in: the print proxy that PrintProxyHost starts from beside the
    /// running assembly writes them (stubs/CRAXDRT). Mono lacks the printer-queue lookup's System.Printing; it must not stop them.
    /// </summary>
    public class CrystalPrintoutTests
    {
        [Fact]
        public void TwoPrintoutsOfOneReportAreExportedToPdfFiles()
        {
            var service = LoginServiceTests.Start(out var context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            context.Version = VersionFactory.GetAssemblyFileVersion(); // as the start's LoginService sets it
            string folder = Path.Combine(Path.GetTempPath(), "crystal-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            foreach (int copy in new[] { 1, 2 })
            {
                // The printout names its set, as one run from the tree does (the set's lookup is T-SQL); no question
                // whether to open the file afterwards.
                var wydruk = new Wydruk(false, RodzajWydruku.RegularnyWydruk, null)
                {
                    Typ = TypWydruku.Crystal, Nazwa = "Faktura", NazwaZestawu = "Faktury", Definicja = "RPT Faktura", CanViewExportedFile = false,
                    Parametry = "@PAR ?@S20|Miasto|Miasto:'Kraków'@? PAR@ @PAR ?@n-14.0|Kopia|Kopia:" + copy + "@? PAR@"
                };
                // The print menu lists the printout's export formats first, which makes its executor; that reads the
                // company's SQL login unless the connection is trusted, and the stored login is encrypted (README).
                context.LoginData.Login.Firm.Trusted_Connection = 1;
                Assert.Contains(UrzadzenieWydrukuFormatEksportu.PortableDocFormat, wydruk.ObslugiwaneFormatyEksportu);
                context.LoginData.Login.Firm.Trusted_Connection = 0;
                var device = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.PlikEksp);
                var file = device.ParametryUrzadzenia.ParametryPlikuEksp;
                file.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
                file.Katalog = folder;
                file.Plik = Path.Combine(folder, "faktura" + copy + ".pdf");

                wydruk.Wykonaj(device, new Dictionary<string, DynamicVariable>(), null, null, null);

                Assert.True(new FileInfo(file.Plik).Length > 0);
                Assert.Equal(copy, Convert.ToInt32(wydruk.ParametryDynamiczne["KOPIA"].Value));
            }
            Directory.Delete(folder, true);
        }
    }
}
