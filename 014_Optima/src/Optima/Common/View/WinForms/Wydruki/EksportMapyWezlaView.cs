/*
 * A modal dialog for exporting a print-node map: the user picks a target .mww file and ticks
 * standard and/or user entries. The context constructor turns the report kind into a
 * RodzajWydruku, builds the presenter around this view, a RepozytoriumWydrukow and the selected
 * node, then calls presenter.Init. The IEksportMapyWezlaView members let the presenter set the two
 * checkboxes and read back the file path and both flags. The Wykonaj button hands control to
 * presenter.Wykonaj only once a path is present.
 */
using System;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Logic;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters.Wydruki;


namespace Optima.Common.View.WinForms.Wydruki
{
    [View(ViewId.EksportMapyWezlaView)]
    public partial class EksportMapyWezlaView : OpForm, IEksportMapyWezlaView
    {
        private EksportMapyWezlaPresenter presenter;
        /// <summary>
        /// Builds the controls only and leaves presenter null; only the context constructor wires a
        /// presenter.
        /// </summary>
        public EksportMapyWezlaView()
        {
            InitializeComponent();
            presenter = null;
        }
        public EksportMapyWezlaView(ViewContext context, RodzajeWydrukow rodzajeWydr, object WybranyWezel)
            : base(context)
        {
            InitializeComponent();

            // Only Funkcje selects RodzajWydruku.FunkcjaDodatkowa. Formaty and every other value end up as
            // RegularnyWydruk.
            RodzajWydruku rodzWyd = RodzajWydruku.RegularnyWydruk;
            if (rodzajeWydr == RodzajeWydrukow.Funkcje)
                rodzWyd = RodzajWydruku.FunkcjaDodatkowa;
            if (rodzajeWydr == RodzajeWydrukow.Wydruki)
                rodzWyd = RodzajWydruku.RegularnyWydruk;
            this.presenter = new EksportMapyWezlaPresenter(this, rodzWyd, new RepozytoriumWydrukow(), WybranyWezel);
            this.presenter.Init();

        }

        #region Event Handling

        /// <summary>
        /// The two handlers together keep at least one box ticked: clearing Standardowe ticks
        /// Uzytkownika, and clearing Uzytkownika ticks Standardowe.
        /// </summary>
        private void UxStandardowe_CheckedChanged(object sender, EventArgs e)
        {
            if (!uxStandardowe.Checked)
                uxUzytkownka.Checked = true;
        }

        private void UxUzytkownka_CheckedChanged(object sender, EventArgs e)
        {
            if (!uxUzytkownka.Checked)
                uxStandardowe.Checked = true;
        }

        private void btnAnuluj_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnWykonaj_Click(object sender, System.EventArgs e)
        {
            // An empty path keeps the dialog open with focus on the path box. A path of only
            // spaces is not empty and passes through.
            if (string.IsNullOrEmpty(uxPlik.Text))
            {
                uxPlik.Focus();
                return;
            }

            // The export runs before Close, so an exception from Wykonaj leaves the dialog open.
            presenter.Wykonaj();
            this.Close();
        }

        private void UxPlikBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Title = Wydruki_Resources.Plik_docelowy_eksportu;
            // The filter offers only *.mww; cancelling the dialog leaves any path already typed in
            // place.
            saveFile.Filter = Wydruki_Resources.Mapy_węzłów_wydruków_i_funkcji + " (*.mww)|*.mww";

            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                uxPlik.Text = saveFile.FileName;
            }
        }

        #endregion

        #region IEksportMapyWezlaView Members

        public void Init(bool Standardowe, bool Uzytkownika)
        {
            uxStandardowe.Checked = Standardowe;
            uxUzytkownka.Checked = Uzytkownika;
        }
        public string Plik
        {
            get
            {
                // Returns the text as it stands, whether chosen through the dialog or typed by
                // hand.
                return uxPlik.Text;
            }
        }
        public bool Standardowe
        {
            get
            {
                return uxStandardowe.Checked;
            }
        }
        public bool Uzytkownika
        {
            get
            {
                return uxUzytkownka.Checked;
            }
        }

        #endregion

    }
}
