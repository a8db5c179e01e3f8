/*
 * Checks GetKierunekKB on two bill types: a sales bill maps to KierunekKB.Przychod, a purchase
 * bill to KierunekKB.Rozchod.
 */
using Optima.Common.Enums;
using Xunit;

namespace OptimaCommon.Tests
{
    /// <summary>
    /// Cash directions of document types.
    /// </summary>
    public class OptimaTypeExtensionsTests
    {
        [Fact]
        public void SalesBillIsAnInflowAndPurchaseBillAnOutflow()
        {
            Assert.Equal(KierunekKB.Przychod, OptimaType.RachunekSprzedazy.GetKierunekKB());
            Assert.Equal(KierunekKB.Rozchod, OptimaType.RachunekZakupu.GetKierunekKB());
        }
    }
}
