/*
 * Drives a window that shows an analysis result as a table and a chart. From there the user can
 * drill into linked sub-analyses, and the code also prepares printout parameters and
 * spreadsheet-export data. Each shown analysis is appended to m_Historia, its chart settings sit
 * at the same position in m_UstawieniaGraficzneList, and m_IndexAktualnejAnalizy marks the entry
 * on screen; the history methods move that index and redisplay. Runs go through
 * Context.LogManager.StartOpenWait with a worker method, after which UstawDane binds the result
 * and applies settings read from the analysis' presentation parameters. PrzygotowanieOkna must run
 * for a new analysis before UstawDane, because the settings loader writes into the history slot at
 * the current index.
 */
using System;
using System.Collections.Generic;
using Optima.Common.View.Presenters.Wydruki;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Log;
using System.Data;
using System.Collections;
using System.Globalization;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Prezenter do prezentacji wynikow analiz
	/// </summary>
	public class PrezentacjaWynikowAnalizPresenter : ComplexPresenter<IPrezentacjaWynikowAnalizView>, IKontrolkiParametrowPresenter
	{

		#region Zmienne

		/// <summary>
		/// Assigned to each sub-analysis' ZmienneDynamiczne in WykresPodanaliza and passed to every
		/// Wykonaj call made here.
		/// </summary>
		public IDictionary<string, DynamicVariable> m_ZmienneDynamiczne;
		/// <summary>
		/// Selections passed to Wykonaj together with the dynamic variables.
		/// </summary>
		public IList<object> m_Zaznaczenia;
		/// <summary>
		/// Flaga informująca, że przed wykonaniem zapytania należy wyświetlić okno jego podglądu
		/// </summary>
		public bool Test;
		public string ZapytanieTestowe;
		/// <summary>
		/// Row picked in the table, or found from a chart argument. It is passed to a sub-analysis
		/// run and to the query preview, and is set to null whenever a selection arrives while
		/// po_Test is set or before the current analysis has run.
		/// </summary>
		private DataRow m_drFiltr;

		private Analiza aktualnaAnaliza;
		/// <summary>
		/// Sub-analysis chosen in WykresPodanaliza, read by WyswietlenieTabeli when the wait window
		/// calls it.
		/// </summary>
		private Analiza m_NowaAnaliza;

		/// <summary>
		/// Analyses in the order they were shown. Entries after m_IndexAktualnejAnalizy are dropped
		/// when a new analysis is shown from an earlier position, and the list is kept the same
		/// length as m_UstawieniaGraficzneList.
		/// </summary>
		private List<Analiza> m_Historia;
		/// <summary>
		/// Position of the displayed analysis in m_Historia; it stays -1 until the first
		/// PrzygotowanieOkna call.
		/// </summary>
		private int m_IndexAktualnejAnalizy;

		/// <summary>
		/// Ustawienia graficzne aktualnie wyświetlanej analizy
		/// </summary>
		public UstawieniaGraficzne m_UstawieniaGraficzne;
		/// <summary>
		/// Lista ustawień graficznych kolejnych analiz w historii
		/// </summary>
		public List<UstawieniaGraficzne> m_UstawieniaGraficzneList;
		//Tabela wyników aktualna
		private DataTable m_dtWynik;
		public int ArgumentTabelaIndex = 2;
		/// <summary>
		/// Określa, która kolumna tabeli używana jest jako argument serii wykresu, po wybraniu argumentu
		/// </summary>
		public string KolumnaArgumentow = "";
		/// <summary>
		/// Indeks kolumny tabeli wyników, w której znajduje się argument serii
		/// </summary>
		public int TabelaIndexArgumentu = 1;
		/// <summary>
		/// Indeks kolumny tabeli wyników, w której znajduje się tekst argumentu
		/// </summary>
		public int TabelaIndexTekstArgumentu = 2;
		/// <summary>
		/// True while a StartOpenWait call started by WykresPodanaliza or OdswiezAnalize is in
		/// progress; table and chart selections arriving then are ignored.
		/// </summary>
		private bool po_Test = false;
		/// <summary>
		/// Fixed separators, '.' for decimals and ',' for groups, so decimal text in printouts and
		/// exports does not depend on the current culture.
		/// </summary>
		private NumberFormatInfo nfi;

		#endregion Zmienne

		#region Konstruktor

		public PrezentacjaWynikowAnalizPresenter(IPrezentacjaWynikowAnalizView view)
			: base(view)
		{
			//Ustawienie prezentera
			m_IndexAktualnejAnalizy = -1;
			//Utworzenie listy historii
			m_Historia = new List<Analiza>();
			//Utworzenie listy historii Ustawień graficznych
			m_UstawieniaGraficzneList = new List<UstawieniaGraficzne>();

			// Starting settings object; the first PrzygotowanieOkna appends it to
			// m_UstawieniaGraficzneList, and UstawDane later replaces it in that slot.
			m_UstawieniaGraficzne = new UstawieniaGraficzne();

			nfi = new NumberFormatInfo();

			nfi.CurrencyDecimalSeparator = ".";
			nfi.CurrencyGroupSeparator = ",";
			nfi.NumberDecimalSeparator = ".";
			nfi.NumberGroupSeparator = ",";

		}

		#endregion Konstruktor

		#region Przygotowanie wydruków

		/// <summary>
		/// Hands the current analysis to the printout. It passes the ID, the Standardowa value and
		/// a title from HEADERNAME. It also passes the dynamic parameters as readable text in
		/// chunks of at most 255 characters, and each parameter's value under its own Name.
		/// </summary>
		protected override void SetPrintoutsParameters(SetPrintoutsParametersEventArgs args)
		{
			base.SetPrintoutsParameters(args);

			args.Manager.AddParam("WykresId", AktualnaAnaliza.ID);
			args.Manager.AddParam("ZrodloId", AktualnaAnaliza.Standardowa);

			ParametrPrezentacji parametrPrezentacji;
			// The title is added only when the analysis defines HEADERNAME; otherwise
			// CDN_TytulWykresu is not set here.
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HeaderName".ToUpper(), out parametrPrezentacji))
			{
				args.Manager.AddParam("CDN_TytulWykresu", parametrPrezentacji.Wartosc.ToString());
			}
			//przygotowanie tekstu do wydruku
			int countParamsDynamic = AktualnaAnaliza.ParametryDynamiczne.Count;
			int Istniejace = 0;
			// tekstWszystkie collects every parameter and tekstWidoczne only those not Hidden.
			// wszystkie and widoczne are the 1-based numbers of the chunks being filled, and the
			// zapisano counters hold the number of the last chunk already sent.
			string tekstWszystkie = "";
			string tekstWidoczne = "";
			int wszystkie = 1;
			int widoczne = 1;
			int zapisanoWszystkie = 0;
			int zapisanoWidoczna = 0;

			foreach (KeyValuePair<string, DynamicParameter> key in AktualnaAnaliza.ParametryDynamiczne)
			{
				Istniejace++;

				DynamicParameter parametr = key.Value;

				// Ampersands are stripped from the prompt, so "&Data od" prints as "Data od".
				string tekst = parametr.Prompt.Replace("&", "");
				string tekstWizual = tekst;

				// Only the visible-text variant marks a disabled parameter with " (zablokowany)".
				if (parametr.Disabled)
				{
					tekstWizual += " (zablokowany)";
				}

				tekst += " =";
				tekstWizual += " =";

				switch (parametr.ControlType)
				{
					case DynamicParameterControlType.Date:
						tekst += " " + parametr.DateTimeValue.ToString("yyyy-MM-dd");
						tekstWizual += " " + parametr.DateTimeValue.ToString("yyyy-MM-dd");
						break;

					case DynamicParameterControlType.Time:
						// Time parts are not zero-padded, so a time of 09:05:03 prints as "9:5:3".
						tekst += " " + parametr.DateTimeValue.Hour + ":" + parametr.DateTimeValue.Minute + ":" + parametr.DateTimeValue.Second;
						tekstWizual += " " + parametr.DateTimeValue.Hour + ":" + parametr.DateTimeValue.Minute + ":" + parametr.DateTimeValue.Second;
						break;

					case DynamicParameterControlType.DateTime:
						// Prints the date as yyyy-MM-dd, then the same unpadded hour, minute and
						// second as the Time case.
						tekst += " " + string.Format("{0:yyyy-MM-dd} {1}:{2}:{3}", 
							parametr.DateTimeValue, parametr.DateTimeValue.Hour, parametr.DateTimeValue.Minute, parametr.DateTimeValue.Second);
						tekstWizual += " " + string.Format("{0:yyyy-MM-dd} {1}:{2}:{3}", 
							parametr.DateTimeValue, parametr.DateTimeValue.Hour, parametr.DateTimeValue.Minute, parametr.DateTimeValue.Second);
						break;

					case DynamicParameterControlType.CheckBox:
						if (parametr.BooleanValue)
						{
							tekst += " Tak";
							tekstWizual += " Tak";
						}
						else
						{
							tekst += " Nie";
							tekstWizual += " Nie";
						}
						break;

					case DynamicParameterControlType.DropDown:
					case DynamicParameterControlType.LookupNum:
					case DynamicParameterControlType.LookupText:
						// Complex values print as ID and code joined by '|', so ID 12 with code
						// "ABC" gives " 12|ABC".
						tekst += string.Format(" {0}|{1}", parametr.ComplexValueID, parametr.ComplexValueCode);
						tekstWizual += string.Format(" {0}|{1}", parametr.ComplexValueID, parametr.ComplexValueCode);
						break;
					default:
						// Decimals are read with en-US rules and written through nfi with
						// "###,###,###.00". So 1234567.5 becomes "1,234,567.50", and 0.5 becomes
						// ".50" because the # placeholders print no leading zero.
						if (parametr.ValueType == DynamicParameterValueType.DecimalNumber)									
						{
							CultureInfo provider = new CultureInfo("en-US");
							decimal kwota = Convert.ToDecimal(parametr.Value, provider);
							// usunięcie znaku formatu waluty z wydruku
							string tekst1 = kwota.ToString("###,###,###.00", nfi);
							tekst += " " + tekst1;
							tekstWizual += " " + tekst1;
						}
						else
						{
							tekst += " " + parametr.Value.ToString();
							tekstWizual += " " + parametr.Value.ToString();
						}
						break;
					// Label entries jump to the next parameter here, before the chunking below, so
					// they add nothing to either text.
					case DynamicParameterControlType.Label:
						//pomijamy - nie wpływa na zachowanie analizy
						continue;
				}
				//wszystkie parametry
				if (tekstWszystkie == "")
				{
					// A piece is appended only while the chunk stays within 255 characters,
					// counting 2 for the line break; otherwise the full chunk is sent as
					// CDN_ParamDyn plus its number and the piece starts the next chunk. Example: a
					// 240-character chunk and a 20-character piece give 240+2+20=262, which is
					// over 255, so the 240 characters go out as CDN_ParamDyn1 and the piece begins
					// chunk 2.
					tekstWszystkie = tekst;
				}
				else if (tekstWszystkie.Length + 2 + tekst.Length <= 255)
				{
					tekstWszystkie += Environment.NewLine + tekst;
				}
				else
				{
					args.Manager.AddParam("CDN_ParamDyn" + wszystkie.ToString(), tekstWszystkie);
					zapisanoWszystkie = wszystkie;
					wszystkie++;
					tekstWszystkie = tekst;
				}
				//widoczne parametry
				if (!parametr.Hidden )
				{
					// Hidden parameters appear only in the CDN_ParamDyn texts; the
					// CDN_ParamDynWysw texts are built the same way from tekstWizual.
					if (tekstWidoczne == "")
					{
						tekstWidoczne = tekstWizual;
					}
					else if (tekstWidoczne.Length + 2 + tekstWizual.Length <= 255)
					{
						tekstWidoczne += Environment.NewLine + tekstWizual;
					}
					else
					{
						args.Manager.AddParam("CDN_ParamDynWysw" + widoczne.ToString(), tekstWidoczne);
						zapisanoWidoczna = widoczne;
						widoczne++;
						tekstWidoczne = tekstWizual;
					}
				}
			}
			//zapisanie pozostalych parametrów
			if (wszystkie > zapisanoWszystkie && !string.IsNullOrEmpty(tekstWszystkie))
			{
				// After any flush wszystkie is one past zapisanoWszystkie, and before any flush it
				// is 1 against 0, so the emptiness check alone decides whether the last, partly
				// filled chunk is sent.
				args.Manager.AddParam("CDN_ParamDyn" + wszystkie.ToString(), tekstWszystkie);
			}
			if (widoczne > zapisanoWidoczna && !string.IsNullOrEmpty(tekstWidoczne))
			{
				args.Manager.AddParam("CDN_ParamDynWysw" + widoczne.ToString(), tekstWidoczne);
			}
			//wyzerowanie parametrów, które nie istniały
			for (int i = wszystkie + 1; i < 8; i++)
			{
				// Chunk numbers after the last one used, up to 7, are set to empty text; with two
				// chunks, CDN_ParamDyn3 to CDN_ParamDyn7 are cleared.
				args.Manager.AddParam("CDN_ParamDyn" + i.ToString(), "");
			}
			for (int i = widoczne + 1; i < 8; i++)
			{
				args.Manager.AddParam("CDN_ParamDynWysw" + i.ToString(), "");
			}

			// parametry dynamiczne przekazywane do wydruku: 
			foreach (KeyValuePair<string, DynamicParameter> key in AktualnaAnaliza.ParametryDynamiczne)
			{
				// This second pass adds each parameter's value under its own Name, typed by
				// ValueType; Label and None controls are skipped.
				if (key.Value.ControlType != DynamicParameterControlType.Label && key.Value.ControlType != DynamicParameterControlType.None)
				{
					switch (key.Value.ValueType)
					{
						case DynamicParameterValueType.Boolean:
							args.Manager.AddParam(key.Value.Name, key.Value.BooleanValue);
							break;
						case DynamicParameterValueType.Complex:
							args.Manager.AddParam(key.Value.Name, key.Value.ComplexValueID.ToString() + "|" + key.Value.ComplexValueCode);
							break;
						case DynamicParameterValueType.DateTime:
						case DynamicParameterValueType.Date:
						case DynamicParameterValueType.Time:
							args.Manager.AddParam(key.Value.Name, key.Value.DateTimeValue);
							break;
						case DynamicParameterValueType.DecimalNumber:
							decimal dec1;
						dec1 = default(decimal);
							// A value that decimal.TryParse cannot read with the current culture
							// is passed as 0.
							decimal.TryParse(key.Value.Value.ToString(), out dec1);
							args.Manager.AddParam(key.Value.Name, dec1);
							break;
						case DynamicParameterValueType.IntegerNumber:
							int i24 = 0;
							// A value that int.TryParse cannot read is passed as 0.
							int.TryParse(key.Value.Value.ToString(), out i24);
							args.Manager.AddParam(key.Value.Name, i24);
							break;
						case DynamicParameterValueType.Text:
							args.Manager.AddParam(key.Value.Name, key.Value.Value.ToString());
							break;
					}

				}
			}




		}

		/// <summary>
		/// Maps a column's .NET type to the numeric code used in the export header: short, int and
		/// long give 2, double and decimal give 5, DateTime gives 4, and anything else, float
		/// included, gives 1.
		/// </summary>
		private int GetSubiektSqlType(DataColumn column)
		{
			if (column.DataType == typeof(short) || column.DataType == typeof(int) || column.DataType == typeof(long))
			{
				return 2;
			}
			else if (column.DataType == typeof(double) || column.DataType == typeof(decimal))
			{
				return 5;
			}
			else if (column.DataType == typeof(DateTime))
			{
				return 4;
			}
			else
				return 1;
		}

		/// <summary>
		/// For the cascade spreadsheet export, sets the printout's Kolejka to a table made entirely
		/// of strings built from the current result. Every other context goes straight to the base.
		/// </summary>
		protected override void OnBeforePrintoutExcecution(PrintoutEventArgs args)
		{
			if (args.Context == PrintoutContext.CascadeExportXls)
			{
				DataTable dtEksport = AktualnaAnaliza.Wynik;
				DataTable dt = new DataTable();

				// pierwszyWiersz lists each exported column as its type code followed by its name,
				// comma separated; string Nazwa, int Ilosc and DateTime Data give
				// "1Nazwa,2Ilosc,4Data".
				string pierwszyWiersz = "";

				// The loop stops before the last column, which is where UstawNrWiersz puts its row
				// numbers once UstawDane has run.
				for (int i = 0; i < dtEksport.Columns.Count - 1; i++)
				{
					int subiektType = GetSubiektSqlType(dtEksport.Columns[i]);

					if (pierwszyWiersz == "")
					{
						pierwszyWiersz = subiektType.ToString() + dtEksport.Columns[i].ColumnName;
					}
					else
					{
						pierwszyWiersz += "," + subiektType.ToString() + dtEksport.Columns[i].ColumnName;
					}
				}

				// The unnamed first column carries the header string on every row, and the result
				// columns follow shifted one place to the right.
				dt.Columns.Add();
				for (int i = 0; i < dtEksport.Columns.Count - 1; i++)
				{
					dt.Columns.Add(dtEksport.Columns[i].ColumnName, typeof(string));
				}

				for (int i = 0; i < dtEksport.Rows.Count; i++)
				{
					DataRow nowy = dt.NewRow();
					nowy[0] = pierwszyWiersz;

					for (int j = 0; j < dtEksport.Columns.Count - 1; j++)
					{
						// Decimals use nfi as in the parameter text and dates keep only
						// yyyy-MM-dd. Everything else, double included, goes through ToString with
						// the current culture, so DBNull becomes an empty string.
						if (dtEksport.Rows[i][j] is decimal)
						{
							nowy[j + 1] = ((decimal)dtEksport.Rows[i][j]).ToString("###,###,###.00", nfi);
						}
						else if (dtEksport.Rows[i][j] is DateTime)
						{
							nowy[j + 1] = ((DateTime)dtEksport.Rows[i][j]).ToString("yyyy-MM-dd");
						}
						else
						{
							nowy[j + 1] = dtEksport.Rows[i][j].ToString();
						}
					}
					dt.Rows.Add(nowy);
				}

				args.Printout.Kolejka = dt;
			}

			base.OnBeforePrintoutExcecution(args);
		}

		#endregion Przygotowanie wydruków

		#region Metody

		/// <summary>
		/// Only ZapytanieSQL analyses get a title, a chart, a history entry, data and menus; for
		/// other types the window is left with its history buttons disabled.
		/// </summary>
		protected override void OnLoad()
		{
			base.OnLoad();

			this.View.WylaczPrzyciskiHistorii();

			if (AktualnaAnaliza.Typ == TypAnalizy.ZapytanieSQL)
			{
				this.View.UstawTytulOkna(string.Format(Properties.Analizy_Resources.PrezentacjaWynikowAnalizPresenter_Prezentacja_wynikow_analizy_0, AktualnaAnaliza.Nazwa));
				UstawPokazaniePrzyciskuWykres();

				//Przygotowywanie okna do wyświetlania danej analizy
				this.View.PrzygotujNowyWykres();
				// Must come before UstawDane. It moves m_IndexAktualnejAnalizy from -1 to 0 and
				// adds the slot that WczytajUstawieniaAnalizyZewnetrznej overwrites; at index -1
				// that write would throw.
				PrzygotowanieOkna();

				//ladowanie wynikow do tabeli wynikow z formularza wyświetlania wyników analiz
				if ( AktualnaAnaliza.Wykonana)
				{
					UstawDane();
				}
				else
				{
					// An analysis that has not run shows no data, and the refresh button is
					// enabled instead.
					this.View.UstawPrzyciskOdswiez(true);
				}
				//ustawianie powiązań z innymi analizami
				UtworzMenuTabela();
				UtworzMenuWykres();
			
			
				//ustawianie kontrolek
				this.View.RysujKontrolki(AktualnaAnaliza);
			}
		}



		/// <summary>
		/// Ignores its argument and works on AktualnaAnaliza.Wynik. It appends an unnamed column,
		/// string-typed as DataColumnCollection.Add() makes it, and writes 0, 1, 2 and so on, so a
		/// three-row table gets 0, 1 and 2. Each call adds one more column.
		/// </summary>
		private void UstawNrWiersz(DataTable dt)
		{
			dt = AktualnaAnaliza.Wynik;
			if (dt == null)
			{
				return;
			}
			// Being last, this column becomes the default argument column in UstawParametr_Series
			// and is the one skipped by the spreadsheet export.
			DataColumn dcNrWiersz = dt.Columns.Add();

			int numer = 0;
			foreach (DataRow dr in dt.Rows)
			{
				dr[dcNrWiersz] = numer;
				numer++;
			}
		}

		/// <summary>
		/// Shows the chart part only for TabelaPlusWykres presentations.
		/// </summary>
		private void UstawPokazaniePrzyciskuWykres()
		{
			if (AktualnaAnaliza.TypPrezentacji == TypPrezentacjiAnalizy.TabelaPlusWykres)
			{
				this.View.PrezentacjaZWykresem(true);
			}
			else
			{
				this.View.PrezentacjaZWykresem(false);
			}
		}

		/// <summary>
		/// Cleaning after using alg, need to use in OnClosing
		/// </summary>
		public void ZamykanieOkna()
		{
			//Usunięcie obiektów analiz
			for (int i = 0; i < m_Historia.Count; i++)
			{
				// Each history entry is reset and has its call manager disposed before its slot is
				// nulled, and then the list is cleared.
				if (m_Historia[i] != null)
				{
					m_Historia[i].ResetujDane();
					m_Historia[i].DisposeCallManager();
					m_Historia[i] = null;
				}
			}
			m_Historia.Clear();
		}

		#endregion Metody

		#region Obiekty analizy

		/// <summary>
		/// Pobiera i ustwia aktualny obiekt analizy
		/// </summary>
		public Analiza AktualnaAnaliza
		{
			get
			{
				return aktualnaAnaliza;
			}
			set
			{
				aktualnaAnaliza = value;
			}
		}

		#endregion Obiekty analizy

		#region PodAnalizy
		/// <summary>
		/// Procedura która tworzy jest odpalana przed utworzeniem menu tabelki 
		/// usuwa wszystkie elementy menu istniejące wcześniej
		/// </summary>
		public void UtworzMenuTabela()
		{

			// Table-menu entries for linked sub-analyses are added only when the result has at
			// least one row; the chart menu below has no such check.
			this.View.WyczyscMenuTabela();

			if (AktualnaAnaliza.Wynik != null && AktualnaAnaliza.Wynik.Rows.Count > 0 )
			{

				foreach (PodlaczenieAnalizy podlaczenie in AktualnaAnaliza.PodlaczeniaPodAnaliz)
				{
					this.View.DodajElementMenuTabeli(podlaczenie.Analiza, podlaczenie.Domyslna);
				}
			}
		}
		/// <summary>
		/// Procedura która tworzy menu wykresu,
		/// usuwa wszystkie elementy menu istniejące wcześniej
		/// </summary>
		public void UtworzMenuWykres()
		{

			// A 3D chart gets only the 3D menu; otherwise the sub-analysis entries come first and
			// the 2D items after them.
			this.View.WyczyscMenuWykres();

			if (this.View.WykresTypu3D)
			{
				this.View.DodajMenuWykresu3D();
			}
			else
			{
				foreach (PodlaczenieAnalizy podlaczenie in AktualnaAnaliza.PodlaczeniaPodAnaliz)
				{
					this.View.DodajElementMenuWykresu(podlaczenie.Analiza, podlaczenie.Domyslna);
				}

				this.View.DodajMenuWykresu2D();
			}
		}
		/// <summary>
		/// metoda wywoływana z widoku do zapamiętania wybranego w tabeli rekordu
		/// </summary>
		/// <param name="dr"></param>
		public void WybranoWierszTabeli(DataRow dr)
		{
			// The old selection is cleared first, so an ignored call still leaves no earlier row
			// behind.
			m_drFiltr = null;
			if (po_Test || !AktualnaAnaliza.Wykonana)
				return;

			m_drFiltr = dr;
		}

		/// <summary>
		/// Finds the first result row whose argument-column value, as text, equals arg, and keeps
		/// it in m_drFiltr, or null if none matches. The column is chosen as in
		/// UstawParametr_Series: the last column by default, column 0 when XProp is set or
		/// PunktIDCol is "1", and ArgCol (1-based) over both, so ArgCol "3" searches index 2. The
		/// choice is also written to TabelaIndexArgumentu.
		/// </summary>
		public void WybranoArgumentSerii(string arg)
		{
			int row = -1;
			if (po_Test || !AktualnaAnaliza.Wykonana)
			{
				m_drFiltr = null;
				return;

			}
			else
			{
				this.TabelaIndexArgumentu = AktualnaAnaliza.Wynik.Columns.Count - 1;
				if (!string.IsNullOrEmpty(m_UstawieniaGraficzne.XProp))
				{
					this.TabelaIndexArgumentu = 0;
				}
				if (m_UstawieniaGraficzne.PunktIDCol == "1")
				{
					this.TabelaIndexArgumentu = 0;
				}
				if (!string.IsNullOrEmpty(m_UstawieniaGraficzne.ArgCol))
				{
					this.TabelaIndexArgumentu = Convert.ToInt32(m_UstawieniaGraficzne.ArgCol) - 1;
				}

				DataTable rs = AktualnaAnaliza.Wynik;

				for (int r = 0; r < rs.Rows.Count; r++)
				{
					// Convert.ToString turns DBNull into an empty string, so an empty arg matches
					// a row whose cell is null.
					if (Convert.ToString(rs.Rows[r].ItemArray[this.TabelaIndexArgumentu]) == arg)
					{
						row = r;
						break;
					}
				}
				if (row >= 0)
				{
					m_drFiltr = rs.Rows[row];
				}
				else
				{
					m_drFiltr = null;
				}

			}
		}
		/// <summary>
		/// metoda wywoływana w presenterze do wykonania domyślnej podanalizy
		/// </summary>
		public void WykresPodanalizaDomyslna()
		{
			// Ignored while po_Test is set or before the current analysis has run; the default
			// sub-analysis runs only when at least one sub-analysis is linked.
			if (po_Test || !AktualnaAnaliza.Wykonana)
				return;

			if (AktualnaAnaliza.PodlaczeniaPodAnaliz.Count > 0)
				WykresPodanaliza(AktualnaAnaliza.PodAnalizaDomyslna);
		}

		/// <summary>
		/// metoda wywoływana w presenterze do wykonania przekazanej podanalizy
		/// </summary>
		/// <param name="par_analiza"></param>
		public void WykresPodanaliza(Analiza par_analiza)
		{
			// Loads the full definition of the chosen sub-analysis, gives it the presenter's
			// dynamic variables, and runs WyswietlenieTabeli on a new thread behind the wait
			// window.
			m_NowaAnaliza = par_analiza;
			po_Test = true;
			ParametrPrezentacji para = null;
			par_analiza.LadujDaneKompletne();
			par_analiza.ZmienneDynamiczne = m_ZmienneDynamiczne;

            par_analiza.ParametryPrezentacji.TryGetValue("SkipFirstExecOnDrillDown".ToUpper(), out para);
            // When SKIPFIRSTEXECONDRILLDOWN is missing or "0", the wait window shows the
            // executing-analysis text; any other value leaves a single space as the message.
            string message = " ";
            // jesli nie mamy SkipFirstExecOnDrillDown lub jest równy 0 to wyświetlamy komunikat ( DEFAULT)
            if (para == null || ((object)para.Wartosc).ToString() == "0")
            {
                message = Properties.Analizy_Resources.PrezentacjaWynikowAnalizPresenter_Wykonywanie_analizy;
            }


            // po_Test stays true for the whole StartOpenWait call and is cleared once it returns.
            Context.LogManager.StartOpenWait(message, WyswietlenieTabeli, LogAdviseThreading.NewThread);
			po_Test = false;
		}
		/// <summary>
		/// metoda z wątku do wyświetlania wyniku nowej analizy
		/// </summary>
		private void WyswietlenieTabeli()
		{
			// poprzedniaAnaliza holds m_NowaAnaliza, which becomes current here.
			// analizaPrzesylajaca keeps the analysis it was drilled from, whose dynamic
			// parameters, together with m_drFiltr, feed the new run.
			Analiza poprzedniaAnaliza = m_NowaAnaliza;
			Analiza analizaPrzesylajaca = AktualnaAnaliza;
			AktualnaAnaliza = poprzedniaAnaliza;
			AktualnaAnaliza.ResetujDane();
			// Operator settings are saved for the analysis being left, before the view switches to
			// the new one.
			this.View.ZapiszUstawieniaOperatora(analizaPrzesylajaca);
			this.View.UstawCallManager();
			if (Test)
			{
				// The query text and presentation definition are saved here and restored after the
				// preview, whether it is cancelled or WykonajTest runs. So neither keeps what the
				// preview or the test leaves in them.
				string zapytaniePom = AktualnaAnaliza.Zapytanie;
				string definicjaPom = AktualnaAnaliza.DefinicjaPrezentacji;
				if (!this.View.WyswietlOknoPodgladZapytania(analizaPrzesylajaca.ParametryDynamiczne, m_drFiltr))
				{
					AktualnaAnaliza.Zapytanie = zapytaniePom;
					AktualnaAnaliza.DefinicjaPrezentacji = definicjaPom;
					return;
				}
				else
				{
					AktualnaAnaliza.WykonajTest();
					AktualnaAnaliza.Zapytanie = zapytaniePom;
					AktualnaAnaliza.DefinicjaPrezentacji = definicjaPom;
				}
			}
			else
			{
				// A normal run gets the sending analysis' dynamic parameters and the selected row
				// along with the shared variables and selections.
				AktualnaAnaliza.Wykonaj(m_ZmienneDynamiczne, m_Zaznaczenia, analizaPrzesylajaca.ParametryDynamiczne,m_drFiltr);
			}
			if (AktualnaAnaliza.Typ == TypAnalizy.ZapytanieSQL)
			{
				// The chart of the analysis being left is hidden, not removed, so history
				// navigation can show it again.
				if (m_IndexAktualnejAnalizy >= 0)
				{
					View.UkryjWykres(m_IndexAktualnejAnalizy);
				}


				this.View.PrzygotujNowyWykres();
				this.View.WyczyscTabele();

				// Truncates any forward history and appends the new analysis, so
				// m_IndexAktualnejAnalizy points at it before UstawDane writes its settings slot.
				PrzygotowanieOkna();

				//ladowanie wynikow do tabeli wynikow z formularza wyświetlania wyników analiz
				if (AktualnaAnaliza.Wykonana)
				{
					UstawDane();
				}
				else
				{
					this.View.UstawPrzyciskOdswiez(true);
				}
				//ustawianie powiązań z innymi analizami
				UtworzMenuTabela();
				UtworzMenuWykres();
				//ustawianie pokazywania przycisków historii
				PokazywaniePrzyciskowHistorii();
			}
			else
			{
				// For other analysis types the run still happens, but the analysis drilled from
				// becomes current again and the display is not rebuilt.
				AktualnaAnaliza = analizaPrzesylajaca;
			}

		}

		#endregion PodAnalizy

		#region Operacje w Presenterze

		/// <summary>
		/// Wykonuje nową analizę i aktualizuje widok
		/// </summary>
		private void WykonajAnalize()
		{
			// With Test set, the preview window opens without dynamic parameters or a filter row.
			// Only if it is confirmed does WykonajTest run and the chart series get cleared; the
			// query and definition are restored either way.
			if (Test)
			{
				string zapytaniePom = AktualnaAnaliza.Zapytanie;
				string definicjaPom = AktualnaAnaliza.DefinicjaPrezentacji;
				if (!this.View.WyswietlOknoPodgladZapytania(null, null))
				{
					AktualnaAnaliza.Zapytanie = zapytaniePom;
					AktualnaAnaliza.DefinicjaPrezentacji = definicjaPom;
				}
				else
				{
					AktualnaAnaliza.WykonajTest();
					this.View.WyczyscSerie();
					AktualnaAnaliza.Zapytanie = zapytaniePom;
					AktualnaAnaliza.DefinicjaPrezentacji = definicjaPom;
				}
			}
			else
			{
				// An analysis that has already run and has TypObslugiZaznaczen Brak only has its
				// result refreshed. Otherwise, including every first run, the view sets the call
				// manager and the analysis runs with the current variables and selections.
				if (AktualnaAnaliza.Wykonana && AktualnaAnaliza.TypObslugiZaznaczen == TypObslugiZaznaczenAnaliz.Brak)
				{
					AktualnaAnaliza.OdswiezWynik();
					this.View.WyczyscSerie();
				}
				else
				{
					this.View.UstawCallManager();
					AktualnaAnaliza.Wykonaj(m_ZmienneDynamiczne, m_Zaznaczenia);
				}
			}

		}
		/// <summary>
		/// Metoda do ponownej analizy
		/// </summary>
		public void OdswiezAnalize()
		{
			// Same wait-window pattern as WykresPodanaliza, with WyswietlOdswiezonaAnalize as the
			// worker and the standard executing text.
			po_Test = true;
			Context.LogManager.StartOpenWait(Properties.Analizy_Resources.PrezentacjaWynikowAnalizPresenter_Wykonywanie_analizy, WyswietlOdswiezonaAnalize, LogAdviseThreading.NewThread);
			po_Test = false;
		}

		/// <summary>
		/// metoda wywoływana w wątku jako wyświetlenie odświeżonej analizy
		/// </summary>
		private void WyswietlOdswiezonaAnalize()
		{

			// Every dynamic parameter's value is saved to the registry under "Analizy" before the
			// run, passing the analysis' Standardowa value and ID.
			foreach (KeyValuePair<string, DynamicParameter> par in AktualnaAnaliza.ParametryDynamiczne)
			{
				par.Value.SaveValueInRegistry("Analizy", AktualnaAnaliza.Standardowa, false, AktualnaAnaliza.ID);
			}

			// SQL analyses run through WykonajAnalize and are redisplayed with data and menus.
			// Other types are only run or refreshed, with no view update here.
			if (AktualnaAnaliza.Typ == TypAnalizy.ZapytanieSQL)
			{
				this.View.ZapiszUstawieniaOperatora(AktualnaAnaliza);
				WykonajAnalize();
				UstawDane();
				UtworzMenuTabela();
				UtworzMenuWykres();
				this.View.UstawPrzyciskOdswiez(false);
			}
			else
			{

				if (!AktualnaAnaliza.Wykonana)
				{
					AktualnaAnaliza.Wykonaj(m_ZmienneDynamiczne, m_Zaznaczenia);
				}

				else
				{
					AktualnaAnaliza.OdswiezWynik();
				}
			}
		}

		/// <summary>
		/// Makes the current analysis the newest history entry, first dropping every later entry
		/// from both lists and from the view's charts if the index is below the last position.
		/// Example: with 5 entries at index 1, entries 3 and 4 are reset and disposed, entries 2 to
		/// 4 are removed (count 5-1-1=3), the new analysis is added at 2, and the index becomes 2.
		/// The entry right after the current one is removed without being reset or disposed.
		/// </summary>
		private void PrzygotowanieOkna()
		{
			if (m_Historia.Count - 1 > m_IndexAktualnejAnalizy && m_IndexAktualnejAnalizy >= 0)
			{
				int iloscWHistorii = m_Historia.Count;
				for (int i = m_IndexAktualnejAnalizy + 2; i < m_Historia.Count; i++)
				{
					m_Historia[i].ResetujDane();
					m_Historia[i].DisposeCallManager();
					m_Historia[i] = null;
				}

				m_Historia.RemoveRange(m_IndexAktualnejAnalizy + 1, iloscWHistorii - m_IndexAktualnejAnalizy - 1);
				m_UstawieniaGraficzneList.RemoveRange(m_IndexAktualnejAnalizy + 1, iloscWHistorii - m_IndexAktualnejAnalizy - 1);
				this.View.UsunWykresyZHistorii(m_IndexAktualnejAnalizy + 1, iloscWHistorii - m_IndexAktualnejAnalizy - 1);
			}
			//Dodanie nowego wykresu
			this.View.DodajDoHistoriiWykresow();
			//Dodanie aktualnej analizy do historii operacji na analizach
			m_Historia.Add(AktualnaAnaliza);
			m_UstawieniaGraficzneList.Add(m_UstawieniaGraficzne);
			// The index moves to the appended entry; on the first call it goes from -1 to 0.
			m_IndexAktualnejAnalizy++;

		}
		#region Operacje Historii

		/// <summary>
		/// Moves one step forward and redisplays that analysis; at the newest entry only the
		/// buttons and controls are refreshed. The other three history methods follow the same
		/// sequence with a different target index.
		/// </summary>
		public void HistoriaPokazNastepny()
		{
			if (m_Historia.Count - 1 > m_IndexAktualnejAnalizy)
			{
				//ukrywanie aktualnego wykresu
				this.View.UkryjWykres(m_IndexAktualnejAnalizy);

				m_IndexAktualnejAnalizy++;

				// AktualnaAnaliza is still the analysis being left, so its operator settings are
				// the ones saved; moving this below the reassignment would save them for the wrong
				// analysis.
				this.View.ZapiszUstawieniaOperatora(AktualnaAnaliza);

				AktualnaAnaliza = m_Historia[this.m_IndexAktualnejAnalizy];
				// Settings are rebuilt from the presentation parameters and replace the stored
				// slot, so the next line reads back the object just created.
				WczytajUstawieniaAnalizyZewnetrznej();
				m_UstawieniaGraficzne = m_UstawieniaGraficzneList[this.m_IndexAktualnejAnalizy];

				//Czyszczenie tabeli wynikow
				this.View.WyczyscTabele();

				this.View.WyswietlWykres(m_IndexAktualnejAnalizy);
				// HideColsOnFirstShow columns are hidden first, then the operator's saved settings
				// are loaded, and then HideCols and COLWIDTHS are applied on top of them.
				WczytajUstawieniaTabeli();
				this.View.WczytajUstawieniaOperatora(AktualnaAnaliza);
				WczytajSzerokoscKolumnXML();
				WczytajSzerokoscKolumnParametrPrezentacji();
			

				UtworzMenuTabela();
				UtworzMenuWykres();

			}

			PokazywaniePrzyciskowHistorii();
		}

		/// <summary>
		/// Moves one step back; at entry 0 only the buttons and controls are refreshed.
		/// </summary>
		public void HistoriaPokazPoprzedni()
		{
			if (m_IndexAktualnejAnalizy > 0)
			{
				//ukrywanie aktualnego wykresu
				this.View.UkryjWykres(m_IndexAktualnejAnalizy);

				m_IndexAktualnejAnalizy--;

				this.View.ZapiszUstawieniaOperatora(AktualnaAnaliza);

				AktualnaAnaliza = m_Historia[this.m_IndexAktualnejAnalizy];
				WczytajUstawieniaAnalizyZewnetrznej();
				m_UstawieniaGraficzne = m_UstawieniaGraficzneList[this.m_IndexAktualnejAnalizy];

				//Czyszczenie tabeli wynikow
				this.View.WyczyscTabele();

				this.View.WyswietlWykres(m_IndexAktualnejAnalizy);
				WczytajUstawieniaTabeli();
				this.View.WczytajUstawieniaOperatora(AktualnaAnaliza);
				WczytajSzerokoscKolumnXML();
				WczytajSzerokoscKolumnParametrPrezentacji();
				UtworzMenuTabela();
				UtworzMenuWykres();

			}

			PokazywaniePrzyciskowHistorii();
		}

		/// <summary>
		/// Jumps to entry 0; when already there, only the buttons and controls are refreshed.
		/// </summary>
		public void HistoriaPokazPierwszy()
		{
			if (m_IndexAktualnejAnalizy > 0)
			{
				//ukrywanie aktualnego wykresu
				this.View.UkryjWykres(m_IndexAktualnejAnalizy);

				m_IndexAktualnejAnalizy = 0;

				this.View.ZapiszUstawieniaOperatora(AktualnaAnaliza);

				AktualnaAnaliza = m_Historia[this.m_IndexAktualnejAnalizy];
				WczytajUstawieniaAnalizyZewnetrznej();
				m_UstawieniaGraficzne = m_UstawieniaGraficzneList[this.m_IndexAktualnejAnalizy];

				//Czyszczenie tabeli wynikow
				this.View.WyczyscTabele();

				this.View.WyswietlWykres(m_IndexAktualnejAnalizy);
				WczytajUstawieniaTabeli();
				this.View.WczytajUstawieniaOperatora(AktualnaAnaliza);
				WczytajSzerokoscKolumnXML();
				WczytajSzerokoscKolumnParametrPrezentacji();
				UtworzMenuTabela();
				UtworzMenuWykres();

			}

			PokazywaniePrzyciskowHistorii();
		}

		/// <summary>
		/// Jumps to the newest entry; when already there, only the buttons and controls are
		/// refreshed.
		/// </summary>
		public void HistoriaPokazOstatni()
		{
			if (m_Historia.Count - 1 > m_IndexAktualnejAnalizy)
			{
				//ukrywanie aktualnego wykresu
				this.View.UkryjWykres(m_IndexAktualnejAnalizy);

				m_IndexAktualnejAnalizy = m_Historia.Count - 1;

				this.View.ZapiszUstawieniaOperatora(AktualnaAnaliza);

				AktualnaAnaliza = m_Historia[this.m_IndexAktualnejAnalizy];
				WczytajUstawieniaAnalizyZewnetrznej();
				m_UstawieniaGraficzne = m_UstawieniaGraficzneList[this.m_IndexAktualnejAnalizy];

				//Czyszczenie tabeli wynikow
				this.View.WyczyscTabele();

				this.View.WyswietlWykres(m_IndexAktualnejAnalizy);
				WczytajUstawieniaTabeli();
				this.View.WczytajUstawieniaOperatora(AktualnaAnaliza);
				WczytajSzerokoscKolumnXML();
				WczytajSzerokoscKolumnParametrPrezentacji();
				UtworzMenuTabela();
				UtworzMenuWykres();

			}

			PokazywaniePrzyciskowHistorii();
		}

		/// <summary>
		/// Previous and Start are enabled only above index 0, Next and End only below the last
		/// index, so with a single entry all four are disabled. The title, chart visibility and
		/// parameter controls are then redrawn for AktualnaAnaliza.
		/// </summary>
		private void PokazywaniePrzyciskowHistorii()
		{
			if (m_IndexAktualnejAnalizy > 0)
			{
				this.View.UstawPrzyciskPoprzedni(true);
				this.View.UstawPrzyciskPoczatek(true);
			}
			if (m_IndexAktualnejAnalizy == 0)
			{
				this.View.UstawPrzyciskPoprzedni(false);
				this.View.UstawPrzyciskPoczatek(false);
			}
			if (m_Historia.Count - 1 > m_IndexAktualnejAnalizy)
			{
				this.View.UstawPrzyciskNastepny(true);
				this.View.UstawPrzyciskKoniec(true);
			}
			if (m_Historia.Count - 1 == m_IndexAktualnejAnalizy)
			{
				this.View.UstawPrzyciskNastepny(false);
				this.View.UstawPrzyciskKoniec(false);
			}
			this.View.UstawTytulOkna(string.Format(Properties.Analizy_Resources.PrezentacjaWynikowAnalizPresenter_Prezentacja_wynikow_analizy_0, AktualnaAnaliza.Nazwa));
			UstawPokazaniePrzyciskuWykres();
			this.View.UsunKontrolki();
			this.View.RysujKontrolki(AktualnaAnaliza);
		}

		#endregion Operacje Historii

		#endregion Operacje w Presenterze

		#region Prezentacja danych

		/// <summary>
		/// Pobiera wynik analizy i ładuje do kontrolek okna
		/// </summary>
		public void UstawDane()
		{
			// Binds the current result and applies settings in a fixed order: default chart XML,
			// presentation parameters, HideColsOnFirstShow and operator settings, then series,
			// chart XML, HideCols, COLWIDTHS and the view's presentation parameters.
			m_dtWynik = AktualnaAnaliza.Wynik;

            // Przypisanie unikalnych numerów wierszy
            UstawNrWiersz(m_dtWynik);
            //wczytanie wartości domyślnych wykresu
            this.View.WczytajUstawieniaWykresuXML(true);




            // A missing result clears the table before the data source is set to null.
            if (m_dtWynik == null)
            {
                this.View.WyczyscTabele();
            }

            //dodanie danych do tabeli
            this.View.UstawZrodloDanych(m_dtWynik);

            //Wczytywanie ustawień graficznych z parametrów prezentacji analizy
            WczytajUstawieniaAnalizyZewnetrznej();
            WczytajUstawieniaTabeli();

            this.View.WczytajUstawieniaOperatora(AktualnaAnaliza);

            try
            {
                // Only ArgumentException is caught and shown as a message; the plain Exception
                // that UstawParametr_Series throws for fewer than three columns is not one and
                // leaves this method.
                UstawParametr_Series();
                View.WczytajUstawieniaWykresuXML(false);
                WczytajSzerokoscKolumnXML();
                WczytajSzerokoscKolumnParametrPrezentacji();
                View.ZastosujParametryPrezentacji();
            }
            catch (ArgumentException e)
            {
                View.WyswietlKomunikat(e.Message);
            }



		}

        public void UstawieniaTabeli()
        {

            // Reapplies column hiding and widths for the current analysis without rebinding data,
            // after rebuilding the settings slot at the current index.
            WczytajUstawieniaAnalizyZewnetrznej();
            WczytajUstawieniaTabeli();

            try
            {
                WczytajSzerokoscKolumnXML();
                WczytajSzerokoscKolumnParametrPrezentacji();
            }
            catch (ArgumentException e)
            {
                View.WyswietlKomunikat(e.Message);
            }
        }

        /// <summary>
        /// Reads COLWIDTHS as comma-separated column:width pairs with 1-based columns, so
        /// "1:80,3:120" sets index 0 to 80 and index 2 to 120. Pairs outside the result's columns
        /// or with width 0 or less are skipped. A pair that is not two integers joined by a colon
        /// makes int.Parse or the array access throw.
        /// </summary>
        private void WczytajSzerokoscKolumnParametrPrezentacji()
		{

			ParametrPrezentacji para;
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ColWidths".ToUpper(), out para))
			{
				string[] oneWidth;

				string[] widths = Convert.ToString(para.Wartosc).Split(',');
				foreach (string width in widths)
				{
					oneWidth = width.Split(':');
					int col = int.Parse(oneWidth[0]) - 1;  // na pierwszej pozycji jest nr kolumny...
					int size = int.Parse(oneWidth[1]);
                    if ( col >= 0 &&  col < m_dtWynik.Columns.Count && size > 0)
                    {
                        View.UstawSzerokoscKolumny(col, size);
                    }
				}
			}

		}

		private  void WczytajUstawieniaTabeli()
		{
			// HideColsOnFirstShow is a comma-separated list of 1-based column numbers, so "2,5"
			// hides indexes 1 and 4. Entries that are not integers or fall outside the result's
			// columns are ignored.
			if (!string.IsNullOrEmpty(m_UstawieniaGraficzne.HideColsOnFirstShow))
			{
                string[] hideColsOnFirstShow = m_UstawieniaGraficzne.HideColsOnFirstShow.Split(',');
                if (hideColsOnFirstShow.Length > 0)
                {
                    foreach (string col in hideColsOnFirstShow)
                    {
                        int col1;
                        // Kolumny numerowane od 1, nie od 0
                        if (int.TryParse(col, out col1))
                        {
                            col1 -= 1;
                            if (col1 >= 0 && col1 < m_dtWynik.Columns.Count)
                            {
                                View.UkryjKolumneTabeli(col1);
                            }
                        }
                    }
                }
            }
		}

		private void WczytajSzerokoscKolumnXML()
		{
			// Uses the same parsing as WczytajUstawieniaTabeli, applied to HideCols; it only hides
			// columns and sets no widths.
			if (!string.IsNullOrEmpty(m_UstawieniaGraficzne.HideCols))
			{
                string[] hideCols = m_UstawieniaGraficzne.HideCols.Split(',');
                if (hideCols.Length > 0)
                {
                    foreach (string col in hideCols)
                    {
                        int col1;
                        // Kolumny numerowane od 1, nie od 0
                        if (int.TryParse(col, out col1))
                        {
                            col1 -= 1;
                            if (col1 >= 0 && col1 < m_dtWynik.Columns.Count)
                            {
                                View.UkryjKolumneTabeli(col1);
                            }
                        }
                    }
                }
            }
		}



        /// <summary>
		///Metoda do ustawienia parametrów Series informuje która seria ma być wyświetlana
		/// ( domyślnie seria wykorzystuje 3 kolumnę tabeli wyników )
		/// Oraz PunktId określa czy punkt jest widoczny
		/// </summary>
		public void UstawParametr_Series()
		{
			// Nothing is set when there is no result, no columns, or a table-only presentation.
			if (m_dtWynik == null)
				return;

			if (m_dtWynik.Columns.Count < 1)  // jak nie mam danych to nie będę mógł znależć parametró...
				return;

			if (AktualnaAnaliza.TypPrezentacji == TypPrezentacjiAnalizy.TylkoTabela)
				return;

			// series[i] marks the result columns drawn as series. The default is index 2, or index
			// 3 when PunktIDCol is "1" and there are at least four columns.
			bool[] series = new bool[m_dtWynik.Columns.Count];
			for (int i = 0; i < series.Length; i++)
			{
				series[i] = false;
			}

			if (m_UstawieniaGraficzne.PunktIDCol == "1")
			{
				if (series.Length >= 4)
					series[3] = true;
			}
			else
				series[2] = true;

			// A SERIES setting replaces the defaults entirely, so "3,4" marks only indexes 2 and
			// 3; non-numbers and out-of-range numbers are skipped.
			if (!string.IsNullOrEmpty(m_UstawieniaGraficzne.Series))
			{
                string[] seriesX = m_UstawieniaGraficzne.Series.Split(',');
                if (seriesX.Length > 0)
                {
                    // Reset wartości series
                    for (int i = 0; i < series.Length; i++)
                    {
                        series[i] = false;
                    }

                    foreach (string serie in seriesX)
                    {
                        int ser;

                        if (int.TryParse(serie, out ser))
                        {
                            ser -= 1;
                            if (ser >= 0 && ser < series.Length)
                            {
                                series[ser] = true;
                            }
                        }
                    }
                }
            }

	
			if (m_dtWynik.Columns.Count < 3)
			{
				// A result with fewer than three columns is rejected with a plain Exception
				// carrying the resource text.
				throw new Exception(Properties.Analizy_Resources.PrezentacjaWynikowAnalizPresenter_Tabela_wynikow_nie_zawiera_kolumny_argumentow);
			}
			// By default the argument name comes from column 0, TabelaIndexArgumentu is the last
			// column (the row numbers) and the argument text is at index 1. XProp or PunktIDCol
			// "1" move the argument index to 0, and ARGCOL, which is 1-based, overrides both and
			// takes its own column's name. Example: with four columns and no settings, column 2 is
			// drawn against column 0's name, with argument index 3 and text index 1.
			KolumnaArgumentow = this.m_dtWynik.Columns[0].ColumnName;
            this.TabelaIndexArgumentu = m_dtWynik.Columns.Count - 1;
            this.TabelaIndexTekstArgumentu = 1;
			if (!string.IsNullOrEmpty(m_UstawieniaGraficzne.XProp))
			{
				this.TabelaIndexArgumentu = 0;
			}
			if (m_UstawieniaGraficzne.PunktIDCol == "1")
			{
				this.TabelaIndexArgumentu = 0;
				this.TabelaIndexTekstArgumentu = 2;
				this.KolumnaArgumentow = this.m_dtWynik.Columns[this.TabelaIndexArgumentu].ColumnName;
			}
			if (!string.IsNullOrEmpty(m_UstawieniaGraficzne.ArgCol))
			{
				{ 
					this.TabelaIndexArgumentu = Convert.ToInt32(m_UstawieniaGraficzne.ArgCol) - 1;
					this.KolumnaArgumentow = this.m_dtWynik.Columns[this.TabelaIndexArgumentu].ColumnName;
					this.TabelaIndexTekstArgumentu = 2;
				}
			}
			// w tym miejscu FINALNE USTAWIENIA serii na wykresie.....
			if (m_UstawieniaGraficzne.SeriesXYZ == "1")
			{
				// With SERIESXYZ "1", a single series is built from columns 3, 2 and 4 and the
				// series flags are not used, so the result must have at least five columns.
				this.View.UstawSerieWykresu(m_dtWynik.Columns[3].ColumnName, m_dtWynik.Columns[2].ColumnName, m_dtWynik.Columns[4].ColumnName);
				return;
			}
			else
			{
				// Otherwise each marked column becomes a series against KolumnaArgumentow, in
				// column order.
				for (int i = 0; i < m_dtWynik.Columns.Count; i++)
				{
					if (series[i])
						this.View.UstawSerieWykresu(KolumnaArgumentow, m_dtWynik.Columns[i].ColumnName);
				}
			}
		}

		#region Wczytywanie XML

		/// <summary>
		/// Wczytuje ustawienia graficzne z parametrów prezentacji aktualnej analizy
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private void WczytajUstawieniaAnalizyZewnetrznej()
		{
			// Starts from a fresh settings object and stores it in the current history slot, so
			// m_IndexAktualnejAnalizy must already point at a valid slot. Only parameters present
			// in ParametryPrezentacji are copied, each looked up by its upper-cased name and
			// stored as text; missing ones keep the new object's defaults.
			m_UstawieniaGraficzne = new UstawieniaGraficzne();
			m_UstawieniaGraficzneList[this.m_IndexAktualnejAnalizy] = m_UstawieniaGraficzne;

			ParametrPrezentacji para;
			// AUTOREFRESH is the only value turned into a boolean: "1" gives true and any other
			// value gives false.
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("AutoRefresh".ToUpper(), out para))
			{ if (Convert.ToString(para.Wartosc) == "1")
				{
					m_UstawieniaGraficzne.AutoRefresh = true;
				}
				else
				{
					m_UstawieniaGraficzne.AutoRefresh = false;
				}
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("AutoScale".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.AutoScale = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("AutoShade".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.AutoShade = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("AutoXLabels".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.AutoXLabels = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("AxisStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.AxisStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("BackFillColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.BackFillColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("BackLineColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.BackLineColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("BaseFillColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.BaseFillColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("BaseLineColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.BaseLineColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ColorDataLabels".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ColorDataLabels = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("DataFont".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.DataFont = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("DataFontColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.DataFontColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("DataFontHeight".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.DataFontHeight = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("DataFontStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.DataFontStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("DataStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.DataStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("Depth".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.Depth = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("DisplayOnX".ToUpper(), out para))
			{
				// DISPLAYONX adjusts the X-label flags. "0" sets ShowXLabels to "0"; "1" sets
				// AutoXLabels to "1" and ShowXLabels to "1" if it already has a value; "2" sets
				// AutoXLabels to "0" and ShowXLabels to "1", each only if already set. AUTOXLABELS
				// is read above and SHOWXLABELS below, so DISPLAYONX overrides the first and an
				// explicit SHOWXLABELS overrides DISPLAYONX.
				m_UstawieniaGraficzne.DisplayOnX = Convert.ToString(para.Wartosc);
				switch (m_UstawieniaGraficzne.DisplayOnX)
				{
					case "0":
						m_UstawieniaGraficzne.ShowXLabels = "0";
						break;
					case "1":
						m_UstawieniaGraficzne.AutoXLabels = "1";
						if (m_UstawieniaGraficzne.ShowXLabels != null)
							m_UstawieniaGraficzne.ShowXLabels = "1";
						break;
					case "2":
						if (m_UstawieniaGraficzne.AutoXLabels != null)
							m_UstawieniaGraficzne.AutoXLabels = "0";
						if (m_UstawieniaGraficzne.ShowXLabels != null)
							m_UstawieniaGraficzne.ShowXLabels = "1";
						break;
				}

			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("Fill".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.Fill = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("Float".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.Float = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("GridLineWidth".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.GridLineWidth = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HeaderFont".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HeaderFont = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HeaderFontColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HeaderFontColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HeaderFontHeight".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HeaderFontHeight = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HeaderFontStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HeaderFontStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HeaderName".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HeaderName = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HGridColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HGridColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HGridLineWidth".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HGridLineWidth = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HGridStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HGridStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HGridTicks".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HGridTicks = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HideCols".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HideCols = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("InnerRadius".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.InnerRadius = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("LegendFont".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.LegendFont = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("LegendFontColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.LegendFontColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("LegendFontHeight".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.LegendFontHeight = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("LegendFontStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.LegendFontStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("LegendPosition".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.LegendPosition = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("LineWidth".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.LineWidth = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("NoHeadOnCols".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.NoHeadOnCols = Convert.ToString(para.Wartosc);
			}
			// PUNKTIDCOL, XPROP, ARGCOL, SERIES and SERIESXYZ decide the argument and series
			// columns in UstawParametr_Series and WybranoArgumentSerii.
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("PunktIDCol".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.PunktIDCol = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("PointWidth".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.PointWidth = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("SeperateYAxis".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.SeperateYAxis = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("Series".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.Series = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShortDataLabels".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShortDataLabels = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShortDataLabelsUnit".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShortDataLabelsUnit = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShortYAxisLabels".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShortYAxisLabels = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShortYAxisLabelsUnit".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShortYAxisLabelsUnit = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShowDataLabelEvery".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShowDataLabelEvery = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShowDataLabels".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShowDataLabels = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShowDataLabelsPercent".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShowDataLabelsPercent = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShowXLabels".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShowXLabels = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShowXLabelsEvery".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShowXLabelsEvery = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ShowYLabels".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ShowYLabels = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("SideFillColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.SideFillColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("SideLineColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.SideLineColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("SuppressBusyWindows".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.SuppressBusyWindows = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("Type".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.Type = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("VGridColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.VGridColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("VGridLineWidth".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.VGridLineWidth = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("VGridStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.VGridStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("VGridTicks".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.VGridTicks = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XAxisName".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XAxisName = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XFont".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XFont = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XFontColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XFontColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XFontHeight".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XFontHeight = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XFontStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XFontStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XNameFont".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XNameFont = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XNameFontColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XNameFontColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XNameFontHeight".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XNameFontHeight = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XNameFontStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XNameFontStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YAxisMax".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YAxisMax = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YAxisMin".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YAxisMin = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YAxisName".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YAxisName = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XFontHeight".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XFontHeight = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YFont".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YFont = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YFontColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YFontColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YFontHeight".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YFontHeight = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YFontStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YFontStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YNameFont".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YNameFont = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YNameFontColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YNameFontColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YNameFontColor".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YNameFontColor = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YNameFontHeight".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YNameFontHeight = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("YNameFontStyle".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.YNameFontStyle = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("Zcluster".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.Zcluster = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("SeriesXYZ".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.SeriesXYZ = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("XProp".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.XProp = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("ArgCol".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.ArgCol = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("HideColsOnFirstShow".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.HideColsOnFirstShow = Convert.ToString(para.Wartosc);
			}
			if (AktualnaAnaliza.ParametryPrezentacji.TryGetValue("OnlyAxisColumnsInGridView".ToUpper(), out para))
			{
				m_UstawieniaGraficzne.OnlyAxisColumnsInGridView = Convert.ToString(para.Wartosc);
			}

		}

		#endregion Wczytywanie XML

		#endregion Prezentacja danych

		#region Definicja Prezentacji

		/// <summary>
		/// Layout analizy do wyświetlenia
		/// </summary>
		public string Layout
		{
			get
			{
				// Reads and writes the current analysis' Layout directly; ZapiszLayout saves it
				// through the analysis.
				return AktualnaAnaliza.Layout;
			}
			set
			{
				AktualnaAnaliza.Layout = value;
			}
		}

		/// <summary>
		/// Zapisuje layout aktualnej analizy
		/// </summary>
		public void ZapiszLayout()
		{
			AktualnaAnaliza.ZapiszLayout();
		}

		#endregion Definicja Prezentacji

		/// <summary>
		/// Recalculates dynamic and presentation parameters and returns every parameter whose
		/// ValidationResult is false, without refreshing anything. When all are valid, it returns
		/// an empty list and either reruns the analysis (AutoRefresh on) or enables the refresh
		/// button.
		/// </summary>
		public List<DynamicParameter> ZmianaWartosciKontrolki()
		{
			List<DynamicParameter> parNiepr = new List<DynamicParameter>();

			AktualnaAnaliza.PrzeliczParametryDynamiczne();
			AktualnaAnaliza.PrzeliczParametryPrezentacji();
			//sprawdzanie walizacji zwróconych wyników 

			foreach (KeyValuePair<string, DynamicParameter> key in AktualnaAnaliza.ParametryDynamiczne)
			{
				if (!key.Value.ValidationResult)
				{
					parNiepr.Add(key.Value);
				}
			}

			if (parNiepr.Count > 0)
			{
				return parNiepr;
			}

			// AutoRefresh comes from the settings loaded for the current history entry, so it
			// follows that analysis' AUTOREFRESH parameter.
			if (m_UstawieniaGraficzne.AutoRefresh)
			{
				OdswiezAnalize();
				this.View.UstawPrzyciskOdswiez(false);
			}
			else
			{
				this.View.UstawPrzyciskOdswiez(true);
			} 
			return parNiepr;
		}
		#region IKontrolkiParametrowPresenter Members

		/// <summary>
		/// Reports that this presenter does not support analysis preview mode.
		/// </summary>
		protected override bool AnalysisPreviewModeSupported
		{
			get
			{
				return false;
			}
		}

		#endregion
	}
}
