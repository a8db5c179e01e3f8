/*
 * Shows a grid of analysis templates and lets the user filter between standard and user-defined
 * ones, clone the focused row with Ctrl+Add, and test-run it. The context constructor creates a
 * call manager and a presenter. Init must follow, because it passes the filters, dynamic variables
 * and selection to the presenter, applies the filter list and hooks the key handler. Cloning and
 * testing both read the focused row's Anl_Standardowa and Anl_ID columns to build an Analiza. They
 * then open modal views that reuse the stored dynamic variables and selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Ribbon;

using PrezentacjaWynikowAnalizView = Priteno.Common.View.WinForms.Analizy.PrezentacjaWynikowAnalizView;
namespace Optima.Common.View.WinForms.Analizy
{
	/// <summary>
	/// Formularz listy szablonów analiz.
	/// </summary>
	[Procedure(ProcedureId.PokazListeAnaliz)]
	[View(ViewId.ListaAnalizView)]
	public class ListaAnalizView : OpListForm, IListaAnalizView
	{
		#region Fields

		private ListaAnalizPresenter presenter;
		/// <summary>
		/// Copies of the flags given to Init; after Init the checkbox handlers update the presenter
		/// rather than these fields.
		/// </summary>
		private bool showStandardAnalizy;
		private bool showUserAnalizy;
		/// <summary>
		/// Created only by the context constructor, attached to each tested analysis and disposed
		/// in Dispose.
		/// </summary>
		private ICallManager _callManager;
		private IDictionary<string, DynamicVariable> dynamicVariables;
		/// <summary>
		/// Selection kept from Init so that the clone and test views get the same objects the list
		/// was opened with.
		/// </summary>
		private IList<object> zaznaczenia0;
		private IContainer components;
		private OpRibbonPageGroup uxRibbonPageGroup;
		private OpListGrid uxList;
		private OpGridListView uxList_GridView;
		private OpGridColumn uxList_Nazwa;
		private OpGridColumn uxList_Wersja;
		private OpButton uxInsert;
		private OpButton uxChange;
		private OpButton uxDelete;
		private OpCheckBox uxPokazUzytkownika;
		private OpCheckBox uxPokazStandardowe;
		private OpButton uxTest;

		#endregion

		#region Constructors

		/// <summary>
		/// Inicjuje wystąpienie klasy.
		/// </summary>
		public ListaAnalizView()
		{
			// Only builds the controls; no presenter or call manager is created on this path.
			InitializeComponent();
		}

		/// <summary>
		/// Inicjuje wystąpienie klasy.
		/// </summary>
		/// <param name="context">Kontekst aplikacji.</param>
		public ListaAnalizView(ViewContext context)
			: base(context)
		{
			InitializeComponent();
			// The call manager is built with this form and is later attached to analyses in
			// SetOperatorWydrukow before their test query is prepared.
			_callManager = new CallManager(ViewManager, this);
			presenter = new ListaAnalizPresenter(this);
			AttachPresenter(presenter);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Inicjuje widok.
		/// </summary>
		/// <param name="wyswietlajAnalizyStandardowe">Czy wyświetlać analizy standardowe.</param>
		/// <param name="wyswietlajAnalizyUzytkownika">Czy wyświetlać analizy zdefiniowane przez użytkownika?</param>
		/// <param name="zmienneDynamiczne">Dynamiczne parametry przekazane do analizy.</param>
		/// <param name="zaznaczenia">Lista zaznaczonych obiektów.</param>
		/// <param name="podlaczenia">Lista filtrów zdefiniowanych w ramach zbioru analiz.</param>
		public void Init(bool wyswietlajAnalizyStandardowe, bool wyswietlajAnalizyUzytkownika, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, IList<Logic.Analizy.PodlaczenieAnalizy> podlaczenia)
		{
			showStandardAnalizy = wyswietlajAnalizyStandardowe;
			showUserAnalizy = wyswietlajAnalizyUzytkownika;
			dynamicVariables = zmienneDynamiczne;
			zaznaczenia0 = zaznaczenia;
			// Setting Checked may raise the CheckedChanged handlers, which write to the presenter
			// and can check the other box, before presenter.Init runs below.
			uxPokazStandardowe.Checked = wyswietlajAnalizyStandardowe;
			uxPokazUzytkownika.Checked = wyswietlajAnalizyUzytkownika;
			// The checkboxes stay visible only when both kinds were requested; for example,
			// Init(true, false, ...) hides both, so the user cannot add user-defined analyses to a
			// list limited to standard ones.
			if (!(wyswietlajAnalizyStandardowe && wyswietlajAnalizyUzytkownika))
			{
				uxPokazStandardowe.Visible = false;
				uxPokazUzytkownika.Visible = false;
			}
			presenter.Init(showStandardAnalizy, showUserAnalizy, zmienneDynamiczne, zaznaczenia);
			presenter.UstawFiltr(podlaczenia);
			// The clone shortcut works only after Init, since the handler is attached here and not
			// in the constructor.
			KeyUp += ListaAnalizView_KeyUp;
		}
		#endregion
		#region Private methods

		/// <summary>
		/// Otwiera formularz w trybie klonowania.
		/// </summary>
		/// <param name="kto"></param>
		/// <param name="id"></param>
		private void clone(bool kto, int id)
		{
			var analiza = new Analiza(kto, id, new RepozytoriumAnaliz());
			var view = new EdycjaAnalizyView(Context);
			// The analysis is loaded from the repository by its standard flag and id before the
			// edit form is shown.
			view.Init(analiza, dynamicVariables, zaznaczenia0, -1, -1, -1, new RepozytoriumAnaliz());
			// Clone is set before the modal form opens and reset once ShowModal returns, so the
			// flag is on only while this form is open.
			view.Clone = true;
			view.Saved += view_Saved;
			Context.ViewManager.ShowModal(this, view);
			view.Clone = false;
		}

		/// <summary>
		/// Odświeża listę analiz.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void view_Saved(object sender, EventArgs e)
		{
			// Refreshes the list after a cloned analysis is saved, so the new copy appears.
			RefreshData();
		}

		/// <summary>
		/// Reaguje na skróty klawiaturowe.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListaAnalizView_KeyUp(object sender, KeyEventArgs e)
		{
			GridControl gridControl = uxList;
			GridView gridView = (GridView)gridControl.FocusedView;
			DataTable dataTable = (DataTable)gridControl.DataSource;
			// A negative handle means no data row has focus, for example an empty grid, so there
			// is nothing to clone.
			if (gridView.FocusedRowHandle < 0)
				return;
			if ((ModifierKeys & Keys.Control) == Keys.Control)
			{
				if (e.KeyCode == Keys.Add)
				{
					// GetDataSourceRowIndex maps the view's row handle, which follows the sort
					// order, to the DataTable row; a value of "1" marks a standard analysis.
					string analizaStandardowa = dataTable.Rows[gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle)]["Anl_Standardowa"].ToString();
					bool standardowaAnaliza = analizaStandardowa == "1";
					int analizaId;
					// If the id does not parse, TryParse leaves analizaId at 0 and the clone still
					// goes ahead with that id.
					Int32.TryParse(dataTable.Rows[gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle)]["Anl_ID"].ToString(), out analizaId);
					clone(standardowaAnaliza, analizaId);
				}
			}
		}

		/// <summary>
		/// Odświeża listę analiz.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void uxPokazStandardowe_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking one box checks the other, so both kinds can never be hidden at once; for
			// example, unchecking standard while user is off checks user, and its handler then
			// sets the presenter flag to true.
			if (uxPokazStandardowe.Checked)
			{
				presenter.WyswietlajAnalizyStandardowe = true;
			}
			else
			{
				presenter.WyswietlajAnalizyStandardowe = false;
				uxPokazUzytkownika.Checked = true;
			}
		}

		/// <summary>
		/// Odświeża listę analiz.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void uxPokazUzytkownika_CheckedChanged(object sender, EventArgs e)
		{
			if (uxPokazUzytkownika.Checked)
			{
				presenter.WyswietlajAnalizyUzytkownika = true;
			}
			else
			{
				presenter.WyswietlajAnalizyUzytkownika = false;
				uxPokazStandardowe.Checked = true;
			}
		}

		/// <summary>
		/// Ustawia style w tabelce.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void uxList_RowStyle(object sender, ListRowStyleEventArgs e)
		{
			// Column 0, read by position, is taken as the standard flag; 1 keeps the default
			// style, and any other value gives the row dark blue italic text on top of its
			// existing font style.
			var row = (System.Data.DataRow)Common.DataRowHelper.ConvertToDataRow(e.Item);
			bool analizaStandardowa = Convert.ToInt32(row[0]) == 1;
			if (!analizaStandardowa)
			{
				AppearanceObject myStyle = new AppearanceObject();
				myStyle.ForeColor = Color.FromArgb(0, 0, 150);
				myStyle.Font = new Font(myStyle.Font, FontStyle.Italic | myStyle.Font.Style);
				e.Style = new ListRowStyle(myStyle);
			}
		}

		/// <summary>
		/// Testuje analizę i pokazuje wynik.
		/// </summary>
		/// <param name="a"></param>
		private void SetOperatorWydrukow(Analiza a)
		{
			// Full data and sub-analysis links are loaded before the test query is prepared, so
			// that it is built from the complete definition.
			a.LadujDaneKompletne();
			a.WczytajPodlaczeniaPodAnaliz();

			// najpierw dialog parametrów, który przygotowuje zapytanie do testu
			using (EdycjaZapytaniaAnalizyTestView view = new EdycjaZapytaniaAnalizyTestView(Context))
			{
				a.AttatchManager(_callManager);
				// No dynamic parameters or data row are passed, so the query is prepared from the
				// list's variables and selection alone; the user can then edit it in the dialog.
				view.Zapytanie = a.PrzygotujTest(dynamicVariables, zaznaczenia0, (IDictionary<string, DynamicParameter>)null, (DataRow)null);
				view.ShowDialog(this);
				// Cancelling the dialog stops before the test runs and before any result is shown.
				if (!view.WindowAccepted)
				{
					return;
				}
				a.AttatchManager(_callManager);
				a.ZapytanieTestowe = view.Zapytanie;
			}

			// później wykonuje się zapytanie
			object odpowiedz = a.WykonajTest();

			// teraz pokazuje się wynik
			PrezentacjaWynikowAnalizView view2 = new PrezentacjaWynikowAnalizView(Context, a, dynamicVariables, zaznaczenia0, a.ZapytanieTestowe);
			// The result view gets the query as edited in the dialog, together with the same
			// variables and selection.
			Context.ViewManager.ShowModal(this, view2);
		}

		/// <summary>
		/// Testuje zaznaczoną analizę.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void uxTest_Click(object sender, EventArgs e)
		{
			GridControl gridControl = uxList;
			GridView gridView = (GridView)gridControl.FocusedView;
			DataTable dataTable = (DataTable)gridControl.DataSource;
			if (gridView.FocusedRowHandle < 0) return;
			string analizaStandardowa = dataTable.Rows[gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle)]["Anl_Standardowa"].ToString();
			bool standardowaAnaliza = analizaStandardowa == "1";
			int analizaId;
			Int32.TryParse(dataTable.Rows[gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle)]["Anl_ID"].ToString(), out analizaId);
			// Uses the same focused-row lookup as the clone shortcut; an unparsable id becomes 0.
			SetOperatorWydrukow(new Analiza(standardowaAnaliza, analizaId, new RepozytoriumAnaliz()));
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Zwalnia zasoby.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// The call manager is cast to IDisposable before disposal; it is released before the
			// designer components and the base form.
			if (disposing)
				((IDisposable)_callManager).Dispose();

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer

		/// <summary>
		/// Wires RowStyle, both CheckedChanged handlers and the test button's Click. The grid is
		/// sorted by Anl_Nazwa ascending. The insert, change and delete buttons get no handlers
		/// here; they are only given to the base form as AddButton, EditButton and DeleteButton,
		/// along with EditViewId.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ListaAnalizView));
			uxRibbonPageGroup = new OpRibbonPageGroup();
			uxList = new OpListGrid();
			uxList_GridView = new OpGridListView();
			uxList_Nazwa = new OpGridColumn();
			uxList_Wersja = new OpGridColumn();
			uxInsert = new OpButton();
			uxChange = new OpButton();
			uxDelete = new OpButton();
			uxPokazStandardowe = new OpCheckBox();
			uxPokazUzytkownika = new OpCheckBox();
			uxTest = new OpButton();
			((ISupportInitialize)uxBarItemDisabler).BeginInit();
			((ISupportInitialize)uxStatusMessageProvider).BeginInit();
			((ISupportInitialize)uxHotKeyProvider).BeginInit();
			((ISupportInitialize)uxRibbon).BeginInit();
			((ISupportInitialize)uxList).BeginInit();
			((ISupportInitialize)uxList_GridView).BeginInit();
			((ISupportInitialize)uxPokazStandardowe).BeginInit();
			((ISupportInitialize)uxPokazStandardowe.Properties).BeginInit();
			((ISupportInitialize)uxPokazUzytkownika).BeginInit();
			((ISupportInitialize)uxPokazUzytkownika.Properties).BeginInit();
			SuspendLayout();
			// 
			// uxSelectButton
			// 
			uxSelectButton.ImageOptions.Image = (Image)resources.GetObject("uxSelectButton.ImageOptions.Image");
			uxSelectButton.ImageOptions.Location = ImageLocation.TopLeft;
			resources.ApplyResources(uxSelectButton, "uxSelectButton");
			// 
			// uxCloseButton
			// 
			uxCloseButton.ImageOptions.Image = (Image)resources.GetObject("uxCloseButton.ImageOptions.Image");
			uxCloseButton.ImageOptions.Location = ImageLocation.TopLeft;
			resources.ApplyResources(uxCloseButton, "uxCloseButton");
			// 
			// uxRibbonToolsPage
			// 
			uxRibbonToolsPage.Groups.AddRange(new RibbonPageGroup[] { uxRibbonPageGroup });
			resources.ApplyResources(uxRibbonToolsPage, "uxRibbonToolsPage");
			// 
			// uxStatusMessageProvider
			// 
			uxStatusMessageProvider.SetStatusMessage(uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxList, resources.GetString("uxList.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxInsert, resources.GetString("uxInsert.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxChange, resources.GetString("uxChange.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxDelete, resources.GetString("uxDelete.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxPokazStandardowe, resources.GetString("uxPokazStandardowe.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxPokazUzytkownika, resources.GetString("uxPokazUzytkownika.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxTest, resources.GetString("uxTest.StatusMessage"));
			// 
			// uxRibbon
			// 
			uxRibbon.ExpandCollapseItem.Id = 0;
			uxRibbon.GroupAnimationLength = 0;
			uxRibbon.PageAnimationLength = 0;
			resources.ApplyResources(uxRibbon, "uxRibbon");
			// 
			// uxRibbonPageGroup
			// 
			uxRibbonPageGroup.Name = "uxRibbonPageGroup";
			// 
			// uxList
			// 
			resources.ApplyResources(uxList, "uxList");
			uxList.ContainerControl = this;
			uxList.MainView = uxList_GridView;
			uxList.MenuManager = uxRibbon;
			uxList.Name = "uxList";
			uxList.ViewCollection.AddRange(new BaseView[] { uxList_GridView });
			// 
			// uxList_GridView
			// 
			uxList_GridView.Columns.AddRange(new GridColumn[] { uxList_Nazwa, uxList_Wersja });
			uxList_GridView.GridControl = uxList;
			uxList_GridView.Name = "uxList_GridView";
			uxList_GridView.OptionsBehavior.AllowAddSerial = false;
			uxList_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
			uxList_GridView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(uxList_Nazwa, ColumnSortOrder.Ascending) });
			uxList_GridView.RowStyle += uxList_RowStyle;
			// 
			// uxList_Nazwa
			// 
			resources.ApplyResources(uxList_Nazwa, "uxList_Nazwa");
			uxList_Nazwa.FieldName = "Anl_Nazwa";
			uxList_Nazwa.Name = "uxList_Nazwa";
			// 
			// uxList_Wersja
			// 
			resources.ApplyResources(uxList_Wersja, "uxList_Wersja");
			uxList_Wersja.FieldName = "Anl_Wersja";
			uxList_Wersja.Name = "uxList_Wersja";
			// 
			// uxInsert
			// 
			resources.ApplyResources(uxInsert, "uxInsert");
			uxInsert.ImageOptions.Image = (Image)resources.GetObject("uxInsert.ImageOptions.Image");
			uxInsert.Name = "uxInsert";
			// 
			// uxChange
			// 
			resources.ApplyResources(uxChange, "uxChange");
			uxChange.ImageOptions.Image = (Image)resources.GetObject("uxChange.ImageOptions.Image");
			uxChange.Name = "uxChange";
			// 
			// uxDelete
			// 
			resources.ApplyResources(uxDelete, "uxDelete");
			uxDelete.ImageOptions.Image = (Image)resources.GetObject("uxDelete.ImageOptions.Image");
			uxDelete.Name = "uxDelete";
			// 
			// uxPokazStandardowe
			// 
			resources.ApplyResources(uxPokazStandardowe, "uxPokazStandardowe");
			uxPokazStandardowe.Name = "uxPokazStandardowe";
			uxPokazStandardowe.Properties.Caption = resources.GetString("uxPokazStandardowe.Properties.Caption");
			uxPokazStandardowe.CheckedChanged += uxPokazStandardowe_CheckedChanged;
			// 
			// uxPokazUzytkownika
			// 
			resources.ApplyResources(uxPokazUzytkownika, "uxPokazUzytkownika");
			uxPokazUzytkownika.Name = "uxPokazUzytkownika";
			uxPokazUzytkownika.Properties.Caption = resources.GetString("uxPokazUzytkownika.Properties.Caption");
			uxPokazUzytkownika.CheckedChanged += uxPokazUzytkownika_CheckedChanged;
			// 
			// uxTest
			// 
			resources.ApplyResources(uxTest, "uxTest");
			uxTest.ImageOptions.Image = (Image)resources.GetObject("uxTest.ImageOptions.Image");
			uxTest.Name = "uxTest";
			uxTest.Click += uxTest_Click;
			// 
			// ListaAnalizView
			// 
			AddButton = uxInsert;
			resources.ApplyResources(this, "$this");
			CancelButton = uxCloseButton;
			ClipboardExportTitle = "Lista analiz";
			Controls.Add(uxTest);
			Controls.Add(uxPokazUzytkownika);
			Controls.Add(uxPokazStandardowe);
			Controls.Add(uxList);
			Controls.Add(uxDelete);
			Controls.Add(uxInsert);
			Controls.Add(uxChange);
			DeleteButton = uxDelete;
			EditButton = uxChange;
			EditViewId = ViewId.EdycjaAnalizyView;
			ListControl = uxList;
			MinimumSize = Size;
			Name = "ListaAnalizView";
			XlsExportName = "Lista analiz";
			Controls.SetChildIndex(uxChange, 0);
			Controls.SetChildIndex(uxInsert, 0);
			Controls.SetChildIndex(uxDelete, 0);
			Controls.SetChildIndex(uxRibbon, 0);
			Controls.SetChildIndex(uxSelectButton, 0);
			Controls.SetChildIndex(uxCloseButton, 0);
			Controls.SetChildIndex(uxList, 0);
			Controls.SetChildIndex(uxPokazStandardowe, 0);
			Controls.SetChildIndex(uxPokazUzytkownika, 0);
			Controls.SetChildIndex(uxTest, 0);
			((ISupportInitialize)uxBarItemDisabler).EndInit();
			((ISupportInitialize)uxStatusMessageProvider).EndInit();
			((ISupportInitialize)uxHotKeyProvider).EndInit();
			((ISupportInitialize)uxRibbon).EndInit();
			((ISupportInitialize)uxList).EndInit();
			((ISupportInitialize)uxList_GridView).EndInit();
			((ISupportInitialize)uxPokazStandardowe.Properties).EndInit();
			((ISupportInitialize)uxPokazStandardowe).EndInit();
			((ISupportInitialize)uxPokazUzytkownika.Properties).EndInit();
			((ISupportInitialize)uxPokazUzytkownika).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
