/*
 * Edits a list of groups in a three-column sublist grid: Nazwa is required, unique, at most 20
 * characters and free of ' and /; Opis is at most 50 characters; Flaga is a checkbox. The sublist
 * manager wires the add, change and delete buttons, with modal editing.
 */
using Optima.Common.Logic;
using Optima.ERP;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Sublists;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Components.Validation;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Kontrolka konfiguracji grup z listą trzykolumnową.
    /// </summary>
    public partial class OpConfigGrupyBase3Col : OpConfigEditControl
    {
		/// <summary>
		/// Konntruktor bezparametrowy.
		/// </summary>
		public OpConfigGrupyBase3Col()
			: base()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Konstruktor do dziedziczenia.
		/// </summary>
		/// <param name="context">Kontekst widoku.</param>
        public OpConfigGrupyBase3Col(ViewContext context)
			: base(context)
		{
			this.InitializeComponent();
		}

        // wyszaruj wycofane grupy
        private void uxSimpleGrid_GridView_RowStyle(object sender, Optima.Common.View.WinForms.Controls.GridViews.ListRowStyleEventArgs e)
        {
            // Rows whose item is not a CDNHeal.ICfgGrupa keep whatever style the event already
            // carries. For a group, Flaga 1 greys the row as inactive, and any other value, such
            // as 0, sets it back to normal.
            CDNHeal.ICfgGrupa item = e.Item as CDNHeal.ICfgGrupa;

            if (item != null)
            {
                if (item.Flaga == 1)
                    e.Style = ListRowStyle.Inactive;
                else
                    e.Style = ListRowStyle.Normal;
            }
        }
	}
}
