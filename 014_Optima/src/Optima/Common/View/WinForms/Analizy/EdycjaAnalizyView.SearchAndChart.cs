/*
 * Implements text search in the analysis editor's text areas, the chart-design round trip, and the
 * two-way mapping between the selection-mode radio group and the analysis's selection-handling
 * type. Szukaj finds the next or previous occurrence of queryText relative to the current
 * selection and stores the hit in the shared foundIndex field. SelectFoundMatch consumes that
 * field and resets it to -1. EditChartDesign loads the chart definition text into a chart control,
 * opens the designer, then writes the saved chart back to both the analysis and the text area.
 */
#region Using Directives

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraWizard;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Messages;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

#endregion

namespace Optima.Common.View.WinForms.Analizy
{
	#region EdycjaAnalizyView
	public partial class EdycjaAnalizyView : OpEditForm, IEdycjaAnalizyView
	{
		#region Private Fields
		/// <summary>
		/// Returns the match index or -1. A downward search starts after the current selection so
		/// repeated calls advance; for example, a selection at 10 with length 4 searches from 14.
		/// An upward search looks only at the text before SelectionStart and uses LastIndexOf, so
		/// the current match is skipped.
		/// </summary>
		private int Szukaj(OpTextArea m_AktywnePoleTekstowe, bool m_WGore)
		{
			int lIndex = -1;
			if (!m_WGore)
			{
				int lStart = m_AktywnePoleTekstowe.SelectionStart + m_AktywnePoleTekstowe.SelectionLength;
				if (!caseSensitive)
				{
					// Case-insensitive mode lowercases both the text and the query, and the index
					// is taken from the lowered text.
					lIndex = m_AktywnePoleTekstowe.Text.ToLower().IndexOf(queryText.ToLower(), lStart);
				}
				else
				{
					lIndex = m_AktywnePoleTekstowe.Text.IndexOf(queryText, lStart);
				}
			}
			else
			{
				string lText = ((m_AktywnePoleTekstowe.Text).Substring(0, m_AktywnePoleTekstowe.SelectionStart));
				if (!caseSensitive)
				{
					lIndex = lText.ToLower().LastIndexOf(queryText.ToLower());
				}
				else
				{
					lIndex = lText.LastIndexOf(queryText);
				}
			}

			// Only a hit moves the selection; on a miss the selection stays where it was.
			if (lIndex >= 0) { foundIndex = lIndex; SelectFoundMatch(m_AktywnePoleTekstowe); }
			return lIndex;
		}

		private void ShowSearchMessage()
		{
			this.Context.ViewManager.ShowMessage(OptimaMessageId.OptimaAnalizyEdycjaSelectionNotFoundMsg);
		}

		private void SelectFoundMatch(OpTextArea a)
		{
			// A foundIndex of -1 means no pending match, and resetting it after selecting means
			// each hit is applied only once.
			if (foundIndex != -1)
			{
				a.Focus();
				a.SelectionStart = foundIndex;
				a.SelectionLength = queryText.Length;
				foundIndex = -1;
				a.ScrollToCaret();
			}
		}
		#endregion                       // Private Fields

		#region IEdycjaAnalizyView Members
		public Optima.Common.Logic.DynamicParametersLanguage.ICallManager CallManager
		{
			get { return callHandler; }
		}
		#endregion // IEdycjaAnalizyView Members


		private void EditChartDesign(object sender, EventArgs e)
		{
			OpChartControl c = new OpChartControl();
			// With an empty definition the designer opens on a new blank chart. If loading fails,
			// a warning is shown and the designer still opens.
			if (!string.IsNullOrEmpty(chartDefinitionTextArea.Text))
			{
				try
				{
					MemoryStream memStream = new MemoryStream();
					StreamWriter midStream = new StreamWriter(memStream);
					// AutoFlush pushes the written text into memStream before Position is rewound;
					// otherwise LoadFromStream could read an empty stream.
					midStream.AutoFlush = true;
					midStream.Write(chartDefinitionTextArea.Text);
					memStream.Position = 0;
					c.LoadFromStream(memStream);
				}
				catch
				{
					this.ViewManager.ShowMessage(global::Optima.Common.Messages.MessageType.Warning,
						 Analizy_Resources.Błędna_definicja_XML_wyglądu_wykresu);
				}
			}

			DevExpress.XtraCharts.Designer.ChartDesigner cDesigner = new DevExpress.XtraCharts.Designer.ChartDesigner(c);
			cDesigner.ShowDialog(this.LookAndFeel.ActiveLookAndFeel);
			//weź teraz jeszcze stream z ChartControl i pakuj do analizy
			MemoryStream lMemStream = new MemoryStream();
			// The chart is saved back into the analysis however the designer dialog was closed.
			c.SaveToStream(lMemStream);
			lMemStream.Position = 0;
			StreamReader lMidStream = new StreamReader(lMemStream);
			analysis.DefinicjaPrezentacjiWizard = lMidStream.ReadToEnd();
			chartDefinitionTextArea.Text = analysis.DefinicjaPrezentacjiWizard;
		}

		private void OnSelectionModeChanged(object sender, EventArgs e)
		{
			// Indexes 0, 1 and 2 map to Brak, TabelaTymczasowa and KlauzulaIn; any other index
			// leaves the value unchanged.
			switch (rangeRadioGroup.SelectedIndex)
			{
				case 0:
					{
						analysis.TypObslugiZaznaczen = global::Optima.Common.Logic.Analizy.TypObslugiZaznaczenAnaliz.Brak;
						break;
					}
				case 1:
					{
						analysis.TypObslugiZaznaczen = global::Optima.Common.Logic.Analizy.TypObslugiZaznaczenAnaliz.TabelaTymczasowa;
						break;
					}
				case 2:
					{
						analysis.TypObslugiZaznaczen = global::Optima.Common.Logic.Analizy.TypObslugiZaznaczenAnaliz.KlauzulaIn;
						break;
					}
			}
		}

		private void RefreshSelectionMode()
		{
			// This is the inverse of OnSelectionModeChanged; any other value leaves SelectedIndex
			// as it is.
			if (analysis.TypObslugiZaznaczen == global::Optima.Common.Logic.Analizy.TypObslugiZaznaczenAnaliz.Brak)
			{
				rangeRadioGroup.SelectedIndex = 0;
			}
			if (analysis.TypObslugiZaznaczen == global::Optima.Common.Logic.Analizy.TypObslugiZaznaczenAnaliz.TabelaTymczasowa)
			{
				rangeRadioGroup.SelectedIndex = 1;
			}
			if (analysis.TypObslugiZaznaczen == global::Optima.Common.Logic.Analizy.TypObslugiZaznaczenAnaliz.KlauzulaIn)
			{
				rangeRadioGroup.SelectedIndex = 2;
			}
		}

		private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// Any grid cell edit marks the form as having unsaved changes.
			this.MakeDirty();
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// callHandler, which is exposed as CallManager, is disposed only on an explicit
				// dispose, not from a finalizer.
				callHandler.Dispose();
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion                       // Dispose
	}
	#endregion							// EdycjaAnalizyView
}
