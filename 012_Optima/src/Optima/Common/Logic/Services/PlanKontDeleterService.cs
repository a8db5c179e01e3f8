using System;
using System.Data.SqlClient;
using ADODB;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Services
{
	/// <summary>
	/// Runs the account-plan delete procedure and shows its per-account result rows as a log.
	/// </summary>
	public class PlanKontDeleterService
	{
		#region Parametry

		/// <summary>Kontekst aplikacji</summary>
		protected OptimaContext Context;

		/// <summary> Report ze zwrotnymi komunikatami z kasowania planu kont</summary>
		protected Recordset SummaryRS;

		/// <summary> Opcja kasowanych kont</summary>
		protected PlanKontDeleteOption DeleteOption;

		/// <summary>Okres obrachunkowy</summary>
		protected int OkresObrachunkowyId;

		/// <summary> Operator, usuwajacy konta</summary>
		protected int OperatorId;

		#endregion Parametry

		#region Konstruktor

		public PlanKontDeleterService(OptimaContext AContext)
		{
			Context = AContext;
			OperatorId = Context.LoginData.OperatorId;
		}

		#endregion Konstruktor

		/// <summary>
		/// Usuwa plan kont
		/// </summary>
		/// <param name="ADeleteOption">Kasowane grupy</param>
		/// <param name="AOkresObrachunkowyId">OKres obrachunkowy, przez ktory interesuje nas dostepnosc slownika</param>
		/// <param name="AShowBuzzerWindow">Pokazywac okno informacyjne w czasie kasowania</param>
		/// <param name="AShowSummary">Czy po zakonczeniu pracy, pokazac finalne podsumowanie</param>
		public void Delete(PlanKontDeleteOption ADeleteOption, int AOkresObrachunkowyId, bool AShowBuzzerWindow,
			bool AShowSummary)
		{
			DeleteOption = ADeleteOption;
			OkresObrachunkowyId = AOkresObrachunkowyId;
			// With the wait window, Delete runs through the log manager and its errors reach
			// ErrorHandling; without it, exceptions go straight to the caller.
			if (AShowBuzzerWindow)
			{
				Context.LogManager.StartOpenWait(Optima.Common.Logic.Resources.SlownikiResource.PlanKontDeleteInfo, Delete, ErrorHandling);
			}
			else
			{
				Delete();
			}
			if (AShowSummary)
			{
				ShowSummary();
			}
		}

		/// <summary>
		/// Procedura właściwie usuwająca plan kont
		/// </summary>
		public void Delete()
		{
			// Cleared first so a failed call leaves no summary from an earlier run.
			SummaryRS = null;

			string strCmd = $"exec CDN.KasujPlanKont {(int)DeleteOption}, {OkresObrachunkowyId}, {OperatorId}";
			SummaryRS = Context.Data.SqlUtils.GetSqlRecordset(strCmd, false);
		}

		public void ShowSummary()
		{
			if (SummaryRS == null)
				return;

			// Rewinds before reading; an empty recordset is left alone because moving on it would
			// fail.
			if (SummaryRS.RecordCount != 0)
				SummaryRS.MoveFirst();

			ILog l = Context.LogManager.Start(Optima.Common.Logic.Resources.SlownikiResource.PlanKontDeleteReport);
			l.AllowStop = true;
			l.AdviseException += ErrorHandling;

			l.Advise(LogItems);

			Context.LogManager.OpenProgress(l, null);
		}

		/// <summary>
		/// Odpowiada za prezentacje wyniku zakonczenia wykonywania procedury kasujacej plan kont
		/// </summary>
		/// <param name="log">Log</param>
		protected void LogItems(ILog log)
		{
			log.OpenLevel(Optima.Common.Logic.Resources.SlownikiResource.PlanKontDeleteReport);

			// Each row gives an account number, an error code and a message; code 0 means the
			// account was deleted.
			while (!SummaryRS.EOF)
			{
				string numer = Convert.ToString(SummaryRS.Fields["Numer"].Value);
				log.OpenLevel(String.Format(Properties.Resources.PlanKontDeleterService_Usuwam_konto_0, numer));
				int error = Convert.ToInt32(SummaryRS.Fields["Error"].Value);
				string errorMsg = Convert.ToString(SummaryRS.Fields["ErrorMsg"].Value);

				string message = "";
				if (error == 0)
				{
					message = String.Format(Properties.Resources.PlanKontDeleterService_Usunieto_konto_0, numer);
					log.Append(EventType.Info, message);
				}
				else
				{
					message = String.Format(Properties.Resources.PlanKontDeleterService_Wystapil_blad_podczas_usuwania_konta_0_Opis_1, numer, errorMsg);
					log.Append(EventType.Error, message);
				}
				log.CloseLevel(LogCloseLevelType.Normal);
				log.RefreshProgress();
				SummaryRS.MoveNext();
			}
			// Closes every open level as a summary once all rows are written.
			log.CloseLevels(LogCloseLevelType.Summary, 0);
		}

		/// <summary>
		/// Obsluga bledow, wykrytych w trakcie asynchronicznej pracy procedury
		/// </summary>
		/// <param name="sender">Obiekt, ktory zainicjowal wyslanie bledu</param>
		/// <param name="e">Parametr zdarzenia</param>
		protected void ErrorHandling(object sender, AdviseExceptionEventArgs e)
		{
			Context.MessageShower.ShowMessage(Optima.Common.Messages.MessageType.Error, e.Exception.Message);
			// Marks the error as handled so the log manager does not raise it again.
			e.Handled = true;
		}
	}
}
