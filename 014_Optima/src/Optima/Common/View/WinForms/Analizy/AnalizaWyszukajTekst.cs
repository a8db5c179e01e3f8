/*
 * A dialog that asks for text to search analyses by: when the text is not empty, the Szukaj button
 * passes it with the tablica repository to a WyszukajAnalizeView shown modally, and otherwise it
 * focuses the text box again. The context constructor creates the presenter over this form and a
 * new RepozytoriumAnaliz; the parameterless one leaves both null, so a search from it passes a
 * null repository.
 */
using Optima.Common.Logic.Analizy;
using Optima.Common.View.Analizy;
using Optima.Common.View.Analizy.Presenters;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Analizy;

namespace Optima.Common.View.WinForms.Analizy
{
    [Procedure(ProcedureId.AnalizaWyszukajTekst)]
    [View(ViewId.AnalizaWyszukajTekstView)]
    public partial class AnalizaWyszukajTekst : OpForm, IAnalizaWyszukajTekst
    {
        public AnalizaWyszukajTekst()
        {
            InitializeComponent();
            tablica = null;
            presenter = null;
            this.components = null;
        }

        public AnalizaWyszukajTekst(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            tablica = null;
            presenter = null;
            this.components = null;
            presenter = new AnalizaWyszukajTekstPresenter(this);
            tablica = new RepozytoriumAnaliz();
            // Set after InitializeComponent, so this title replaces any text that the resources
            // applied to the form.
            this.Text = Optima.Common.View.WinForms.Properties.Analizy_Resources.Znajdź_analizę;
        }
    }
}
