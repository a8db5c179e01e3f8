namespace Optima.Common.View.WinForms.Settings.Additional
{
    using System;
    using System.Collections.Generic;

    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;

    using Optima.Common.View.WinForms.Controls;
    using Optima.Common.View.WinForms.Controls.GridViews;

    /// <summary>
    /// Klasa pomocnicza ustalająca na podstawie układu, czy kolumna będzie widoczna/niewidoczna.
    /// </summary>
    public class ColumnVisibilityHelper : IDisposable
    {
        #region Variables

        /// <summary>
        /// Control grida. Konieczny do inicjalizacji obiektu grida.
        /// </summary>
        private GridControl gridControl;

        /// <summary>
        /// Zwykły widok grida
        /// </summary>
        private OpGridListView gridView;

        /// <summary>
        /// Widok listy podrzędnej
        /// </summary>
        private OpGridSublistView subListView;

        /// <summary>
        /// Widok bandedGridView
        /// </summary>
        private OpBandedGridView bandedView;

        /// <summary>
        /// Obiekt tree.
        /// </summary>
        private OpTreeList treeList;
        #endregion

        #region Public methods

        /// <summary>
        /// Dispose gridControl
        /// </summary>
        public void Dispose()
        {
            // Only the GridControl is disposed here. The grid views were created with it as their
            // constructor argument.
            if (gridControl != null)
            {
                this.gridControl.Dispose();
            }
        }

        /// <summary>
        /// Pobiera informację o visibleIndex wszystkich kolumn grida ( nawet niewidocznych! ).
        /// W przypadku kiedy kolumna jest niewidoczna - visibleIndex ma wartość -1 ;
        /// W przypadku kiedy kolumna jest grupowana - visibleIndex ma wartość indeksu grupowania
        /// powiększonego o liczbę widocznych kolumn.
        /// </summary>
        /// <param name="layout">Layout który zawiera informacje o kolumnach grida</param>
        /// <param name="viewType">Typ widoku grida ( grid, subgrid, bandedgrid, tree itd. );</param>
        /// <returns>kolumna ( klucz słownika ) - visibleIndex</returns>
        public IDictionary<string, int> GetColumnVisibility(string layout, ViewTypeVisibilityItem viewType)
        {
            // Any view type not listed here throws ArgumentOutOfRangeException.
            switch (viewType)
            {
                case ViewTypeVisibilityItem.Grid:
                    return this.GetListView(layout);
                case ViewTypeVisibilityItem.SubGrid:
                    return this.GetColumnVisibilitySubGrid(layout);
                case ViewTypeVisibilityItem.BandedGrid:
                    return this.GetColumnVisibilityBanded(layout);
                case ViewTypeVisibilityItem.Tree:
                    return this.GetColumnVisibilityTree(layout);
                default:
                    throw new ArgumentOutOfRangeException("viewType");
            }
        }

        /// <summary>
        /// Metoda służąca do stworzenia instancji obiektu listy kolumn oraz pobrania VisibleIndex'ów tego obiektu na podstawie stringa layout'u.
        /// </summary>
        /// <param name="layout">String wygenerowany ze stanu układu gridView'u</param>
        /// <returns>Kolekcja VisibleIndex'ów kolumn listy na podstawie przekazanego layout'u</returns>
        private IDictionary<string, int> GetListView(string layout)
        {
            // One GridControl is shared by all three grid view kinds. Each view is created once
            // and then reused on later calls.
            if (gridControl == null)
            {
                this.gridControl = new GridControl();
            }

            if (gridView == null)
            {
                this.gridView = (OpGridListView)Activator.CreateInstance(typeof(OpGridListView), gridControl);
            }

            // The layout options are set before the layout string is assigned, because they govern
            // how that assignment restores columns.
            TheColumnOptimizationForLayout(this.gridView);

            this.gridView.GridLayout = layout;

            return GetVisibleIndexCollection(this.gridView);
        }

        /// <summary>
        /// Metoda służąca do stworzenia instancji obiektu zagnieżdżonej listy kolumn oraz pobrania VisibleIndex'ów tego obiektu na podstawie stringa layout'u.
        /// </summary>
        /// <param name="layout">String wygenerowany ze stanu układu gridView'u</param>
        /// <returns>Kolekcja VisibleIndex'ów kolumn listy na podstawie przekazanego layout'u</returns>
        private IDictionary<string, int> GetColumnVisibilitySubGrid(string layout)
        {
            if (gridControl == null)
            {
                this.gridControl = new GridControl();
            }

            if (subListView == null)
            {
                this.subListView = (OpGridSublistView)Activator.CreateInstance(typeof(OpGridSublistView), gridControl);
            }

            TheColumnOptimizationForLayout(this.subListView);

            this.subListView.GridLayout = layout;


            return GetVisibleIndexCollection(this.subListView);
        }

        /// <summary>
        /// Metoda służąca do stworzenia instancji obiektu listy grupowanych kolumn oraz pobrania VisibleIndex'ów tego obiektu na podstawie stringa layout'u.
        /// </summary>
        /// <param name="layout">String wygenerowany ze stanu układu gridView'u</param>
        /// <returns>Kolekcja VisibleIndex'ów kolumn listy na podstawie przekazanego layout'u</returns>
        private IDictionary<string, int> GetColumnVisibilityBanded(string layout)
        {
            if (gridControl == null)
            {
                this.gridControl = new GridControl();
            }


            if (this.bandedView == null)
            {
                this.bandedView = (OpBandedGridView)Activator.CreateInstance(typeof(OpBandedGridView), gridControl);
            }

            TheColumnOptimizationForLayout(this.bandedView);
            this.bandedView.GridLayout = layout;

            return GetVisibleIndexCollection(this.bandedView);
        }

        /// <summary>
        /// Metoda ustawiająca opcje pobierania układu dla przekazanego GridView
        /// </summary>
        /// <param name="gridView">GridView do którego ustawione będą opcje układu</param>
        private void TheColumnOptimizationForLayout(ColumnView gridView)
        {
            gridView.OptionsLayout.Columns.StoreAllOptions = true;
            // With RemoveOldColumns off and the view reused, columns restored by an earlier call
            // would not be removed by a later layout, so they are cleared here first.
            gridView.Columns.Clear();
            gridView.OptionsLayout.Columns.RemoveOldColumns = false;
        }

        /// <summary>
        /// Metoda służąca do uzyskania symulowanego layout'u dla przekazanego GridView
        /// </summary>
        /// <param name="gridView">GridView dla którego symulowany będzie layout</param>
        /// <returns>Kolekcja VisibleIndex'ów kolumn listy dla przekazanego GridView</returns>
        private IDictionary<string, int> GetVisibleIndexCollection(ColumnView gridView)
        {
            // Keyed by column Name, so columns that share a name keep only the last one read.
            IDictionary<string, int> retObj = new Dictionary<string, int>(gridView.Columns.Count);

            // Searching for the visibility and visibleIndex
            foreach (GridColumn col in gridView.Columns)
            {
                if (col.GroupIndex >= 0)
                {
                    // A grouped column is placed after all visible columns. For example, with 5
                    // visible columns, group index 0 gives 5 and group index 1 gives 6. A hidden,
                    // ungrouped column keeps -1.
                    retObj[col.Name] = col.GroupIndex + gridView.VisibleColumns.Count;
                }
                else
                {
                    retObj[col.Name] = col.VisibleIndex;
                }
            }

            return retObj;
        }

        /// <summary>
        /// Metoda służąca do stworzenia instancji obiektu drzewiastej listy kolumn oraz pobrania VisibleIndex'ów tego obiektu na podstawie stringa layout'u.
        /// </summary>
        /// <param name="layout">String wygenerowany ze stanu układu gridView'u</param>
        /// <returns>Kolekcja VisibleIndex'ów kolumn listy na podstawie przekazanego layout'u</returns>
        private IDictionary<string, int> GetColumnVisibilityTree(string layout)
        {
            // The tree list is created without a GridControl. When it is reused, its columns are
            // cleared before each restore, as the grid views' are.
            if (treeList == null)
            {
                this.treeList = (OpTreeList)Activator.CreateInstance(typeof(OpTreeList));
            }
            else
            {
                this.treeList.Columns.Clear();
            }

            // Both options are set before RestoreLayout because they apply during the restore.
            this.treeList.AddNewColumns = false;
            this.treeList.RemoveOldColumns = false;
            this.treeList.RestoreLayout(layout);

            IDictionary<string, int> retObj = new Dictionary<string, int>(this.treeList.Columns.Count);

            // Searching for the visibility and visibleIndex
            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in this.treeList.Columns)
            {
                // Tree columns report VisibleIndex directly, with no grouping offset.
                retObj[col.Name] = col.VisibleIndex;
            }

            return retObj;
        }
        #endregion
    }
}
