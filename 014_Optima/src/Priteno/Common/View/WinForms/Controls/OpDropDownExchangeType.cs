using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;

using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.ViewResources;

using CDNBase;
using CDNHeal;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpMultiColumnDropDown = Optima.Common.View.WinForms.Controls.OpMultiColumnDropDown;
using PritenoContext = Optima.Common.Logic.OptimaContext;
namespace Priteno.Common.View.WinForms.Controls {

	/// <summary>
	/// Kontrolka pokazująca listę dostępnych kursów walut.
	/// </summary>
	public class OpDropDownExchangeType : OpMultiColumnDropDown, ISessionView,
		IInitialableView {

		private ContainerControl containerControl;
		private IAdoSession session;
		private ITypKursuWaluty exchangeType;
		private IDictionary<int, ITypKursuWaluty> exchangeTypes;
		private IDictionary<int, DataRow> exchangeTypesRows;
		private int? ebcExchangeTypeId;
		private int? defaultExchangeTypeId;
		private readonly string FIELD_SYMBOL;
		private readonly string FIELD_NAME;
		private bool isInitialized;
		private bool isBindingSourceInitialized;
		private bool ebcAvailable;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public OpDropDownExchangeType() {
			ebcExchangeTypeId = null;
			defaultExchangeTypeId = null;

			// The display columns take their names from resources, while the id column keeps the
			// name WKu_WKuID, which is used as ValueMember.
			FIELD_SYMBOL = OpDropDownExchangeTypeResources.ColumnSymbol;
			FIELD_NAME = OpDropDownExchangeTypeResources.ColumnName;

			isInitialized = false;
			isBindingSourceInitialized = false;

			handAvailable = true;
			undefinedAvailable = true;

			// Lets EditValue hold an id that has no row in the list, for example a default that
			// was filtered out.
			Properties.AcceptNonExistingValues = true;
			EBCOnly = false;
			ebcAvailable = true;
		}

		private bool handAvailable;

		/// <summary>
		/// <para>
		/// Pobiera i ustawia wartość określającą dostępność kursu nieokreślonego. Kurs nieokreślony z Id = -1
		/// </para>
		/// </summary>
		[Description("Czy kurs nieokreślony jest dostępny")]
		[DefaultValue(true)]
		[Category("Currency")]
		public bool UndefinedAvailable {
			get { return undefinedAvailable; }
			set { undefinedAvailable = value; }
		}

		private bool undefinedAvailable;

		/// <summary>
		/// <para>
		/// Pobiera i ustawia wartość określającą dostępność kursu ręcznego. Kurs ręczny z Id = 1
		/// </para>
		/// </summary>
		[Description("Czy kurs ręczny jest dostępny")]
		[DefaultValue(true)]
		[Category("Currency")]
		public bool HandAvailable {
			get { return handAvailable; }
			set { handAvailable = value; }
		}

		private bool symbolsVisibleWhileExpanded;

		/// <summary>
		/// <para>
		/// Pobiera i ustawia wartość określającą, czy w momencie rozwinięcia listy
		/// pokazywane są symbole kursów.
		/// </para>
		/// </summary>
		[Category("Currency")]
		[DefaultValue(false)]
		[Description("Czy w momencie rozwinięcia listy pokazywane są symbole kursów")]
		public bool SymbolsVisibleWhileExpanded {
			get { return symbolsVisibleWhileExpanded; }
			set { symbolsVisibleWhileExpanded = value; }
		}

		private bool ebcOnly;

		/// <summary>
		/// <para>
		/// Pobiera i ustawia wartość określającą, czy wyświetlać jedynie kurs EBC.
		/// </para>
		/// </summary>
		[DefaultValue(false)]
		[Description("Czy wyświetlać jedynie kurs EBC")]
		[Category("Currency")]
		public bool EBCOnly {
			get { return ebcOnly; }
			set { ebcOnly = value; }
		}

		/// <summary>
		/// <para>
		/// Pobiera i ustawia wartość określającą, czy kurs EBC jest dostępny. Niezależne od stanu <see cref="EBCOnly" />.
		/// </para>
		/// </summary>
		[DefaultValue(true)]
		[Description("Czy kurs EBC jest dostępny")]
		[Category("Currency")]
		public bool EBCAvailable {
			get {
				return ebcAvailable;
			}

			set {
				if (ebcAvailable != value) {
					ebcAvailable = value;
					// Before the control is created, only the flag is stored, and OnCreateControl
					// loads the data. Afterwards, the object cache is cleared and the list is
					// rebuilt with the columns replaced.
					if (isInitialized) {
						if (exchangeTypes != null) {
							exchangeTypes.Clear();
							exchangeTypes = null;
						}

						fillData(true);
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Pobiera i ustawia typ kursu waluty na podstawie aktualnej wartości <see cref="ExchangeTypeId" />.
		/// </para>
		/// </summary>
		[Bindable(true)]
		[Browsable(false)]
		[Description("Typ kursu waluty")]
		[Category("Currency")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITypKursuWaluty ExchangeType {
			get {
				if (DesignModeCheck.DesignMode)
					return null;

				if (EditValue == null)
					return null;

				// The cached object is reused only while its ID matches the current EditValue.
				// Otherwise it is fetched through the per-id cache.
				if ((exchangeType != null) && (exchangeType.ID == ExchangeTypeId))
					return exchangeType;

				exchangeType = GetExchangeType(ExchangeTypeId);

				return exchangeType;
			}

			set {
				if (value != exchangeType || (value == null && EditValue != null)) {
					// The data source is created first, so that an id assigned to EditValue can be
					// resolved against the list.
					CreateData();
					
					exchangeType = value;
					if (value != null) {
						// For an inactive type the name is only shown as NullText, and EditValue
						// keeps its previous value. ExchangeTypeChanged is raised in every branch,
						// including for null.
						if(exchangeType.Nieaktywny == 1)
						{
							this.Properties.NullText = exchangeType.Nazwa;
						} else
						{
							EditValue = exchangeType.ID;
						}
					} else {
						EditValue = null;
					}
					OnExchangeTypeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Pobiera obiekt typu kursu waluty o podanym Id.
		/// </para>
		/// </summary>
		/// <param name="exchangeTypeId">  Id typu kursu waluty. </param>
		/// <returns>
		/// Obiekt typu kursu waluty.
		/// </returns>
		private ITypKursuWaluty GetExchangeType(int exchangeTypeId) {
			if (exchangeTypes == null) {
				exchangeTypes = new Dictionary<int, ITypKursuWaluty>();
			}

			// Results are cached per id, including whatever CreateObject returns. Each id is
			// therefore loaded once until the cache is cleared.
			if (!exchangeTypes.ContainsKey(exchangeTypeId)) {
				ITypKursuWaluty exchangeType =
					(ITypKursuWaluty)Session.CreateObject("CDN.TypyKursowWalut",
					"WKu_WKuID = " + exchangeTypeId);
				exchangeTypes[exchangeTypeId] = exchangeType;
			}

			return (exchangeTypes[exchangeTypeId]);
		}

		/// <summary>
		/// <para>
		/// Pobiera Id aktualnie wybranego typu kursu waluty.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ExchangeTypeId {
			get {
				// 0 means nothing is selected. -1 and 1 are the undefined and hand rates.
				if (EditValue == null)
					return 0;

				return (int)EditValue;
			}
		}

		/// <summary>
		/// <para>
		/// Pobiera symbol aktualnie wybranego typu kursu waluty.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ExchangeTypeSymbol {
			get {
				DataRow row = ExchangeTypeId == 0
					? null
					: GetExchangeTypeDataRow(Properties.DataSource as DataTable,
					ExchangeTypeId);
				return row == null ? string.Empty : row[FIELD_SYMBOL].ToString();
			}
		}

		/// <summary>
		/// <para>
		/// Określa, czy wybrany został kurs ręczny.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HandExchangeTypeSelected {
			get {
				return ExchangeTypeId == 1;
			}
		}

		/// <summary>
		/// <para>
		/// Określa, czy wybrany został kurs nieokreślony.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UndefinedExchangeTypeSelected {
			get {
				return ExchangeTypeId == -1;
			}
		}

		/// <summary>
		/// <para>
		/// Zdarzenie występujące podczas zmiany wartości <see cref="ExchangeTypeId" />.
		/// </para>
		/// </summary>
		public virtual void OnExchangeTypeChanged(EventArgs e) {
			if (ExchangeTypeChanged != null) {
				ExchangeTypeChanged(this, e);
			}
		}

		/// <summary>
		/// <para>
		/// Zdarzenie występujące podczas zmiany wartości <see cref="ExchangeTypeId" />.
		/// </para>
		/// </summary>
		public event EventHandler ExchangeTypeChanged;

		/// <summary>
		/// <para>
		/// Zarządza inicjalizacją widoku
		/// </para>
		/// </summary>
		public void Init(IInitializer initializer) {
			// The cast selects the ISessionView overload of Init.
			initializer.Init((ISessionView)this);
		}

		/// <summary>
		/// <para>
		/// Pobiera lub ustawia obiekt sesji.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IAdoSession Session {
			get { return session; }
			set {
				if (!DesignModeCheck.DesignMode) {
					session = value;
					// As with EBCAvailable, a session set after creation clears cached objects and
					// reloads the list. In design mode the value is ignored.
					if (isInitialized) {
						if (exchangeTypes != null) {
							exchangeTypes.Clear();
							exchangeTypes = null;
						}

						fillData(true);
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Pobiera lub ustawia lokację kontrolki w jej kontenerze.
		/// </para>
		/// </summary>
		[Browsable(false)]
		public override ISite Site {
			get {
				return base.Site;
			}
			set {
				base.Site = value;
				// The container is found from the new site, and the control registers with it for
				// initialization.
				ContainerControl = Optima.Common.View.WinForms.Components.ContainerControlFinder.GetContainerControl(value);
			}
		}

		/// <summary>
		/// <para>
		/// Pobiera lub ustawia kontener pola tekstowego.
		/// </para>
		/// </summary>
		[Browsable(false)]
		public ContainerControl ContainerControl {
			get {
				return containerControl;
			}

			set {
				containerControl = value;

				ICanSupportInitializeView csiv = value as ICanSupportInitializeView;
				if (csiv != null)
					csiv.Register(this);
			}
		}

		/// <summary>
		/// <para>
		/// Pobiera domyślny <see cref="T:System.Drawing.Size"/> kontrolki.
		/// </para>
		/// </summary>
		protected override Size DefaultSize {
			get { return new Size(123, 20); }
		}

		/// <summary>
		/// <para>
		/// Wybrany element.
		/// </para>
		/// </summary>
		[Bindable(false)]
		public override object EditValue {
			get { return base.EditValue; }
			set { base.EditValue = value; }
		}

		/// <summary>
		/// <para>
		/// Pobiera lub ustawia bieżący tekst edytowany.
		/// </para>
		/// </summary>
		[Bindable(true)]
		public override string Text {
			get { return base.Text; }
			set { base.Text = value; }
		}

		/// <summary>
		/// Konfiguracja widoku
		/// </summary>
		protected override void OnCreateControl() {
			base.OnCreateControl();
			isInitialized = true;
			CreateData();
			// The handler is attached after the first fill, so the default value set there does
			// not raise ExchangeTypeChanged. Later fills that change EditValue do raise it.
			EditValueChanged += new EventHandler(exchangeTypes_SelectedValueChanged);
		}

		private void fillData(DataTable table, bool addColumns) {
			DataTable newTable = new DataTable();
			newTable.Columns.Add(FIELD_SYMBOL, typeof(string));
			newTable.Columns.Add(FIELD_NAME, typeof(string));
			newTable.Columns.Add("WKu_WKuID", typeof(int));

			foreach (DataRow rowToInset in table.Rows) {
				DataRow row = newTable.NewRow();
				row[FIELD_SYMBOL] = rowToInset["WKu_Symbol"];
				row[FIELD_NAME] = rowToInset["WKu_Nazwa"];
				row["WKu_WKuID"] = rowToInset["WKu_WKuID"];
				newTable.Rows.Add(row);
			}

			Properties.DataSource = newTable;
			// The popup is sized to show every row without scrolling.
			Properties.DropDownRows = newTable.Rows.Count;

			LookUpColumnInfo columnInfoSymbol = new LookUpColumnInfo(FIELD_SYMBOL);
			columnInfoSymbol.Visible = SymbolsVisibleWhileExpanded;

			LookUpColumnInfo columnInfoType = new LookUpColumnInfo("WKu_WKuID");
			columnInfoType.Visible = false;

			var columns = Properties.Columns;
			// The columns are cleared only on refills. The first fill through CreateData appends
			// them.
			if (addColumns)
				columns.Clear();

			columns.Add(columnInfoSymbol);
			columns.Add(new LookUpColumnInfo(FIELD_NAME));
			columns.Add(columnInfoType);

			Properties.ShowHeader = false;
			Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
			Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
			// Auto-complete searches the symbol column, which is the first column added.
			Properties.AutoSearchColumnIndex = 0;
			Properties.DisplayMember = SymbolsVisibleWhileExpanded
				? FIELD_SYMBOL : FIELD_NAME;
			Properties.ValueMember = "WKu_WKuID";

			// Every fill resets the selection to the default id. Changing EBCAvailable or Session
			// therefore discards the user's choice.
			EditValue = getDefaultExchangeTypeId();
		}

		private DataRow GetExchangeTypeDataRow(DataTable table, int exchangeTypeId) {
			if (exchangeTypesRows == null) {
				exchangeTypesRows = new Dictionary<int, DataRow>();
				foreach (DataRow rowToInsert in table.Rows) {
					exchangeTypesRows[(int)rowToInsert["WKu_WKuID"]] = rowToInsert;
				}
			}

			// Returns null for ids that are not in the current list.
			if (exchangeTypesRows.ContainsKey(exchangeTypeId)) {
				return exchangeTypesRows[exchangeTypeId];
			} else
				return null;
		}

		private int getDefaultExchangeTypeId() {
			// ustalanie defaultExchangeTypeId
			if (!defaultExchangeTypeId.HasValue) {
				defaultExchangeTypeId =
					PritenoContext.Instance.ConfigAccess.GetIntValue("TypKursuWalutyDefaultID");
			}
			if (EBCOnly) {
				// In EBC-only mode this overrides the configured default on every call. It picks
				// the EBC id found by removeNonEBC, or the hand rate (Id = 1) when EBC is hidden.
				defaultExchangeTypeId = EBCAvailable ? ebcExchangeTypeId : 1;
			}

			return defaultExchangeTypeId.Value;
		}

		private void CreateData() {
			if (!isBindingSourceInitialized)
				fillData(false);
		}

		private void fillData(bool addColumns) {
			if (!DesignModeCheck.DesignMode) {
				isBindingSourceInitialized = true;
				// DataSource is about to be replaced, so the id-to-row index is dropped and
				// rebuilt lazily from the new table.
				exchangeTypesRows = null;
				var dataTable = PritenoContext.Instance.ConfigService.TypyKursowWalut;
				// removeNonEBC must run before fillData(table, ...) because it is the only place
				// that sets ebcExchangeTypeId, which getDefaultExchangeTypeId reads.
				if (EBCOnly)
					removeNonEBC(dataTable);

				if (!EBCAvailable)
					removeBySymbol(dataTable, "EBC");

				if (!UndefinedAvailable)
					removeByExchangeTypeId(dataTable, -1);

				if (!HandAvailable)
					removeByExchangeTypeId(dataTable, 1);

				if (SymbolsVisibleWhileExpanded) {
					dataTable.DefaultView.Sort = "WKu_Symbol";
				}

				fillData(dataTable, addColumns);
			}
		}

		private void removeByExchangeTypeId(DataTable table, int exchangeTypeId) {
			DataRowCollection rows = table.Rows;
			// Only the first row with this id is removed.
			DataRow row = rows.Find<DataRow>(r => (int)r["WKu_WKuID"] == exchangeTypeId);
			if (row != null) {
				rows.Remove(row);
			}
		}

		private void removeBySymbol(DataTable table, string symbol) {
			DataRowCollection rows = table.Rows;
			// The match is case-sensitive, and only the first matching row is removed.
			DataRow row = rows.Find<DataRow>(r => r["WKu_Symbol"].ToString().Equals(symbol));
			if (row != null) {
				rows.Remove(row);
			}
		}

		private void removeNonEBC(DataTable table) {
			// Usunięcie wszystkich kursów oprócz EBC i "nie określonego" i "ręcznego".
			DataRowCollection rows = table.Rows;
			// The rows are copied to an array first because removing rows while enumerating the
			// DataRowCollection itself would throw.
			DataRow[] rowsArray = rows.Cast<DataRow>().ToArray();
			foreach (DataRow row in rowsArray) {
				string symbol = row["WKu_Symbol"].ToString();
				int exchangeTypeId = (int)row["WKu_WKuID"];

				// EBC is matched here without regard to case. Rows -1 (undefined) and 1 (hand)
				// also survive, so EBC-only still lists them unless their own flags hide them.
				if (symbol.ToUpper().Equals("EBC")) {
					ebcExchangeTypeId = exchangeTypeId;
				} else if (exchangeTypeId.In(new[] { -1, 1 })) {
					// nie usuwaj
				} else {
					rows.Remove(row);
				}
			}
		}

		private void exchangeTypes_SelectedValueChanged(object sender, EventArgs e) {
			OnExchangeTypeChanged(EventArgs.Empty);
		}
	}
}
