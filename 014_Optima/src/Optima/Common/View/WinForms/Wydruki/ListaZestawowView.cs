/*
 * A dialog for picking where a print goes: either into a new print set named in the set-name box,
 * or into an existing set chosen from the list, always with a print name. The radio group switches
 * between the two modes: index 0 is a new set and index 1 is an existing set. On radio changes,
 * focused-row changes and name validation, WalidacjaWPrzycisku and PoprawnoscNazw recompute
 * whether Accept is enabled. Accepting reruns both checks, raises Zaakceptowano and closes the
 * form. Callers then read NazwaWydruku and WybranyZestaw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using ListRowStyleEventArgs = Optima.Common.View.WinForms.Controls.GridViews.ListRowStyleEventArgs;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Wydruki
{
    [Optima.Common.Procedure(ProcedureId.PREW_EdytorWydru)]
    [View(ViewId.PREW_EdytorWydru)]
    public partial class ListaZestawowView : OpForm, IListaZestawowView
    {
        /// <summary>
        /// Copied into a newly built set, and used as the filter for existing sets: only list rows
        /// whose Standardowy equals it can be accepted.
        /// </summary>
        bool standardowy;
        IRepozytoriumWydrukow repozytorium;
        /// <summary>
        /// Source for the new set built by WybranyZestaw. It must be non-null whenever that
        /// property is read without an existing set chosen.
        /// </summary>
        ZestawWydrukow zestawEdytowanego;

        /// <summary>
        /// Raised just before Close, so handlers can still read the properties from live controls.
        /// </summary>
        public event EventHandler Zaakceptowano;

        /// <summary>
        /// Builds the controls only. No list data, repository or source set is assigned.
        /// </summary>
        public ListaZestawowView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor klasy ListaZestawowView
        /// </summary>
        /// <param name="context">Kontekst widoku</param>
        public ListaZestawowView(ViewContext context, List<ZestawWydrukow> zestawy, bool standardowy, IRepozytoriumWydrukow repozytorium, ZestawWydrukow ZestawEdytowanego)
            : base(context)
        {
            InitializeComponent();
            this.zestawEdytowanego = ZestawEdytowanego;

            // wczytanie danych
            this.uxList.DataSource = zestawy;
            this.standardowy = standardowy;
            this.repozytorium = repozytorium;

            this.uxNazwaZestawu.Text = Properties.Resources.nowy;
            this.uxNazwaWydruku.Text = Properties.Resources.nowy;

            // Starts in new-set mode. If this changes the index, the handler shows the set-name
            // box and disables the list.
            this.opRadioGroup1.SelectedIndex = 0;

        }

        /// <summary>
        /// Pobiera nazwę wydruku.
        /// </summary>
        public string NazwaWydruku
        {
            get
            {
                return this.uxNazwaWydruku.Text;
            }
        }

        /// <summary>
        /// Pobiera wybrany zestaw wydruków.
        /// </summary>
        public ZestawWydrukow WybranyZestaw
        {
            get
            {
                // In existing-set mode with a current row, that list item is returned as is.
                if (uxList.CurrentItem != null && opRadioGroup1.SelectedIndex == 1)
                {
                    return (ZestawWydrukow)uxList.CurrentItem;
                }

                // generacja zestawu
                ZestawWydrukow edytovanyZ = new ZestawWydrukow(zestawEdytowanego.Standardowy, zestawEdytowanego.ID, repozytorium);
                
                // In every other case, including existing-set mode with no current row, a new
                // object is built from zestawEdytowanego's Standardowy and ID and loaded from
                // there.
                edytovanyZ.LadujDaneKompletne(false);

                // LadowanieDanych stays on while the ID, flag and name are overwritten. ID 0, this
                // form's flag and the typed name turn the copy into a separate set.
                edytovanyZ.LadowanieDanych = true;
                edytovanyZ.SetID(0);
                edytovanyZ.Standardowy = standardowy;
                edytovanyZ.Nazwa = this.uxNazwaZestawu.Text;
                edytovanyZ.LadowanieDanych = false;

                return edytovanyZ;
                
            }
        }

        #region Event Handlers
        /// <summary>
        /// Obsługa wciśnięcia przycisku Akceptuj.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxAkceptuj_Click(object sender, EventArgs e)
        {
            // Both checks also set uxAkceptuj.Enabled. PoprawnoscNazw runs only if the first check
            // passes.
            if (WalidacjaWPrzycisku() && PoprawnoscNazw())
            {
                Zaakceptowano(this, null);
                Close();
            }
        }

        /// <summary>
        /// Obsługa wciśnięcia przycisku Anuluj.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Obsługa zmiany odzaju tworzenia wydruku
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void opRadioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // New-set mode needs a typed name and ignores the list. Existing-set mode hides the
            // name box and uses the list instead.
            if (opRadioGroup1.SelectedIndex == 0)
            {
                uxNazwaZestawu.Properties.ReadOnly = false;
                uxNazwaZestawu.Visible = true;
                opLabel2.Visible = true;
                uxList.Enabled = false;
            }
            else
            {
                uxNazwaZestawu.Properties.ReadOnly = true;
                uxNazwaZestawu.Visible = false;
                opLabel2.Visible = false;
                uxList.Enabled = true;
            }
            // Only the mode and row rule is rechecked here; the names are checked on Validated and
            // on Accept.
            WalidacjaWPrzycisku();
        }

        /// <summary>
        /// Obsluga stylu wiersza zestawu w liscie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxGridListaZestawow_RowStyle(object sender, ListRowStyleEventArgs e)
        {
            ZestawWydrukow style = (ZestawWydrukow)e.Item;

            // Non-standard sets are drawn dark blue and italic. Standard sets keep the default row
            // style.
            if (!style.Standardowy)
            {
                AppearanceObject a = new AppearanceObject();
                a.ForeColor = Color.FromArgb(0, 0, 150);
                a.Font = new System.Drawing.Font(a.Font, a.Font.Style | System.Drawing.FontStyle.Italic);
                e.Style = new ListRowStyle(a);
            }

        }

        /// <summary>
        /// Obsluga zmiany zaznaczonego wiersza w liscie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxGridListaZestawow_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            WalidacjaWPrzycisku();
        }

        /// <summary>
        /// For example, in mode 1 with a current row whose Standardowy is false while standardowy
        /// is true, Accept is disabled and the result is false. Mode 0 always enables Accept.
        /// </summary>
        private bool WalidacjaWPrzycisku()
        {
            if (opRadioGroup1.SelectedIndex == 1)
            {
                if (uxList.CurrentItem != null)
                {
                    if (((ZestawWydrukow)uxList.CurrentItem).Standardowy == standardowy)
                    {
                        uxAkceptuj.Enabled = true;
                        return true;
                    }
                }
                uxAkceptuj.Enabled = false;
                return false;
            }
            uxAkceptuj.Enabled = true;
            return true;
        }

        private void uxNazwa_Validated(object sender, EventArgs e)
        {
            PoprawnoscNazw();
        }

        /// <summary>
        /// An empty print name fails first. In new-set mode an empty set name also fails. Otherwise
        /// the result comes from WalidacjaWPrzycisku, so the set name does not matter in
        /// existing-set mode.
        /// </summary>
        private bool PoprawnoscNazw()
        {
            if (uxNazwaWydruku.Text.Length < 1)
            {
                uxAkceptuj.Enabled = false;
                return false;
            }
            else if (opRadioGroup1.SelectedIndex == 0 && uxNazwaZestawu.Text.Length < 1)
            {
                uxAkceptuj.Enabled = false;
                return false;
            }
            return WalidacjaWPrzycisku();
        }
        #endregion

        /// <summary>
        /// Obsluga podwojnego klikniecia w liscie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Hit-tests the cursor so that only double-clicks on a row accept. These go through
            // the same checks as the button; clicks on the header or empty space are ignored.
            DevExpress.XtraGrid.GridControl grid = sender as DevExpress.XtraGrid.GridControl;
            System.Drawing.Point p = grid.PointToClient(Control.MousePosition);
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = uxListView.CalcHitInfo(p);

            if (info.InRow || info.InRowCell)
            {
                uxAkceptuj_Click(null, null);
            }
        }
    }
}
