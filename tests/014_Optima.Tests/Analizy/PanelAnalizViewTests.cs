using System;
using System.Reflection;
using Optima.Common.View.WinForms.Analizy;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The analyses panel over the program's context on the configuration database of 013's tests: its find button
    /// opens the search parameters dialog modally, and the text the user enters there and saves becomes the panel's
    /// search text.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class PanelAnalizViewTests
    {
        [Fact]
        public void SearchTextSavedInTheSearchDialogIsKept()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            string kept = null;
            EdycjaAnalizyViewTests.SaveInModalDialog<ParametrySzukaniaAnalizView>(viewContext => new PanelAnalizView(viewContext), view =>
            {
                // The find button's click.
                typeof(PanelAnalizView).GetMethod("uxZnajdz_Click", field).Invoke(view, new object[] { view, EventArgs.Empty });
                kept = (string)typeof(PanelAnalizView).GetField("_tekst_wyszukanie", field).GetValue(view);
            }, dialog => dialog.Tekst = "Sprzedaz");

            Assert.Equal("Sprzedaz", kept);
        }
    }
}
