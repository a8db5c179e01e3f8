/*
 * Builds the report generator's view without its usual setup and puts in, by reflection, a real
 * GeneratorRaportowPresenter over a mocked IGeneratorRaportowView. It then fills the print menu
 * for one sPrint printout and clicks the PDF entry of the export submenu. The only thing the test
 * reads back is the device the presenter hands to WykonajWydruk, which the mock's callback copies
 * into a local variable.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using DevExpress.XtraBars;
using Moq;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Wydruki;
using Optima.Common.View.Wydruki;
using OptimaCommonView.Tests;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The report generator's print menu, filled for the selected printout: its export-to-file submenu lists the printout's
    /// formats, and the one the user picks is the format the export runs with.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class GeneratorRaportowViewTests
    {
        [Fact]
        public void ExportRunsInTheFormatPickedInTheSubmenu()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            // The returned context is not kept; the call is made only for the signed-in state it
            // sets up.
            LoginPresenterTests.Context(null, loggedIn: true);
            // The presenter the menu calls runs over stand-ins: the selected row, an accepted file dialog, the print it hands on.
            var repository = new Mock<IRepozytoriumWydrukow>();
            var printouts = new DataTable();
            printouts.Columns.Add("Standardowy", typeof(bool));
            printouts.Columns.Add("ID", typeof(int));
            var presenterView = new Mock<IGeneratorRaportowView>();
            // The selected row carries false and 0, the same pair the printout below is built
            // with.
            presenterView.SetupGet(v => v.WybranyWiersz).Returns(printouts.Rows.Add(false, 0));
            presenterView.Setup(v => v.DialogPlikEksportu(It.IsAny<UrzadzenieWydruku>(), It.IsAny<Wydruk>())).Returns(true);
            UrzadzenieWydruku device = null;
            // The two nulls are literal matchers, so the callback runs only when the presenter
            // passes null for both. If WykonajWydruk is never reached, device stays null and the
            // final assert throws instead of failing cleanly.
            presenterView.Setup(v => v.WykonajWydruk(It.IsAny<Wydruk>(), It.IsAny<UrzadzenieWydruku>(), null, null, It.IsAny<PrintoutsContextEventArgs>()))
                .Callback<Wydruk, UrzadzenieWydruku, object, object, PrintoutsContextEventArgs>((w, u, z, c, a) => device = u);

            using (var view = new GeneratorRaportowView())
            {
                // Replaces the view's own presenter, so clicks on the menu reach the mocked view.
                typeof(GeneratorRaportowView).GetField("presenter", field).SetValue(view, new GeneratorRaportowPresenter(presenterView.Object,
                    new PrintoutsContextEventArgs(new Mock<IPrintingView>().Object), repository.Object));
                var printout = new Wydruk(false, 0, repository.Object) { Typ = TypWydruku.sPrint };
                typeof(GeneratorRaportowView).GetMethod("GRListMenuFiller", field).Invoke(view, new object[] { printout });

                var menu = (BarLinksHolder)typeof(GeneratorRaportowView).GetField("uxDrukujGRListMenu", field).GetValue(view);
                // Single fails unless the filled menu holds exactly one submenu.
                var export = menu.ItemLinks.Cast<BarItemLink>().Select(l => l.Item).OfType<BarSubItem>().Single();
                // The entry is found by the caption UrzadzenieWydruku gives the PDF format, then
                // clicked the way a user would.
                export.ItemLinks.Cast<BarItemLink>().Select(l => l.Item)
                    .Single(i => i.Caption == UrzadzenieWydruku.NazwaFormatuEksportu(UrzadzenieWydrukuFormatEksportu.PortableDocFormat)).PerformClick();
            }

            Assert.Equal(UrzadzenieWydrukuFormatEksportu.PortableDocFormat, device.ParametryUrzadzenia.ParametryPlikuEksp.Format);
        }
    }
}
