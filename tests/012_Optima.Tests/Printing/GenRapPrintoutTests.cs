using Optima.Common;
using Optima.Common.Logic.Wydruki;
using Xunit;

namespace Optima.Tests012.Printing
{
    /// <summary>
    /// 012's GenRap executor takes the filter the printout run gives it (the application's filter), as the engine gets it.
    /// </summary>
    public class GenRapPrintoutTests
    {
        [Fact]
        public void TheGivenFilterIsTheEnginesFilter()
        {
            // After a sign-in, as the printout's repository needs its operator.
            var service = LoginServiceTests.Start(out _);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            var wydruk = new Wydruk(false, RodzajWydruku.RegularnyWydruk, null) { Typ = TypWydruku.GenRap };
            var executor = new WykonywaczWydrukuDedykowany_GenRap(wydruk, null);

            executor.UstawFiltr("TrN_TrNId = 1", false);

            Assert.Equal("TrN_TrNId = 1", executor.FiltrBiezacy_Silnik);
        }
    }
}
