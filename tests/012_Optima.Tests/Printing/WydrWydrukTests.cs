using System.Reflection;
using Moq;
using Optima.Common.Logic.Wydruki;
using Xunit;

namespace Optima.Tests012.Printing
{
    /// <summary>
    /// The COM print set (CDN.WydrWydruk): after its data is loaded, the caller reads the set's name.
    /// </summary>
    public class WydrWydrukTests
    {
        [Fact]
        public void LoadedSetShowsItsName()
        {
            var repository = new Mock<IRepozytoriumWydrukow>();
            repository.Setup(r => r.LadujDaneKompletneZestawuWydrukow(It.IsAny<ZestawWydrukow>()))
                .Callback<ZestawWydrukow>(zestaw => zestaw.Nazwa = "Faktura sprzedaży");
            var wydruk = new WydrWydruk { ZrodloID = 0, ID = 7 };
            typeof(WydrWydruk).GetField("m_Wydruk", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(wydruk, new ZestawWydrukow(true, 7, repository.Object));

            wydruk.WczytajDane(1, 0);

            Assert.Equal("Faktura sprzedaży", wydruk.Nazwa);
        }
    }
}
