using System.Collections.Generic;
using Moq;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.Wydruki;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// A set added in the printout configuration is a new set of the kind the configuration was opened for:
    /// from the additional functions' button a set of functions, from the printouts' button a set of printouts.
    /// </summary>
    // The printout repository needs a signed-in OptimaAccess, as LoginPresenterTests make it: not beside them.
    [Collection("OptimaAccess sign-in")]
    public class KonfiguracjaWydrukowPresenterTests
    {
        [Theory]
        [InlineData(RodzajWydruku.FunkcjaDodatkowa, RodzajWydruku.FunkcjaDodatkowa)]
        [InlineData(RodzajWydruku.RegularnyWydruk, RodzajWydruku.RegularnyWydruk)]
        public void NewSetTakesTheKindOfTheConfiguration(RodzajWydruku openedFor, RodzajWydruku expected)
        {
            LoginPresenterTests.Context(null, loggedIn: true);
            var printingView = new Mock<IPrintingView>();
            printingView.SetupGet(v => v.SelectedPrintoutType).Returns(openedFor);
            var presenter = new KonfiguracjaWydrukowPresenter(new Mock<IKonfiguracjaWydrukowView>().Object,
                new PrintoutsContextEventArgs(printingView.Object));

            ZestawWydrukow added = null;
            var setView = new Mock<IEdycjaZestawuWydrukowView>();
            setView.Setup(v => v.Init(It.IsAny<IDictionary<string, DynamicVariable>>(), It.IsAny<IList<object>>(), 5, 7,
                    It.IsAny<ZestawWydrukow>(), It.IsAny<IRepozytoriumWydrukow>(), It.IsAny<RodzajeWydrukow>()))
                .Callback<IDictionary<string, DynamicVariable>, IList<object>, int, int, ZestawWydrukow, IRepozytoriumWydrukow, RodzajeWydrukow>(
                    (zmienne, zaznaczenia, procId, kontId, zestaw, repozytorium, rodzaje) => added = zestaw);

            presenter.PrzygotowanieDoDodaniaZestawuWydrukow(setView.Object, false, 5, 7);

            Assert.NotNull(added);
            Assert.Equal(0, added.ID);
            Assert.False(added.Standardowy);
            Assert.Equal(expected, added.Rodzaj);
        }
    }
}
