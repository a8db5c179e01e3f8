/*
 * Shows an analysis's data in a pivot grid, with a chart drawn from that grid. The constructor
 * loads the data through the presenter. It then reads the presenter's Schema text. From it,
 * wypelnijPivota builds one field per area declaration, and all of them go into a shared
 * dictionary keyed by declared name. Only the names listed in the AddFields(...) call are then put
 * on the grid, in that order. Event handlers turn the "Stan" code into text and open a drill-down
 * list of records on a double click.
 */
using System;
using System.Collections.Generic;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.Logic.Analizy;
using DevExpress.XtraPivotGrid;
using System.Collections;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.WinForms.Analizy
{
	public class PivotView : OpRibbonForm, IPivotView
	{

		PivotPresenter _presenter;

		DevExpress.XtraPivotGrid.PivotGridControl uxPivotGridControl;
		DevExpress.XtraCharts.ChartControl uxChartControl1;

		Optima.Common.Logic.Analizy.Analiza analiza;
		System.Collections.Generic.IDictionary<string, DynamicVariable> zmienneDynamiczne;
		System.Collections.Generic.IList<object> zaznaczenia;		

		/// <summary>
		/// Parameterless constructor: it only builds the controls, leaving the presenter, data and
		/// schema unset, so no fields or data appear.
		/// </summary>
		public PivotView()
		{
			_presenter = null;
			zmienneDynamiczne = null;
			zaznaczenia = null;

			InitializeComponent();
		}

		public PivotView(
			ViewContext context,

			Optima.Common.Logic.Analizy.Analiza analiza,
			System.Collections.Generic.IDictionary<string, DynamicVariable> zmienneDynamiczne,
			System.Collections.Generic.IList<object> zaznaczenia)
			: base(context)
		{
			// This must run first, because it creates uxPivotGridControl and uxChartControl1,
			// which every step below uses.
			InitializeComponent();
			
			//Zapisujemy parametry przekazane, bo teraz to my bedziemy pilnować analizy

			this.analiza = analiza;
			this.zmienneDynamiczne = zmienneDynamiczne;
			this.zaznaczenia = zaznaczenia;

			_presenter = new PivotPresenter(this);

			// LadujDaneKompletne runs on the analysis before the presenter receives it, so
			// LoadData works on the analysis after that call.
			analiza.LadujDaneKompletne();

			_presenter.analiza = analiza;
			_presenter.zmienneDynamiczne = zmienneDynamiczne;
			_presenter.zaznaczenia = zaznaczenia;



			this.uxPivotGridControl.DataSource = _presenter.LoadData();

			//W parametrach mamy stringa

			IDictionary<string, DevExpress.XtraPivotGrid.PivotGridField> polaPivotaDict = new Dictionary<string, DevExpress.XtraPivotGrid.PivotGridField>();
			// The four passes only collect fields into the dictionary and add nothing to the grid
			// yet; a name declared twice, even in different areas, makes Dictionary.Add throw
			// ArgumentException.
			wypelnijPivota(PivotArea.RowArea, polaPivotaDict);
			wypelnijPivota(PivotArea.ColumnArea, polaPivotaDict);
			wypelnijPivota(PivotArea.DataArea, polaPivotaDict);
			wypelnijPivota(PivotArea.FilterArea, polaPivotaDict);


			//AddFields(a, b, c) moze byc tylko jedno w schemacie
			string schemat = _presenter.Schema;

			// Only the first "AddFields" and the text up to the first ")" after it are read; for
			// "AddFields(a, b)" the names "a" and "b" are trimmed, looked up and added in that
			// order, names with no declaration are skipped, and declared fields not listed never
			// reach the grid.
			int indeksWystapieniaAddFields = schemat.IndexOf("AddFields");
			if (indeksWystapieniaAddFields >= 0)
			{
				int nawiasOtwierajacyAddFields = schemat.IndexOf("(", indeksWystapieniaAddFields);
				if (nawiasOtwierajacyAddFields >= 0)
				{
					int nawiasZamykajacyAddFields = schemat.IndexOf(")", nawiasOtwierajacyAddFields);
					if (nawiasZamykajacyAddFields >= 0)
					{
						string[] poleWejsciowe = schemat.
							Substring(nawiasOtwierajacyAddFields+1, nawiasZamykajacyAddFields - (nawiasOtwierajacyAddFields + 1)).Split(',');

						foreach (string pole in poleWejsciowe)
						{
							string nazwaPola = pole.Trim();
							PivotGridField polePivota;
							if (polaPivotaDict.TryGetValue(nazwaPola, out polePivota))
							{
								this.uxPivotGridControl.Fields.Add(polePivota);
							}
						}
					}
				}
			}




			// The handlers are attached after the fields exist, and they apply to all later
			// rendering.
			uxPivotGridControl.CustomCellDisplayText += new DevExpress.XtraPivotGrid.PivotCellDisplayTextEventHandler(uxPivotGridControl_CustomCellDisplayText);
			uxPivotGridControl.CustomUnboundFieldData += new CustomFieldDataEventHandler(uxPivotGridControl_CustomUnboundFieldData);
			uxPivotGridControl.FieldValueDisplayText += new PivotFieldDisplayTextEventHandler(uxPivotGridControl_FieldValueDisplayText);
			uxPivotGridControl.CellDoubleClick += new PivotCellEventHandler(uxPivotGridControl_CellDoubleClick);

			// The chart is bound to the pivot grid itself, so its series follow the grid's current
			// rows, columns and data cells.
			uxChartControl1.DataSource = uxPivotGridControl;
			uxChartControl1.Refresh();
			this.uxChartControl1.RefreshData();
		}

		/// <summary>
		/// Opens a modal window with a plain DataGrid over the source records behind the clicked
		/// cell; ShowDialog blocks until it closes, and the form is disposed afterwards.
		/// </summary>
		void uxPivotGridControl_CellDoubleClick(object sender, PivotCellEventArgs e)
		{
			System.Windows.Forms.Form drillDownForm = new System.Windows.Forms.Form();
			drillDownForm.Text = global::Optima.Common.View.WinForms.Properties.Analizy_Resources.PivotView_Rekordy;
			System.Windows.Forms.DataGrid uxGridDrillDown = new System.Windows.Forms.DataGrid();
			uxGridDrillDown.Parent = drillDownForm;
			uxGridDrillDown.Dock = System.Windows.Forms.DockStyle.Fill;
			uxGridDrillDown.DataSource = e.CreateDrillDownDataSource();
			drillDownForm.Bounds = new System.Drawing.Rectangle(100, 100, 500, 400);
			drillDownForm.ShowDialog();
			drillDownForm.Dispose();		

		}

		/// <summary>
		/// Scans Schema for each "&lt;Area&gt;Field name(id, text[, text])" of one area. For
		/// "RowAreaField Kw(kwota, Kwota)": nazwa "Kw", fieldId "kwota", Caption "Kwota", caption
		/// empty. With three parts, for example "DataAreaField D(data, Data, Group.Year)", the
		/// third part becomes both Caption and caption. Scanning stops at the first keyword that
		/// lacks a following "(", comma or ")".
		/// </summary>
		void wypelnijPivota(PivotArea area, IDictionary<string, DevExpress.XtraPivotGrid.PivotGridField> polaPivota)
		{
			string schemat = _presenter.Schema;


			int startIndex = 0;
			while (true)
			{
				int rozpoczeciePola;
				string area_Field = string.Empty;
				if (area == PivotArea.RowArea)
				{
					area_Field = "RowAreaField";
				}
				else if (area == PivotArea.ColumnArea)
				{
					area_Field = "ColumnAreaField";
				}
				else if (area == PivotArea.DataArea)
				{
					area_Field = "DataAreaField";
				}
				else if (area == PivotArea.FilterArea)
				{
					area_Field = "FilterAreaField";
				}


				// area_Field stays empty only for an area not handled above; IndexOf of an empty
				// string returns startIndex, so the loop relies on being called with one of the
				// four areas.
				rozpoczeciePola = schemat.IndexOf(area_Field, startIndex);
				if (rozpoczeciePola < 0)
				{
					return;
				}

				int nazwaPola_poczatek;
				int fieldName_start;
				int caption_start;
				
				int nawiasOtwierajacy = schemat.IndexOf("(", rozpoczeciePola+1);
				if (nawiasOtwierajacy < 0)
				{
					return;
				}

				nazwaPola_poczatek = schemat.IndexOf(",", nawiasOtwierajacy+1);
				if (nazwaPola_poczatek < 0)
				{
					return;
				}
				
				fieldName_start = schemat.IndexOf(",", nazwaPola_poczatek + 1);
				// caption_start is the ")" closing this declaration; it bounds the last part
				// whether there are two parts or three.
				caption_start = schemat.IndexOf(")", nazwaPola_poczatek + 1);

				if (caption_start < 0)
				{
					return;
				}

				//Jesli byl przecinek za wolny, ktory za nim przylazl 
				//nalezal do innego -> bierzemy nastepny nawias jako koniec
				if (fieldName_start > caption_start)
					fieldName_start = -1; //w charakterze Null



				string nazwa, fieldId, fieldName;

				string caption = string.Empty;

				nazwa = schemat.Substring(rozpoczeciePola + area_Field.Length, nawiasOtwierajacy - (rozpoczeciePola + area_Field.Length)).Trim();
				fieldId = schemat.Substring(nawiasOtwierajacy + 1, nazwaPola_poczatek - nawiasOtwierajacy - 1).Trim();
				if (fieldName_start < 0)
					fieldName = schemat.Substring(nazwaPola_poczatek + 1, caption_start - nazwaPola_poczatek - 1).Trim();
				else
					fieldName = schemat.Substring(nazwaPola_poczatek + 1, fieldName_start - nazwaPola_poczatek - 1).Trim();

				if (fieldName_start >= 0)
					caption = fieldName = schemat.Substring(fieldName_start + 1, caption_start - fieldName_start - 1).Trim();



				DevExpress.XtraPivotGrid.PivotGridField pole;
				pole = new DevExpress.XtraPivotGrid.PivotGridField(fieldId, area);
				pole.Caption = fieldName;

				if (pole.Area == DevExpress.XtraPivotGrid.PivotArea.FilterArea)
				{
					/*Domyslnie wszystkie wartosci sa widoczne*/
					pole.FilterValues.FilterType = DevExpress.XtraPivotGrid.PivotFilterType.Excluded;
					pole.FilterValues.Clear();
				}

				if (!string.IsNullOrEmpty(caption))
				{
					// Matches case-insensitively: "Group.Year" gives DateYear and "group.month"
					// gives DateMonth. Any other text after "GROUP." leaves the default interval.
					int indexGroup = caption.ToUpper().IndexOf("GROUP.", 0);
					if (indexGroup >= 0)
					{
						string groupInterval = caption.Substring(indexGroup + "GROUP.".Length, caption.Length - (indexGroup + "GROUP.".Length)).ToUpper();
						if (groupInterval == "YEAR")
						{
							pole.GroupInterval = DevExpress.XtraPivotGrid.PivotGroupInterval.DateYear;
						}
						else if (groupInterval == "MONTH")
						{
							pole.GroupInterval = DevExpress.XtraPivotGrid.PivotGroupInterval.DateMonth;
						}
					}
				}


				polaPivota.Add(nazwa, pole);

				// The next search starts at this ")", so the same declaration cannot be matched
				// again.
				startIndex = caption_start;
			}
		}

		/// <summary>
		/// Header text for a field with the caption "Stan": null or 0 shows Nie_podlega, 1 shows
		/// Nie_rozliczono, and any other number shows Rozliczono. The cast requires a boxed int.
		/// </summary>
		void uxPivotGridControl_FieldValueDisplayText(object sender, DevExpress.XtraPivotGrid.PivotFieldDisplayTextEventArgs e)
		{
			if (e.Field != null && e.Field.Caption == "Stan")
			{
				int bnStan = (e.Value != null) ? (int)e.Value : 0;
				if (bnStan == 0)
					e.DisplayText = global::Optima.Common.View.WinForms.Properties.Resources.Nie_podlega;
				else if (bnStan == 1)
					e.DisplayText = global::Optima.Common.View.WinForms.Properties.Resources.Nie_rozliczono;
				else
					e.DisplayText = global::Optima.Common.View.WinForms.Properties.Resources.Rozliczono;
			}
		}

		/// <summary>
		/// Fills an unbound field named "Stan" (matched by Name, not Caption) from source column
		/// "BZd_Stan", using the same three-way mapping as the header text.
		/// </summary>
		void uxPivotGridControl_CustomUnboundFieldData(object sender, CustomFieldDataEventArgs e)
		{
			if (e.Field.Name == "Stan")
			{
				int bnStan = Convert.ToInt32(e.GetListSourceColumnValue("BZd_Stan"));
				if (bnStan == 0)
					e.Value = global::Optima.Common.View.WinForms.Properties.Resources.Nie_podlega;
				else if (bnStan == 1)
					e.Value = global::Optima.Common.View.WinForms.Properties.Resources.Nie_rozliczono;
				else
					e.Value = global::Optima.Common.View.WinForms.Properties.Resources.Rozliczono;
			}	
		}

		void uxPivotGridControl_CustomCellDisplayText(object sender, DevExpress.XtraPivotGrid.PivotCellDisplayTextEventArgs e)
		{
		}

		#region Komponenty

		System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the chart's series template reads the grid's "Series", "Arguments" and
		/// "Values" members and draws them as lines on a qualitative X axis.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(PivotView));
			DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
			this.uxPivotGridControl = new DevExpress.XtraPivotGrid.PivotGridControl();
			this.uxChartControl1 = new DevExpress.XtraCharts.ChartControl();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPivotGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxChartControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.GroupAnimationLength = 0;
			this.uxRibbon.PageAnimationLength = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxPivotGridControl
			// 
			resources.ApplyResources(this.uxPivotGridControl, "uxPivotGridControl");
			this.uxPivotGridControl.Name = "uxPivotGridControl";
			// 
			// uxChartControl1
			// 
			resources.ApplyResources(this.uxChartControl1, "uxChartControl1");
			this.uxChartControl1.DataSource = this.uxPivotGridControl;
			xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
			xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
			this.uxChartControl1.Diagram = xyDiagram1;
			this.uxChartControl1.Legend.MaxHorizontalPercentage = 30D;
			this.uxChartControl1.Legend.Name = "Default Legend";
			this.uxChartControl1.Name = "uxChartControl1";
			this.uxChartControl1.SeriesDataMember = "Series";
			this.uxChartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
			this.uxChartControl1.SeriesTemplate.ArgumentDataMember = "Arguments";
			this.uxChartControl1.SeriesTemplate.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
			pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			this.uxChartControl1.SeriesTemplate.Label = pointSeriesLabel1;
			this.uxChartControl1.SeriesTemplate.SeriesDataMember = "Series";
			this.uxChartControl1.SeriesTemplate.ValueDataMembersSerializable = "Values";
			this.uxChartControl1.SeriesTemplate.View = lineSeriesView1;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxChartControl1);
			this.Controls.Add(this.uxPivotGridControl);
			this.Name = "PivotView";
			this.Controls.SetChildIndex(this.uxPivotGridControl, 0);
			this.Controls.SetChildIndex(this.uxChartControl1, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPivotGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxChartControl1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region IView Members

		/// <summary>
		/// IView members forward to the Form's own Load event, Visible property and Close method.
		/// </summary>
		event EventHandler IView.Load
		{
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		bool IView.Visible
		{
			get { return base.Visible; }
		}

		void IView.Close()
		{
			this.Close();
		}

		#endregion
	}
}
