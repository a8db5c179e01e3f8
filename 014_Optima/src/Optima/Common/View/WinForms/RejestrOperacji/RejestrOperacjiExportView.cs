namespace Optima.Common.View.WinForms.RejestrOperacji
{
	using System;
	using System.Windows.Forms;
	using Optima.Common;
	using Optima.Common.Helpers;
	using Optima.Common.Logic;
	using Optima.Common.View.Common;
	using Optima.Common.View.WinForms.Controls;

	/// <summary>
	/// Okno parametrów archiwizacji rejestru operacji.
	/// </summary>
	[View(ViewId.RejestrOperacjiExport)]
	[Procedure(ProcedureId.RejestrOperacjiExport)]
	public partial class RejestrOperacjiExportView : OpForm, IView
	{
		public RejestrOperacjiExportView()
		{
			InitializeComponent();
		}

		public RejestrOperacjiExportView(ViewContext context)
			: base(context)
		{
			InitializeComponent();
			// By default everything up to the start of the day one month back is archived, with no
			// lower bound. AddMonths clamps, so the 31st maps to the last day of a shorter month.
			uxZakresDat.FromDate.DateTime = DateTime.MinValue;
			uxZakresDat.ToDate.DateTime = DateTime.Today.AddMonths(-1).ToDayStart();
		}

		public override void Initialize()
		{
			base.Initialize();
			uxKatalogExportu.UseDataFromTerminalClient = OptimaContext.Instance.OptimaAccess.UseDataFromTerminalClient;
			uxKatalogExportu.Mode = FilePickerMode.ChooseDirectory;
		}

		private void uxArchiwizuj_Click(object sender, EventArgs e)
		{
			if (uxValidationProvider.Validate())
			{
				// Only cloud mode checks write access here. A local folder is checked by the
				// picker's path validation.
				if (Ibard)
				{
					if (!uxKatalogExportu.IBard24Support.CheckFolderWritePrivilage(Sciezka, false))
					{
						// The dialog stays open with no DialogResult, so another folder can be
						// picked.
						uxKatalogExportu.SetErrorMessage(Context.MessageManager.GetMessage(OptimaMessageId.BrakUprawnienDoZapisuWKatalogu, new MessageParameter[] { new MessageParameter("%1", Sciezka) }).MessageText);
						return;
					}
				}
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// uxClose carries DialogResult.Cancel, so closing here reports Cancel.
		/// </summary>
		private void uxClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Zapisuje plik archiwum w kopii w chmurze.
		/// </summary>
		public void SaveToIbard(string local, string destination, bool deleteLocal)
		{
			uxKatalogExportu.SaveIBard24File(local, destination, deleteLocal);
		}

		/// <summary>
		/// Czy wybrano zapis do kopii w chmurze.
		/// </summary>
		public bool Ibard
		{
			get { return uxKatalogExportu.IBard24Mode; }
		}

		/// <summary>
		/// Wybrana ścieżka zapisu archiwum.
		/// </summary>
		public string Sciezka
		{
			get { return uxKatalogExportu.SelectedPath; }
		}

		/// <summary>
		/// Początek zakresu dat.
		/// </summary>
		public DateTime DataOd
		{
			get { return uxZakresDat.FromDate.DateTime; }
		}

		/// <summary>
		/// Koniec zakresu dat.
		/// </summary>
		public DateTime DataDo
		{
			get { return uxZakresDat.ToDate.DateTime; }
		}

		/// <summary>
		/// Czy usunąć zarchiwizowane wpisy.
		/// </summary>
		public bool UsunWpisy
		{
			get { return uxUsunWpisy.Checked; }
		}
	}
}
