using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.Helpers;
using Optima.Common.View.Common;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Data;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;

using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
using OpTreeListBaseHandler = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListBaseHandler;
using OpTreeListOptionsBehaviorBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsBehaviorBase;
using OpTreeListOptionsMenuBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsMenuBase;
using OpTreeListOptionsSelectionBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsSelectionBase;
using OpTreeListPainter = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListPainter;
using OpTreeListScrollInfo = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListScrollInfo;
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    using TreeListChecking;
    using TreeListCheckBase;
    using ParentVisibility;
    using Contracts2;
    using MailSerialSending;

    /// <summary>
    /// Klasa bazowa dla kontrolek <b>OpTreeList</b> oraz <b>OpCheckTreeList</b> 
    /// </summary>
    public abstract partial class OpTreeListBase : TreeList, IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage, ITreeListControl, IListControl, IReadOnlySupport, ILayoutResetableView, IInitialableView, IEnterSensitiveControl, IApplyGlobalSettings, IEditableDataViewer, ICustomizableListControl, IColumnChoice, IRefreshableDataControl, IManagedByRollableControl, IDataViewer, ISuspendUpdate, IEscapeSensitiveControl, ILockable, ICustomMenuItemsControl, IExtendedPrintableControl, DevExpress.XtraPrinting.IPrintable, DevExpress.XtraPrinting.IBasePrintable, IExtendedExportableComponent, IExportableComponent, ISearchSupportListControl, ICaptureKeyControl, IParentVisibilityListener, IChangeableDisplayMode, IMailSerialSendingView, ICustomizableUnboundListControl, IOriginalCollectionDataControl, ICustomizableUnboundListViewer, ITreeNodeDragDropControl
    {
        /// <summary>
        /// Pozycja menu odpowiedzialna za edycję
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DXMenuItem EditItemMenuItem { get { return GetEditItemMenuItem(); } }
        /// <summary>
        /// Pozycja menu odpowiedzialna za usuwanie
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DXMenuItem DeleteSelectedItemsMenuItem
        {
            get
            {

                return GetDeleteSelectedItemsMenuItem();
            }
        }

        /// <summary>
        /// Container w którym zawiera się kontrolka (lub kontrolka, jeżeli sama jest <see cref="ContainerControl"/>). 
        /// </summary>
        public override ISite Site
        {
            get
            {

                return base.Site;
            }
            set
            {
                base.Site = value;
                // The host container is looked up again every time the site changes. A host that
                // supports view initialization registers this control.
                ContainerControl = ContainerControlFinder.GetContainerControl(value);
            }
        }

        /// <summary>
        /// Szerokość linii stałej.
        /// </summary>
        [DefaultValue(1)]
        public override int FixedLineWidth
        {
            get { return base.FixedLineWidth; }
            set
            {
                base.FixedLineWidth = value;
            }
        }


        /// <summary>
        /// Klasa ContainerControl przechowująca bieżący kontrolek.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public ContainerControl ContainerControl
        {
            get { return hostContainer; }
            set
            {
                hostContainer = value;
                var behavior = hostContainer as ICanSupportInitializeView;
                if (behavior != null)
                {
                    behavior.Register(this);
                }
            }
        }

        /// <summary>
        /// Określa czy podsumowania mają być zliczane tylko dla zaznaczonych elementów (widoczne tylko jeżeli mamy włączone pola wyboru i obsługę wielokrotnego wyboru).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool SummariesForSelectedNodes
        {
            get { return isCheckBoxColumnVisible; }
            set
            {
                isCheckBoxColumnVisible = value;
                // The menu item is written only when its check state differs from the new value.
                if (summariesForSelectedRowsMenuItem != null && summariesForSelectedRowsMenuItem.Checked != value)
                    summariesForSelectedRowsMenuItem.Checked = value;
            }
        }

        /// <summary>
        /// Pobranie informacji o bieżącym wyborze.       
        /// </summary>       
        public TreeSelectionInfo GetExtendedSelectionInfo()
        {
            // Selection info exists only when a selection helper exists and checkbox multi-select
            // is on. In every other case Empty is returned, and RestoreSelection does nothing.
            if (GetMultiSelectionHelper() != null && this.OptionsSelection.CheckBoxMultiSelect)
                return GetMultiSelectionHelper().GetSelectionInfo();
            else
                return TreeSelectionInfo.Empty;
        }


        /// <summary>
        /// Przywrócenie wybranych pozycji drzewa.
        /// </summary>
        /// <param name="selectionInfo">Wybrane pozycje drzewa, zanotowane wcześniej za pomocą metody <see cref="OpTreeListBase.GetExtendedSelectionInfo"/>.</param> 
        public void RestoreSelection(TreeSelectionInfo selectionInfo)
        {
            if (GetMultiSelectionHelper() != null && this.OptionsSelection.CheckBoxMultiSelect)
                GetMultiSelectionHelper().RestoreSelection(selectionInfo);
        }

        /// <summary>
        /// Pobranie rozwiniętych węzłów. Jako parametrów używane są wartości kluczy
        /// </summary>
        /// <returns>Rozwinięte węzły.</returns>
        public object[] GetExpandedNodes()
        {
            if (GetMultiSelectionHelper() != null)
                return GetMultiSelectionHelper().GetExpandedKeys();
            // This returns an empty array rather than null when there is no helper.
            return new object[0];
        }

        /// <summary>
        /// Przywrócenie rozwiniętych węzłów. Jako parametrów używane są wartości kluczy
        /// </summary>
        /// <param name="expandedNodes">Rozwinięte węzły.</param>
        public void RestoreExpandedNodes(object[] expandedNodes)
        {
            // A null key array is ignored, not treated as "collapse all".
            if (GetMultiSelectionHelper() != null && expandedNodes != null)
                GetMultiSelectionHelper().RestoreExpandedKeys(expandedNodes);
        }


        /// <summary>
        /// Definiowane elementy menu kontektskowego w GridView.
        /// </summary>
        [Category("Behavior")]
        [Description("Definiowane elementy menu kontekstowego GridView")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DXMenuItemCollection CustomMenuItems
        {
            get
            {

                return GetCustomMenuItems();
            }
        }

        /// <summary>
        /// Dodanie nowego elementu do kolekcji <see cref="OpTreeListBase.CustomMenuItems"/>.
        /// </summary>
        /// <param name="item">Obiekt typu <see cref="DXMenuItem"/> reprezentujący nowy element.</param>      
        public void AddCustomMenuItem(
          DXMenuItem item)
        {
            CustomMenuItems.Add(item);
        }

        /// <summary>
        /// Dodanie nowego elementu do kolekcji <see cref="OpTreeListBase.CustomMenuItems"/>.<br/>
        /// Dodatkowy parametr umożliwia synchronizację z przyciskiem dostępności kontrolki.
        /// </summary>
        /// <param name="item">Obiekt typu <see cref="DXMenuItem"/> reprezentujący nowy element.</param>
        /// <param name="synchronizeReadOnlyButton">Komponent typu <see cref="BaseButton"/> z którym chcemy synchronizować item.
        /// Rolą tego parametru jest synchronizacja ze statusem kontrolki (włączony/wyłączony)
        /// </param>
        public void AddCustomMenuItem(
           DXMenuItem item, BaseButton synchronizeReadOnlyButton)
        {
            this.GetCustomMenuItems().Add(item, synchronizeReadOnlyButton);
        }

        /// <summary>
        /// Usunięcie elementu z kolekcji <see cref="OpTreeListBase.CustomMenuItems"/>.
        /// </summary>
        /// <param name="item">Obiekt typu <see cref="DXMenuItem"/> reprezentujący element do usunięcia.</param>      
        public void RemoveCustomMenuItem(
           DXMenuItem item)
        {
            CustomMenuItems.Remove(item);
        }

        /// <summary>
        /// Indikuje czy <paramref name="node"/> jest wierszem służącym do filtrowania.
        /// </summary>
        /// <param name="node">Weryfikowany węzeł.</param>
        /// <returns><see langword="True"/> jeżeli przekazany węzeł jest węzłem do filtrowania, <see langword="False"/> w przeciwnym przypadku..</returns>
        /// <remarks>Wiersz filtrowania jest jeden. <see langword="True"/> będzie zwrócone tylko dla węzła przeznaczonego do filtrowania.</remarks>
        public bool IsFilterNode(TreeListNode node)
        {
            return Equals(node, AutoFilterNode);
        }

        /// <summary>
        /// Indikuje czy wiersz wskazywany przez parametr <paramref name="visibleIndex"/> jest wierszem służącym do filtrowania.
        /// </summary>
        /// <param name="visibleIndex">Widoczny indeks Weryfikowanego wiersza.</param>
        /// <returns><see langword="True"/> jeżeli przekazany węzeł jest węzłem do filtrowania, <see langword="False"/> w przeciwnym przypadku..</returns>
        /// <remarks>Wiersz filtrowania jest jeden. <see langword="True"/> będzie zwrócone tylko wiersza przeznaczonego do filtrowania.</remarks>
        public bool IsFilterNode(int visibleIndex)
        {
            return IsFilterRow(visibleIndex);
        }

        /// <summary>
        /// Skopiowanie zaznaczonych wierszy do Clipboardu
        /// </summary>
        public void CopySelectedRowsToClipboard()
        {
            // Rows are joined with a bare "\n" in Selection order, with no trailing line break.
            // Three rows give "a\nb\nc". With an empty selection the clipboard is left untouched.
            if (Selection.Count > 0)
            {
                var sb = new StringBuilder();
                for (var i = 0; i < Selection.Count; i++)
                {
                    if (i > 0)
                        sb.Append("\n");
                    sb.Append(GetNodeDisplayText(Selection[i], true));
                }
                Clipboard.SetDataObject(sb.ToString());
            }
        }


        /// <summary>
        /// Powoduje przeładowanie źródła danych
        /// </summary>
        public void ReloadDataSource()
        {
            // Reloading runs only when the control is visible or isSummaryEnabled is set.
            // Otherwise neither the handler nor DataRefreshed is raised.
            if (Visible || isSummaryEnabled)
            {
                //flaga informuje iż źródło danych pochodzi m.in. z Reload
                isLoadingSettings = true;
                var handler = (EventHandler)Events[dataBoundKey];
                if (handler != null)
                    handler(this, System.EventArgs.Empty);
                isLoadingSettings = false;

                RaiseDataRefreshed();
            }
        }

        /// <summary>
        /// Powoduje przeładowanie źródła danych
        /// </summary>
        public void ReloadDataSource(bool keepPosition, bool keepSelection)
        {
            this.ReloadDataSource();
        }

        /// <summary>
        /// The base EndInit runs first so columns and options are final. Visibility is captured
        /// before LockLastVisibleColumn and the sort check, and those later changes are compared
        /// against this captured state.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();


            if (this.FindForm() is IRibbonView f)
                MenuManager = f.Ribbon;

            SaveColumnVisibility();
            // isNodeSelectable takes the auto-filter-row setting only here, when initialization
            // ends.
            isNodeSelectable = OptionsView.ShowAutoFilterRow;
            LockLastVisibleColumn();

            ConvertDateFormatsToGeneral();
            CheckSortFieldNames();

            ViewAppearanceHelper.SetAppearance(Appearance.FocusedRow, Appearance.HideSelectionRow);
        }

        private void ConvertDateFormatsToGeneral()
        {
            foreach (TreeListColumn column in this.Columns)
            {
                if (column.Format.FormatType == DevExpress.Utils.FormatType.Numeric
                    && (column.Format.FormatString == "d" || column.Format.FormatString == "D"))
                {
                    column.Format.FormatString = "g";
                }
            }
        }


        private void SaveColumnVisibility()
        {
            columnVisibilityMap.Clear();
            foreach (TreeListColumn column in Columns)
                columnVisibilityMap[column] = column.Visible;
        }

        /// <summary>
        /// Wymusza natychmiastowe utworzenie uchwytu w celu wykonania bezpiecznych operacji asynchronicznych.
        /// </summary>
        public void ForceCreateHandle()
        {
            if (!IsHandleCreated && !IsDisposed)
            {
                CreateHandle();
            }
        }

        public DevExpress.XtraTreeList.Columns.TreeListColumn GetColumnByColumnId(object columnId)
        {
            DevExpress.XtraTreeList.Data.TreeListData data = this.Data;
            return (data != null) ? data.GetTreeListColumnByID(columnId) : null;
        }

        /// <summary>
        /// Obecny układ.Specyficzny typu <see cref="OpTreeListBase"/>. Pusty w przypadku domyślnego <see cref="OpSimpleTreeList"/>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentLayout
        {
            get { return GetLayoutXml(); }
            set { SetLayoutXml(value); }
        }

        /// <summary>
        /// Oryginalny układ dla kultury "pl".
        /// </summary>
        [Browsable(false)]
        public string DefaultLayout => defaultLayoutName;

        /// <summary>
        /// Przywraca układ analogicznie do OnStartup {Tylko dla kontrolki <see cref="OpTreeListBase"/>}
        /// </summary>
        /// <param name="layout">Nowy układ</param>
        public void RestoreLayout(string layout)
        {
            // The layout is stored as the pending default and applied immediately.
            defaultSettingsValue = layout;
            isSummaryVisible = true;
            ApplyPendingLayout();
        }


        public override void EndUnboundLoad()
        {
            base.EndUnboundLoad();
            if (this.Data != null)
            {
                // Only client unbound mode feeds the loaded data into the unbound data handler.
                if (this.IsClientUnboundMode)
                    unboundDataHandler.SetDataSource(this.Data);
                // A selection helper is created lazily, only once, only for unbound data, and only
                // when at least one row was loaded.
                if (selectionState == null && DataSource == null && this.Data.DataList.Count > 0)
                    selectionState = CreateSelectionHelper();
            }
            RaiseDataRefreshed();
        }

        /// <summary>
        /// Czy pobierać wartość z noda dla danego pola z Taga jeżeli standardowa próba pobrania wartości daje nulla
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy pobierać wartość z noda dla danego pola z Taga jeżeli standardowa próba pobrania wartości daje nulla")]
        public bool GetValuesFromTagForNodeComparisonIfRequired { get => isLegacyMode; set => isLegacyMode = value; }

        /// <summary>
        /// Powoduje przeliczenie szerokości kolumn
        /// </summary>
        public void SynchronizeColumns()
        {
            // As above, the base method is called by name, so a rename fails only at run time.
            ReflectionHelper.InvokeMethod(typeof(TreeList), this, "RefreshColumnsDataInfo");
        }

        /// <summary>
        /// Metoda pozwala na wyświetla okienka selekcji kolumn.
        /// </summary>
        /// <param name="showPoint">Lokalizacja, w której ma zostać wyświetlony panel.</param>
        /// <exception cref="InvalidOperationException">
        /// Dostęp do metody został zablokowany (metody <see cref="TreeList.AllowCustomizationForm"/> zwraca <see langword="false"/>).
        /// </exception>
        public override void ColumnsCustomization(Point showPoint)
        {
            // The stored bounds are cleared on every call, so an earlier position or size is not
            // carried into this one.
            CustomizationFormBounds = Rectangle.Empty;
            base.ColumnsCustomization(showPoint);
        }

        internal bool IsCellEditingEnabled()
        {
            return isHeaderCustomized;
        }

        internal bool IsRowMoveEnabled()
        {
            return isColumnResizing;
        }

        internal bool IsNodeDragEnabled()
        {
            return isNodeDragging;
        }

        protected internal bool CanIncrementalSearch(TreeListColumn column)
        {
            return base.CanIncrementalSearch(column);
        }

        internal bool IsIncrementalSearchActive()
        {
            return isInitializing;
        }

        internal void SetIncrementalSearchActive(bool value)
        {
            isInitializing = value;
        }

        internal void FocusFirstVisibleColumn()
        {
            if (VisibleColumns.Count > 0)
                FocusedColumn = VisibleColumns[0];
        }

        internal void FocusAutoFilterRow()
        {
            // Order matters here: the filter node is focused, the state is reset to Regular, the
            // first visible column is focused, and only then is the editor opened on that cell.
            SetFocusedNode(AutoFilterNode);
            SetStateCore(TreeListState.Regular);
            FocusFirstVisibleColumn();
            ShowEditor();
        }

        /// <summary>
        /// Tworzy nowy obiekt do tworzenia kolekcji columnów.
        /// </summary>
        /// <returns>Kolekcja columnów.</returns>
        protected override TreeListColumnCollection CreateColumns()
        {
            return new OpTreeListColumnCollection(this);
        }

        /// <summary>
        /// Tworzy nowy węzeł.
        /// </summary>
        /// <param name="nodeID">identyfikator.</param>
        /// <param name="owner">Kolekcja.</param>
        /// <param name="tag">dowolny obiekt.</param>
        /// <returns></returns>
        protected override TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag)
        {
            return new OpTreeListNode(nodeID, owner);
        }

        /// <summary>
        /// Tworzy kolekcję węzłów.
        /// </summary>
        /// <returns>Kolekcja węzłów.</returns>
        protected override TreeListNodes CreateNodes()
        {
            return new OpTreeListNodes(this);
        }

        /// <summary>
        /// Tworzy nowy pomocnik kontenera.
        /// </summary>
        /// <returns>Pomocnik kontenera.</returns>
        protected override DevExpress.XtraEditors.Container.EditorContainerHelper CreateHelper()
        {
            return new OpTreeListContainerHelper(this);
        }

        /// <summary>
        /// Tworzy nowy obiekt do opcji zachowania.
        /// </summary>
        /// <returns>Opcje zachowania drzewa.</returns>
        protected override TreeListOptionsBehavior CreateOptionsBehavior()
        {
            return new OpTreeListOptionsBehaviorBase(this);
        }

        /// <summary>
        /// Tworzy nowy obiekt opcji schowka.
        /// </summary>
        /// <returns>Opcje schowka.</returns>
        protected override TreeListOptionsClipboard CreateOptionsClipboard()
        {
            return new OpTreeListOptionsClipboardBase();
        }

        /// <summary>
        /// Tworzy nowy obiekt opcji dostosowania drzewa.
        /// </summary>
        /// <returns>Opcje dostosowania drzewa.</returns>
        protected override TreeListOptionsCustomization CreateOptionsCustomization()
        {
            return new OpTreeListOptionsCustomizationBase();
        }

        /// <summary>
        /// Tworzy nowy obiekt opcji drag-and-drop.
        /// </summary>
        /// <returns>Opcje drag-and-drop.</returns>
        protected override TreeListOptionsDragAndDrop CreateOptionsDragAndDrop()
        {
            return new OpTreeListOptionsDragAndDropBase();
        }

        /// <summary>
        /// Tworzy nowy obiekt filtra.
        /// </summary>
        /// <returns>Filtr drzewa.</returns>
        protected override TreeListOptionsFilter CreateOptionsFilter()
        {
            return new OpTreeListOptionsFilterBase();
        }

        /// <summary>
        /// Tworzy nowy obiekt searcha.
        /// </summary>
        /// <returns>Search drzewa.</returns>
        protected override TreeListOptionsFind CreateOptionsFind()
        {
            return new OpTreeListOptionsFindBase(this);
        }

        /// <summary>
        /// Tworzy nowy obiekt kontrolki layoutu.
        /// </summary>
        /// <returns>Kontrolka layoutu.</returns>
        protected override OptionsLayoutTreeList CreateOptionsLayout()
        {
            return new OpTreeListOptionsLayoutBase();
        }

        /// <summary>
        /// Tworzy nowy obiekt opcji menu.
        /// </summary>
        /// <returns>Opcje menu.</returns>
        protected override TreeListOptionsMenu CreateOptionsMenu()
        {
            return new OpTreeListOptionsMenuBase();
        }

        /// <summary>
        /// Tworzy nowy obiekt opcji nawigacji.
        /// </summary>
        /// <returns>Opcje nawigacji.</returns>
        protected override TreeListOptionsNavigation CreateOptionsNavigation()
        {
            return new OpTreeListOptionsNavigationBase();
        }

        /// <summary>
        /// Tworzy nowy obiekt opcji drukowania.
        /// </summary>
        /// <returns>Opcje drukowania.</returns>
        protected override TreeListOptionsPrint CreateOptionsPrint()
        {
            return new OpTreeListOptionsPrintBase();
        }

        /// <summary>
        /// Tworzy nowy obiekt opcji selekcji.
        /// </summary>
        /// <returns>Opcje selekcji.</returns>
        protected override TreeListOptionsSelection CreateOptionsSelection()
        {
            return new OpTreeListOptionsSelectionBase(this);
        }


        /// <summary>
        /// Tworzy nowy obiekt opcji widoku drzewa.
        /// </summary>
        /// <returns>Opcje nowego widoku.</returns>
        protected override TreeListOptionsView CreateOptionsView()
        {
            return new OpTreeListOptionsViewBase(this);
        }

        /// <summary>
        /// Tworzy nowe informacje o widoku kontrolki.
        /// </summary>
        /// <returns>Informacje o widoku kontrolki.</returns>
        protected override DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo CreateViewInfo()
        {
            return new OpTreeListBaseViewInfo(this);
        }

        protected override DevExpress.XtraTreeList.Scrolling.ScrollInfo CreateScrollInfo()
        {
            return scrollInfo = new OpTreeListScrollInfo(this);
        }

        /// <summary>
        /// Tworzy obsługę zachowań kontrolki.
        /// </summary>
        /// <returns></returns>
        protected override DevExpress.XtraTreeList.Handler.TreeListHandler CreateHandler()
        {

            return treeListHandler = CreateHandlerCore();

        }

        /// <summary>
        /// Tworzy obsługę zachowań kontrolki.
        /// </summary>
        /// <returns></returns>
        protected virtual OpTreeListBaseHandler CreateHandlerCore()
        {
            return new OpTreeListBaseHandler(this);

        }

        internal SelectionManager CreateSelectionHelper()
        {
            var helper = CreateSelectionHelperCore();
            // The invisible-node selection option is read when the helper is created.
            helper.SetAllowSelectInvisibleNodes(OptionsSelection.CheckBoxAllowSelectInvisibleNodes);
            return helper;
        }

        internal virtual SelectionManager CreateSelectionHelperCore()
        {
            // With a data adapter the checked-state selector is used. Without one, a plain
            // selection manager is used.
            return dataAdapter != null ? new CheckedTreeListSelector(this, OptionsBehavior.CheckMode, dataAdapter) : new SelectionManager(this, OptionsBehavior.CheckMode);
        }

        /// <summary>
        /// Tworzy view w pole edytora.
        /// </summary>
        /// <param name="column">Kolumna dla której tworzony jest view.</param>
        /// <returns>Informacje o edytorze kolumny</returns>
        /// <remarks>Stworzone view aplikowane jest do edytora kolumny.</remarks>
        internal DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo GetColumnEditViewInfo(DevExpress.XtraTreeList.Columns.TreeListColumn column)
        {
            return CreateColumnEditViewInfo(column);
        }


        protected override DevExpress.XtraTreeList.Painter.TreeListPainter CreatePainter()
        {
            return new OpTreeListPainter();
        }

        /// <summary>
        /// Tworzy model danych dla kontrolki.
        /// </summary>
        /// <returns>Informacje o modelu danych dla kontrolki.</returns>
        protected override DevExpress.XtraTreeList.Data.TreeListData CreateData()
        {
            // The data model follows the binding. A currency-managed DataView and other
            // currency-managed lists get their own models. A DataSource without a currency manager
            // uses virtual data. With neither, the tree is unbound.
            if (CurrencyManager != null)
            {
                if (CurrencyManager.List is DataView)
                {
                    return new OpDataViewData(this, CurrencyManager.List as DataView);
                }
                else
                    return new OpListData(this, CurrencyManager.List);
            }
            else if (DataSource != null)
            {
                return new OpTreeListVirtualData(this, VirtualDataHelper);
            }
            else
                return new OpUnboundData(this);
        }

        protected override DevExpress.XtraTreeList.TreeList.TreeListVirtualDataHelper CreateVirtualDataHelper()
        {
            return new OpTreeListVirtualDataHelper(this);
        }

        /// <summary>
        /// Zamyka okno COC
        /// </summary>
        public override void DestroyCustomization()
        {
            // Kept open while field-names handlers run from OnColumnChanged. See isReloading
            // there.
            if (isReloading)
                return;
            base.DestroyCustomization();
        }

        /// <summary>
        /// Zwalnia użyte zasoby.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Data provider events are unsubscribed on dispose, so the provider no longer
                // calls into a disposed control.
                ScrollInfo.DisposeIfNotNull();
                if (DataSource != null)
                    UnsubscribeDataProviderEvents(this.DataSource);
            }
            base.Dispose(disposing);
        }

        protected override bool Sort(TreeListNodes nodes, bool makeFocusedNodeVisible, bool recursive = false)
        {
            // In server mode no local sort runs and false is returned. The start/end sorting
            // events are still raised back to back, except during initialization, so listeners see
            // each sort request.
            if (ServerMode)
            {
                if (!IsIniting)
                {
                    RaiseStartSorting();
                    RaiseEndSorting();
                }
                return false;
            }
            return base.Sort(nodes, makeFocusedNodeVisible, recursive);
        }

        protected override void RaiseNodesReloaded()
        {
            base.RaiseNodesReloaded();
            // In full expand mode every reload ends fully expanded.
            if (OptionsBehavior.FullExpandMode)
            {
                ExpandAll();
            }
        }

        protected override void RaiseAfterFocusNode(TreeListNode node)
        {
            OnItemSelect();
            base.RaiseAfterFocusNode(node);
        }

        protected override void RaiseFocusedColumnChanged(int newVisibleIndex, int oldVisibleIndex)
        {
            base.RaiseFocusedColumnChanged(newVisibleIndex, oldVisibleIndex);
            // Incremental search text is reset whenever the focused column or node changes.
            ClearMatchedString();
        }

        protected override void RaiseFocusedNodeChanged(TreeListNode oldNode, TreeListNode newNode)
        {
            // The old node is stored before the base raises the event, so handlers can read the
            // previously focused node.
            lastFocusedNode = oldNode;
            base.RaiseFocusedNodeChanged(oldNode, newNode);
            ClearMatchedString();
        }

        protected override void RaiseTreeListMenuItemClick(TreeListMenuItemClickEventArgs e)
        {
            bool done = false;
            DevExpress.XtraTreeList.SummaryItemType type;
            // A format stored for the column wins, but only when the clicked summary type equals
            // the type stored with it. Otherwise a Sum gets its format from the column's display
            // format. For example, FormatString "n2" gives "{0:n2}" and an empty one gives "{0}".
            // Other types keep the menu's own format.
            if (e.Column != null && summaryTypeByColumn.TryGetValue(e.Column, out type) && e.SummaryType == type)
            {
                string str;
                if (summaryFormatByColumn.TryGetValue(e.Column, out str))
                {
                    e.SummaryFormat = str;
                    done = true;
                }
            }
            if (e.Column != null && !done && e.SummaryType == DevExpress.XtraTreeList.SummaryItemType.Sum)
                e.SummaryFormat = string.IsNullOrEmpty(e.Column.Format.FormatString) ? "{0}" : "{0:" + e.Column.Format.FormatString + "}";
            base.RaiseTreeListMenuItemClick(e);
        }


        protected override void OnColumnAdded(TreeListColumn column)
        {
            base.OnColumnAdded(column);
            columnVisibilityMap.Add(column, column.Visible);
        }

        protected override void OnColumnRemoved(TreeListColumn column)
        {
            base.OnColumnRemoved(column);
            columnVisibilityMap.Remove(column);
        }

        protected override void OnColumnChanged(TreeListColumn column, bool notifyOwner = true)
        {
            if (column != null)
            {
                // The footer format is recorded on every change, before any visibility check.
                captionByColumn[column] = column.SummaryFooterStrFormat;
            }

            var changedFieldName = false;
            // Visibility changes are detected against columnVisibilityMap, not against the
            // previous Visible value. The map must therefore contain every column, or toggles go
            // unnoticed. Changes are ignored while isSearchActive is set.
            if (!isSearchActive && Columns.IndexOf(column) >= 0 && columnVisibilityMap.ContainsKey(column) && columnVisibilityMap[column] != column.Visible)
            {
                // A column listed in selectedColumns cannot be shown from here: it is hidden again
                // and the method returns before base.OnColumnChanged runs.
                if (column.Visible && selectedColumns != null && selectedColumns.Contains(column))
                {
                    column.Visible = false;
                    return;
                }
                changedFieldName = true;

                // The map is updated before the event is raised, so a handler that changes
                // visibility again compares against the new state.
                columnVisibilityMap[column] = column.Visible;
                // While the customization form is open, isReloading makes DestroyCustomization a
                // no-op. The form therefore survives whatever the field-names handlers do. The
                // finally block always clears the flag.
                isReloading = CustomizationForm != null;
                try
                {
                    RaiseFieldNamesChanged(column.Visible);
                }
                finally
                {
                    isReloading = false;
                }
            }
            base.OnColumnChanged(column, notifyOwner);
            // Follow-up work runs only after the base has processed the change, and only for a
            // real visibility toggle at run time.
            if (!DesignModeCheck.DesignMode && !isSearchActive && changedFieldName)
            {
                if (!column.Visible)
                    this.ClearColumnFilter(column);

                var sortWasChanged = false;
                // When the hidden column was the only sorted one, BeginSort/EndSort enclose both
                // its sort removal and CheckColumnSorting picking a new sort column. The tree then
                // re-sorts once instead of going through an unsorted state.
                if (!column.Visible && column.SortOrder != SortOrder.None)
                {
                    var opColumn = (OpTreeListColumn)column;
                    if (SortedColumnCount == 1)
                    {
                        sortWasChanged = true;
                        BeginSort();
                    }


                    // While a header is pressed, isRefreshing blocks the PressedColumn setter
                    // during the sort reset, so the pressed header is kept.
                    isRefreshing = PressedColumn != null;
                    try
                    {
                        opColumn.SortOrder = SortOrder.None;
                    }
                    finally
                    {
                        isRefreshing = false;
                    }
                }


                LockLastVisibleColumn();

                CheckColumnSorting();

                if (sortWasChanged)
                    EndSort();
            }
        }



        protected override TreeListColumn PressedColumn
        {
            get => base.PressedColumn;
            set
            {
                // The setter is ignored only while isRefreshing is set by OnColumnChanged.
                if (isRefreshing)
                    return;
                base.PressedColumn = value;
            }
        }

        public override void FilterNodes(TreeListNodes nodes)
        {
            if (OptionsBehavior.EnableFiltering)
            {
                var cancelEventArgs = new CancelEventArgs();
                RaiseBeforeFilterNodes(cancelEventArgs);
                // A cancelled filter skips only the base filtering. The after-event and the filter
                // row refresh still run. Nothing at all happens while EnableFiltering is off.
                if (!cancelEventArgs.Cancel)
                {
                    // Filter mode follows the filter text: Standard when ActiveFilterString is
                    // empty, Smart otherwise. It is never changed in server mode or when
                    // CanChangeFilterMode refuses.
                    if (!ServerMode && CanChangeFilterMode())
                    {
                        OptionsFilter.FilterMode = string.IsNullOrEmpty(ActiveFilterString) 
                            ? FilterMode.Standard 
                            : FilterMode.Smart;
                    }
                    base.FilterNodes(nodes);
                }

                RaiseAfterFilterNodes();

                RefreshAutoFilterRow();
            }
        }

        /// <summary>
        /// Zwraca pierwszy node o podanej nazwie pola i żądanej wartości.
        /// </summary>
        /// <param name="fieldName">Nazwa pola.</param>
        /// <param name="cellValue">Wartość.</param>
        /// <returns>Pierwszy znaleziony node lub <see langword="null"/> jeżeli nie znaleziono żadnego dopasowania.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            if (ServerMode)
            {
                // In server mode only part of the data is local, so this search is refused rather
                // than giving a partial result.
                throw new NotSupportedException("This operation is not supported in server mode");
            }

            return base.FindNodeByFieldValue(fieldName, cellValue);
        }


        protected override void OnItemChanged(int index, PropertyDescriptor propertyDescriptor)
        {
            // While checkbox-bound selection is changing, item-change notifications are not passed
            // to the base.
            if (!IsSelectionChanging || !OptionsSelection.CheckBoxBinding)
                base.OnItemChanged(index, propertyDescriptor);
        }

        /// <summary>
        /// Po załadowaniu ustawia <see cref="TreeList.FocusedNode"/> na węzeł zapamiętany podczas inicjalizacji.
        /// </summary>        
        protected override void OnLoadedCore()
        {
            // The remembered node is applied once and then cleared. restoringFocusCount is raised
            // only around this call.
            if (hoverNode != null)
            {
                restoringFocusCount++;

                SetFocusedNode(hoverNode);

                restoringFocusCount--;
                hoverNode = null;
            }

            base.OnLoadedCore();
        }

        /// <summary>
        /// Ustawia fokus.
        /// </summary>
        /// <param name="node">Ustawiany node.</param>
        /// <returns>Ostatnie ustawienie fokusa.</returns>
        public override int SetFocusedNode(TreeListNode node)
        {
            // During initialization the requested node is stored and the current row index is
            // returned unchanged. OnLoadedCore or SetFocusedNodeToRestore applies the stored node
            // later. While a data source change is running, the request is dropped.
            if (IsIniting)
            {
                hoverNode = node;
                return FocusedRowIndex;
            }
            return isAutoExpand ? FocusedRowIndex : base.SetFocusedNode(node);
        }

        /// <summary>
        /// Metoda ustawia <see cref="TreeList.FocusedNode"/> na węzeł zapamiętany podczas inicjalizacji.
        /// To wywołanie jest konieczne przypisaniu przez użytkownika w jego kodzie.<br/>
        /// Przykład użycia tej metody.
        /// </summary>
        /// <example>
        /// <code>
        /// protected void OnClick (object sender, System.EventArgs e)
        /// {
        ///     OpCheckTreeList m = sender as OpCheckTreeList;
        ///     m.DataSource = Supplier.All();
        ///     m.SetFocusedNodeToRestore();
        /// }
        /// </code>
        /// </example>
        public void SetFocusedNodeToRestore()
        {
            if (hoverNode == null)
                return;
            // This calls the base directly, so it bypasses both the initialization and the
            // data-source-change checks in SetFocusedNode. The stored node is not cleared here.
            base.SetFocusedNode(hoverNode);
        }

        protected internal void UpdateSortInfo(OpTreeListColumn column, SortOrder sortOrder)
        {
            BeginSort();

            // SortedColumns is copied first because clearing a column's sort order changes that
            // collection while it is being walked. The result is a single sorted column, enclosed
            // in one BeginSort/EndSort.
            foreach (var col in Optima.Common.Helpers.CollectionExtensions.ToArray<OpTreeListColumn>(SortedColumns))
                col.SortOrder = SortOrder.None;
            column.SortOrder = sortOrder;

            EndSort();
        }

        /// <summary>
        /// Sprawdza czy nie istnieje żadna sortująca kolumna i jeżeli nie istnieje, oznacza pierwszą widoczną kolumną jako sortowaną.
        /// </summary>
        protected void CheckColumnSorting()
        {
            // A default sort is added only when nothing is sorted and the option asks for it. The
            // first visible column that allows sorting gets Ascending. If no visible column allows
            // it, the tree stays unsorted.
            if (!DesignModeCheck.DesignMode && OptionsBehavior.SortByFirstColumnWhenNoSorting && SortedColumns.Count == 0)
            {
                // Visible indices are normalized first so VisibleColumns[0] really is the leftmost
                // column. The sorted-column list is then refreshed so the new sort is picked up
                // before initialization completes.
                if (Visible && !IsInitialized)
                    NormalizeVisibleColumnIndices();

                for (var i = 0; i < VisibleColumns.Count; i++)
                {
                    var col = (OpTreeListColumn)VisibleColumns[i];
                    if (col.OptionsColumn.AllowSort)
                    {
                        col.SortOrder = SortOrder.Ascending;
                        break;
                    }
                }
                if (Visible && !IsInitialized)
                    RefreshSortedColumns();
            }
        }

        protected void RefreshSortedColumns()
        {
            // The private method is bound by name through reflection. A rename in the library
            // fails only at run time, not at compile time.
            var methodInfo = ReflectionHelper.GetMethodInfo(typeof(DevExpress.XtraTreeList.TreeList), "RefreshSortColumns");
            var methodDelegate = (Action<DevExpress.XtraTreeList.TreeList>)Delegate.CreateDelegate(typeof(Action<DevExpress.XtraTreeList.TreeList>), methodInfo);
            methodDelegate(this);
        }

        /// <summary>
        /// Indikuje czy component aktualnie (w tym czasie) pobiera dane z bazy danych.
        /// </summary>
        public override bool IsLoading => base.IsLoading || autoSaveDelay != 0;

        protected override void DoDataSourceChanged()
        {
            // isAutoExpand makes SetFocusedNode a no-op while the base rebinds, so focus requests
            // made during the rebind are ignored. autoSaveDelay keeps IsLoading true for the same
            // span. Both are set before the base call and cleared after it.
            isAutoExpand = true;
            ViewInfo.ClearCellCache();
            autoSaveDelay++;
            base.DoDataSourceChanged();
            autoSaveDelay--;
            isAutoExpand = false;
            // Focus is assigned only when the rebind left none. During a filter-row edit it goes
            // to the filter row, otherwise to the first root node. On an empty tree that is null.
            if (FocusedNode == null)
            {
                FocusedNode = FilterChangingLock ? AutoFilterNode : Nodes.FirstNode;
            }
            ViewInfo.RefreshVisibleRows();
            // ExpandAllAfterRefresh takes precedence over the no-root first-level expansion.
            if (OptionsBehavior.ExpandAllAfterRefresh)
                ExpandAll();
            else if (!OptionsView.ShowRoot)
                ExpandToLevel(0);
            RefreshAutoFilterRow();
        }

        /// <summary>
        /// This is true while at least one filter-row value change is in progress.
        /// </summary>
        protected internal bool FilterChangingLock => firstVisibleIndex != 0;

        internal void AddBeforeFilterRowValueChangeHandler(EventHandler value) => Events.AddHandler(columnPropertyChangedKey, value);

        internal void RemoveBeforeFilterRowValueChangeHandler(EventHandler value) => Events.RemoveHandler(columnPropertyChangedKey, value);


        protected void RaiseBeforeFilterRowValueChange()
        {
            var handler = (EventHandler)Events[columnPropertyChangedKey];
            if (handler != null)
                handler(this, System.EventArgs.Empty);
        }

        internal void AddAfterFilterRowValueChangeHandler(EventHandler value) => Events.AddHandler(settingListChangedKey, value);

        internal void RemoveAfterFilterRowValueChangeHandler(EventHandler value) => Events.RemoveHandler(settingListChangedKey, value);

        protected void RaiseAfterFilterRowValueChange()
        {
            var handler = (EventHandler)Events[settingListChangedKey];
            if (handler != null)
                handler(this, System.EventArgs.Empty);
        }

        protected override void OnFilterRowValueChanging(TreeListColumn column, object value)
        {
            // While the focused node is the filter row, firstVisibleIndex is raised for the whole
            // value change. FilterChangingLock then reads true, so a data-source reload triggered
            // by the change puts focus back on the filter row instead of the first data node. It
            // is a counter, so nested changes stack and each one undoes only its own step.
            bool isFilterNode = IsFilterNode(FocusedNode);
            if (isFilterNode)
                firstVisibleIndex++;
            // The finally block always restores the counter, even if a before/after handler or the
            // base change throws. A counter left above zero would keep FilterChangingLock true.
            try
            {
                RaiseBeforeFilterRowValueChange();
                base.OnFilterRowValueChanging(column, value);
                RaiseAfterFilterRowValueChange();
            }
            finally
            {
                if (isFilterNode)
                    firstVisibleIndex--;
            }

        }

        protected override void OnReset()
        {
            ViewInfo.ClearCellCache();
            base.OnReset();
            // After a reset, the same expansion rules apply as after a data source change.
            // ExpandAllAfterRefresh wins; otherwise, without a visible root, only the first level
            // is expanded.
            if (OptionsBehavior.ExpandAllAfterRefresh)
                ExpandAll();
            else if (!OptionsView.ShowRoot)
                ExpandToLevel(0);
            RefreshAutoFilterRow();
        }

        protected override void OnItemAdded(int index)
        {
            // The add and the focus move share one BeginUpdate/EndUpdate, so the tree redraws
            // once. The list index is used as the node ID. If no node is found, focus stays where
            // it was.
            if (OptionsBehavior.AutoFocusNewNodeLight)
            {
                BeginUpdate();
                try
                {
                    base.OnItemAdded(index);
                    var node = FindNodeByID(index);
                    if (node != null)
                        SetFocusedNode(node);
                }
                finally
                {
                    EndUpdate();
                }
            }
            else
                base.OnItemAdded(index);
        }
    }
}
