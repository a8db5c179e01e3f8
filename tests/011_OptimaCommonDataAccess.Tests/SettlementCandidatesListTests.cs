using Moq;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.KasaBank;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Optima.Common.Enums;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    /// <summary>
    /// The list of cash/bank documents offered for settlement. It reads today's date through the
    /// shared list context, so it runs with the other tests that set that context.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class SettlementCandidatesListTests
    {
        [Fact]
        public void CandidatesAreTheDocumentsStillOpenForSettlement()
        {
            var access = new Mock<IOptimaAccess>();
            access.Setup(a => a.GlobalVariables).Returns(new GlobalVariables(access.Object));
            var optimaContext = new Mock<IOptimaContext>();
            optimaContext.Setup(c => c.OptimaAccess).Returns(access.Object);
            IOptimaContext contextBefore = ListDataProviderBase.Context;
            ListDataProviderBase.Context = optimaContext.Object;
            try
            {
                var context = new MsSqlDataContext(access.Object, new OpDbSecureConnectionInfo("Data Source=.;Initial Catalog=Firma"));
                IListDataProvider list = new KandydaciDoRozliczeniaDataProvider(context);

                Assert.Equal("DKB_Rozliczono = " + (int)StatusRozliczenia.NieRozliczono, list.MandatoryFilter);
            }
            finally
            {
                ListDataProviderBase.Context = contextBefore;
            }
        }
    }
}
