/*
 * A navigation bar item that shows an analysis description with its current value, and flags
 * changes with an alert icon. Setting NazwaAnalizy derives the numeric id. Setting Wartosc
 * rebuilds the caption, padded with spaces so the value sits toward the right edge, and raises the
 * alert. Setting WynikAnalizy compares the new table with the previous one and raises the alert on
 * a difference. The alert stays until the user clicks the item or Reset is called.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.Base;

using OpNavBarItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpNavBarItem;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// 2014.01.28 Klasa NavBarItem wymagająca podłączenia pod DBANALIZA
    /// </summary>
    public class OpCurrentInformationNavBarItem : OpNavBarItem
    {
        #region Elementy klasy

        /// <summary>
        /// Numeric analysis id, parsed from the last three characters of NazwaAnalizy; it is 0
        /// until that property is set.
        /// </summary>
        int idAnalizy;

        /// <summary>
        /// 2014.01.23 wartość wyświetlana w navigation bar obok opisu
        /// </summary>
        string wartosc;

        /// <summary>
        /// 2014.01.23 nazwa analizy z tabeli ANALIZA
        /// </summary>
        string nazwaAnalizy;

        /// <summary>
        /// 2014.01.23 opis wyświetlany w navigation bar
        /// </summary>
        string opis;

        /// <summary>
        /// 2014.01.24 Wynik analizy
        /// </summary>
        DataTable wynikAnalizy;

        /// <summary>
        /// 2014.01.24 czas ostatniej aktualizacji
        /// </summary>
        DateTime ostatnieWykonanieAnalizy;

        /// <summary>
        /// 2015.07.23 flaga wyświetlania ikony wykrzyknika
        /// </summary>
        bool wykrzyknik;
        #endregion

        #region Konstruktory klasy

        public OpCurrentInformationNavBarItem()
        {
            idAnalizy = 0;
            wartosc = string.Empty;
            nazwaAnalizy = string.Empty;
            opis = string.Empty;
            wynikAnalizy = null;
            ostatnieWykonanieAnalizy = DateTime.MinValue;
            wykrzyknik = false;
        }
        #endregion

        #region Atrybuty klasy

        /// <summary>
        /// 0000.00.00 Wartosc atrybutu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Wartosc
        {
            get { return wartosc; }
            set 
            {
                // Only a real change re-lays the caption and raises the alert; assigning the same
                // string again does nothing.
                if (wartosc != value)
                {
                    wartosc = value;
                    OdswiezOpis();
                    UstawWykrzyknik();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(false)]
        public string NazwaAnalizy
        {
            get { return nazwaAnalizy; }
            set
            {
                nazwaAnalizy = value;
                // The id is the last three characters read as an integer, e.g. a name ending in
                // "012" gives 12. A null name, a shorter one, or a non-numeric ending throws after
                // nazwaAnalizy has already changed.
                idAnalizy = Int32.Parse(nazwaAnalizy.Substring(nazwaAnalizy.Length - 3, 3));
            }
        }

        public int IdAnalizy { get { return idAnalizy; } }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Opis
        {
            get { return opis; }
            set { opis = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable WynikAnalizy
        {
            get { return wynikAnalizy; }
            set 
            {
                // The first result after construction or Reset is stored without comparison and
                // never raises the alert. Once a result is held, value must not be null, because
                // its Rows are read.
                if (wynikAnalizy != null)
                {
                    // A changed row count raises the alert only when the old table had rows; going
                    // from zero rows to some rows does not.
                    if (wynikAnalizy.Rows.Count != value.Rows.Count && wynikAnalizy.Rows.Count > 0)
                    {
                        UstawWykrzyknik();
                    }
                    else if(wynikAnalizy.Rows.Count > 0)
                    {
                        for (int i = 0; i < wynikAnalizy.Rows.Count; i++)
                        {
                            for (int j = 0; j < wynikAnalizy.Rows[i].ItemArray.Length; j++)
                            {
                                // Row counts are equal here. Cells are compared by their ToString
                                // text over the old row's columns, so each new row needs at least
                                // that many columns.
                                if (wynikAnalizy.Rows[i].ItemArray[j].ToString() != value.Rows[i].ItemArray[j].ToString())
                                {
                                    UstawWykrzyknik();
                                    // Setting i to the row count ends the outer loop once break
                                    // leaves the inner one, so one difference is enough.
                                    i = wynikAnalizy.Rows.Count;
                                    break;
                                }
                            }
                        }
                    }                   
                }
                wynikAnalizy = value; 
                ostatnieWykonanieAnalizy = DateTime.Now;
            }
        }

        public DateTime OstatnieWykonanieAnalizy { get { return ostatnieWykonanieAnalizy; } }

        public TimeSpan CzasOdOstatniegoWykonania { get { return DateTime.Now - ostatnieWykonanieAnalizy; } }
        #endregion

        #region Metody klasy

        /// <summary>
        /// Restores the bare description and clears the value without going through the setter, so
        /// no alert is raised. Because the field is emptied, a later assignment of the old value
        /// counts as a change.
        /// </summary>
        public void ResetOpis()
        {
            Caption = opis;
            wartosc = string.Empty;
        }

        /// <summary>
        /// 0000.00.00 resetuje element do postaci domyślnej
        /// </summary>
        public void Reset()
        {
            Caption = opis;
            wartosc = string.Empty;
            wynikAnalizy = null;
            SmallImage = null;
            wykrzyknik = false;
        }

        /// <summary>
        /// 0000.00.00 odswieza informacje o elemencie
        /// </summary>
        public void OdswiezOpis()
        {
            if (string.IsNullOrEmpty(wartosc))
            {
                return;
            }

            // The item must belong to a NavBar, since the caption is fitted to the bar's current
            // width.
            float szerToolBaru = NavBar.Size.Width;
            using (Graphics g = NavBar.CreateGraphics())
            {
                DevExpress.Utils.AppearanceObject appear = GetItemAppearance(DevExpress.Utils.Drawing.ObjectState.Normal);
                SizeF wymiarOpisu = g.MeasureString(opis, appear.Font);
                SizeF wymiarWartosci = g.MeasureString(" (" + wartosc + ")", appear.Font);
                SizeF wymiarSpacji = g.MeasureString(" ", appear.Font);

                float szerNapisu = wymiarOpisu.Width + wymiarWartosci.Width;
                string dodatkowySpacje = string.Empty;

                // 8.25 is the default WinForms font size, so the arrow reserve grows with larger
                // fonts, e.g. a 9.75 font gives scale 1.18 and a reserve of about 35.5.
                double skala = appear.Font.Size / 8.25;
                double minReserveForArrowW = 30.0 * skala;

                if (szerNapisu < szerToolBaru - minReserveForArrowW)
                {
                    double wolneMiejsce = szerToolBaru - minReserveForArrowW - szerNapisu;
                    // Each space is counted with 1.5 scaled units of slack. E.g. bar 200, scale 1,
                    // text 100 and space 3 give free 70 and floor(70 / 4.5) = 15 spaces.
                    double liczbaSpacji = wolneMiejsce / (wymiarSpacji.Width + (1.5 * skala));

                    for (int i = 0; i < Math.Floor(liczbaSpacji); i++)
                    {
                        dodatkowySpacje += " ";
                    }
                }
                Caption = opis + dodatkowySpacje + " (" + wartosc + ")";
            }
        }

        /// <summary>
        /// 2015.07.23 wskazanie na to, czy użytkownik potwierdził że zauważył alert - flaga wykrzyknika na toolbarze.
        /// </summary>
        public bool Wykrzyknik { get { return wykrzyknik; } }

        /// <summary>
        /// 2015.07.23 Ustawienie w UI atrubutu alarmu dla użytkownika
        /// </summary>
        public void UstawWykrzyknik()
        {
            SmallImage = "Redexc16";
            wykrzyknik = true;
        }

        /// <summary>
        /// 2015.07.23 Usunięcie w UI atrubutu alarmu dla użytkownika
        /// </summary>
        protected override void RaiseLinkClicked(NavBarItemLink link)
        {
            base.RaiseLinkClicked(link);

            // Clicking the item counts as acknowledging the alert: after the base click handling,
            // the icon and flag are cleared.
            SmallImage = null;
            wykrzyknik = false;
        }
        #endregion
    }
}
