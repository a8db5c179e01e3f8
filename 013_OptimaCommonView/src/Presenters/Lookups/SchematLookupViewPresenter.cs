/*
 * Lets the user pick an active posting scheme of one type and subtype, then posts source documents
 * through the accounting service. OnInitialize loads the schemes from CDN.SchKsiNag into the
 * schematy dictionary, OnLoad hands that dictionary to the view, and OnSchematChanged records the
 * user's choice. Ksieguj checks the preconditions, resolves the scheme and runs Start inside a
 * progress window. Start rebuilds the posting parameters, then posts either one filtered batch or
 * each document row, singly or four per call. Each document posted successfully is reported
 * through the item delegate.
 */
namespace Optima.Common.View.Presenters.Lookups
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Linq;

	using ADODB;

	using CDNBase;
	using CDNHeal;
	using CDNKH;
	using CDNSchematy;

	using Optima.Common.Enums;
	using Optima.Common.Exceptions;
	using Optima.Common.Logic;
	using Optima.Common.Logic.Log;
	using Optima.Common.Messages;
	using Optima.Common.View.Lookups;
	using Optima.Common.View.Properties;

	using COMException = System.Runtime.InteropServices.COMException;
	using Exception = System.Exception;

	public class SchematLookupViewPresenter : Presenter<ISchematLookupView>
	{
		protected IAdoSession session;
		protected ISerwisKsiegowy serwisKsiegowy;
		protected ISchemat schemat;
		protected SchematItem schematItem;
		private BookKeepingOperationType operationType = BookKeepingOperationType.BookKeeping;
		/// <summary>
		/// Used when the constructor receives no date. It is read with .Value on every posting
		/// call.
		/// </summary>
		private DateTime? domyslnaDataKsiegowania = DateTime.Today;

		protected int schematID;
		protected int schematTyp;
		protected int schematPodTyp;
		protected string filtrSQL;

		protected IDictionary<SchematItem, string> schematy;
		protected IDokumentKsiegowany dokumentKsiegowany;
		protected object[] sourceDocumentsID;

		/// <summary>
		/// Invoked with a document ID after each successful posting. ID 0 is never reported.
		/// </summary>
		protected KHOnItemSuccesfullyProcessedDelegate onItemSuccesfullyProcessedDelegate;
		protected KHOnOperationFinishedDelegate onOperationFinishedDelegate;
		private ParametryKsiegowania przetwarzanie;

		/// <summary>
		/// Set by CreateDictiotary when the query returns no rows. OnLoad then disables both groups
		/// of scheme controls.
		/// </summary>
		protected bool brakSchematow;
		private bool async;

		public SchematLookupViewPresenter(
			ISchematLookupView view,
			IAdoSession ASession,
			ISerwisKsiegowy ASerwisKsiegowy,
			BookKeepingOperationType AOperationType,
			DateTime? ADomyslnaDataKsiegowania,
			IDokumentKsiegowany ADokumentKsiegowany,
			object[] ASourceDocumentsID,
			int ASchematID,
			int ASchematTyp,
			int ASchematPodTyp,
			string AFiltrSQL,
			KHOnItemSuccesfullyProcessedDelegate AKHOnItemSuccesfullyProcessedDelegate,
			KHOnOperationFinishedDelegate AKHOnOperationFinishedDelegate)
			: base(view)
		{
			this.session = ASession;
			this.serwisKsiegowy = ASerwisKsiegowy;
			this.operationType = AOperationType;
			// A null argument keeps the field's initial DateTime.Today.
			this.domyslnaDataKsiegowania = ADomyslnaDataKsiegowania.HasValue ? ADomyslnaDataKsiegowania : this.domyslnaDataKsiegowania;
			this.dokumentKsiegowany = ADokumentKsiegowany;
			this.sourceDocumentsID = ASourceDocumentsID;
			this.schematID = ASchematID;
			this.schematTyp = ASchematTyp;
			this.schematPodTyp = ASchematPodTyp;
			this.filtrSQL = AFiltrSQL;

			if (AKHOnItemSuccesfullyProcessedDelegate != null)
			{
				this.onItemSuccesfullyProcessedDelegate += AKHOnItemSuccesfullyProcessedDelegate;
			}

			if (AKHOnOperationFinishedDelegate != null)
			{
				this.onOperationFinishedDelegate += AKHOnOperationFinishedDelegate;
			}

			// Built here so the view can show the document type. Start builds it again from the
			// view's settings at that moment.
			this.przetwarzanie = new ParametryKsiegowania(
				this.operationType,
				this.View.ZadekretowaneTyp,
				this.View.NiezadekretowaneTyp,
				this.sourceDocumentsID,
				(TypyDokumentowKsiegowanych.Typ)this.schematTyp,
				this.schematPodTyp,
				this.filtrSQL);

			this.View.TypDokumentu = this.przetwarzanie.TypDokumentu;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Loads the schemes first, because GetSchematItem searches the loaded keys. A preset
			// ID that matches no active scheme leaves schematItem null.
			this.CreateDictiotary();

			if (this.schematID != 0)
			{
				this.schematItem = this.GetSchematItem(this.schematID);
			}
		}

		protected override void OnLoad()
		{
			base.OnLoad();

			this.View.SchematyDictionary = this.schematy;

			if (this.brakSchematow)
			{
				this.View.DisableNieZadekretowaneCtrls();
				this.View.DisableZadekretowaneWgSchematyCtrls();
			}
		}

		/// <summary>
		/// Linear search over the dictionary keys that returns the first match, or null when there
		/// is none.
		/// </summary>
		public SchematItem GetSchematItem(string ASymbol)
		{
			SchematItem result = null;

			foreach (SchematItem si in this.schematy.Keys)
			{
				if (si.Symbol == ASymbol)
				{
					result = si;
					break;
				}
			}

			return result;
		}

		public SchematItem GetSchematItem(int AID)
		{
			SchematItem result = null;

			foreach (SchematItem si in this.schematy.Keys)
			{
				if (si.ID == AID)
				{
					result = si;
					break;
				}
			}

			return result;
		}

		public int SchematTyp
		{
			get
			{
				return this.schematTyp;
			}
		}

		public int SchematPodTyp
		{
			get
			{
				return this.schematPodTyp;
			}
		}

		[Localizable(false)]
		protected string SQL
		{
			get
			{
				// Selects only active schemes (SKN_NieAktywny = 0) of this presenter's type and
				// subtype, sorted by symbol. Both numbers are appended to the query as integers.
				return
					"select " +
						"SKN_SKNID, " +
						"SKN_PodTyp, " +
						"SKN_Symbol, " +
						"SKN_Nazwa, " +
						"SKN_Uwagi, " +
						"SKN_Dziennik " +
					"from CDN.SchKsiNag " +
					"where " +
						" SKN_NieAktywny = 0 " +
						" and SKN_Typ = " + this.schematTyp.ToString() +
						" and SKN_PodTyp = " + this.schematPodTyp.ToString() + " " +
					"order by SKN_Symbol asc";
			}
		}

		protected void CreateDictiotary()
		{
			this.schematy = new Dictionary<SchematItem, string>();

			Recordset rs = Context.Data.SqlUtils.GetSqlRecordset(this.SQL, false);

			SchematItem s;

			if (rs.RecordCount != 0)
			{
				this.brakSchematow = false;

				rs.MoveFirst();

				while (!rs.EOF)
				{
					s = new SchematItem(rs);
					// Each key maps to its own symbol, which is the text the view shows for it.
					this.schematy[s] = s.Symbol;

					rs.MoveNext();
				}
			}
			else
			{
				// An empty result still yields one entry, a SchematItem built from no record, so
				// the dictionary is never empty after this method runs.
				this.brakSchematow = true;

				SchematItem schematBrakUstawien = new SchematItem(null);
				this.schematy[schematBrakUstawien] = schematBrakUstawien.Symbol;
			}
		}

		public bool BrakSchematow
		{
			get
			{
				return this.brakSchematow;
			}
		}

		public IDictionary<SchematItem, string> SchematyDictionary
		{
			get
			{
				return this.schematy;
			}
		}

		public void OnSchematChanged(SchematItem AItem)
		{
			// A null selection is stored as well; it makes Ksieguj stop unless schematID is set,
			// and it leaves the view's name and remarks as they were.
			this.schematItem = AItem;

			if (AItem == null)
			{
				return;
			}

			this.View.Nazwa = AItem.Nazwa;
			this.View.Uwagi = AItem.Uwagi;
		}

		public string Database
		{
			get
			{
				return this.session.Login.Firm.Database;
			}
		}

		public object[] SourceDocumentsID
		{
			get
			{
				return this.sourceDocumentsID;
			}
			set
			{
				this.sourceDocumentsID = value;
			}
		}

		public bool Async
		{
			get
			{
			    return this.async;
			}
			set
			{
				this.async = value;
			}
		}

		/// <summary>
		/// Checks run in this order: read-only mode, licence, then at least one source document.
		/// The first failing check shows its message and returns false.
		/// </summary>
		protected bool SprawdzWarunki()
		{
			if (Context.ConfigService.KHReadOnly)
			{
				Context.MessageShower.ShowMessage(
					OptimaMessageId.Gen26036,
					new MessageParameter("Dok1", Resources.SchematLookupViewPresenter_Modul_pracuje_w_trybie_tylko_do_odczytu),
					new MessageParameter("Dok2", Resources.SchematLookupViewPresenter_Aby_wykonac_operacje_nalezy_pobrac_modul_Ksiega_Handlowa));

				return false;
			}

			var var = new[] { Optima.Common.Licensing.License.BookKeeping4, Optima.Common.Licensing.License.TrialWmsAccountingDocuments };
			if (!Context.LicenseManager.HasAnyOfLicense(var))
			{
				Context.MessageShower.ShowMessage(
					OptimaMessageId.Gen26036,
					new MessageParameter("Dok1", Resources.SchematLookupViewPresenter_Modul_Ksiega_Handlowa_jest_nieaktywny),
					new MessageParameter("Dok2", string.Empty));

				return false;
			}

			// Null and empty arrays are both rejected.
			if (this.sourceDocumentsID == null || this.sourceDocumentsID.Count() == 0)
			{
				Context.MessageShower.ShowMessage((OptimaMessageId.Gen26128));
				return false;
			}

			return true;
		}

		public void Ksieguj(IView parentView)
		{
			if (!SprawdzWarunki())
			{
				return;
			}

			// While no scheme object has been created yet, the list is reloaded, so GetSchematItem
			// searches the current rows.
			if (this.schemat == null)
			{
				CreateDictiotary();
			}

			if (this.schematy.Count() == 0)
			{
				throw new OptimaMessageException(OptimaMessageId.Gen26058);
			}

			// A nonzero schematID takes precedence over the view's selection. Otherwise the
			// selected item's ID is copied into schematID, so later calls keep using that scheme
			// even if the selection changes.
			if (this.schematID != 0)
			{
				this.schematItem = GetSchematItem(this.schematID);
			}
			else if (this.schematItem != null)
			{
				this.schematID = this.schematItem.ID;
			}

			if (this.schematItem == null)
			{
				return;
			}

			// An item with ID 0 leaves schemat null, and posting still goes ahead with that item's
			// ID.
			if (this.schematItem.ID != 0)
			{
				this.schemat = this.session.CreateObject("CDN.Schematy", "SkN_SkNID=" + this.schematItem.ID.ToString()) as ISchemat;
			}
			else
			{
				this.schemat = null;
			}

			var log = Context.LogManager.StartProgressEvents();

			this.serwisKsiegowy.OperationType = (int)this.operationType;
			// Start runs inside the progress callback. UnAdviseProgress in the finally block
			// detaches the service from the log even if Start throws.
			log.Advise(
				p =>
				{
					this.serwisKsiegowy.AdviseProgress(log);

					try
					{
						this.Start();
					}
					finally
					{
						this.serwisKsiegowy.UnAdviseProgress();
					}
				});

			Context.LogManager.OpenProgress(log, parentView);
		}

		/// <summary>
		/// Reads one integer field and moves to the next row. At EOF it returns 0 without moving,
		/// which pads the four-ID batches with zeros.
		/// </summary>
		private int GetFieldValue(Recordset rs, string AFieldName)
		{
			int result = 0;

			if (!rs.EOF)
			{
				result = int.Parse(rs.Fields[AFieldName].Value.ToString());
				rs.MoveNext();
			}

			return result;
		}

		private void Start()
		{
			// Rebuilt from the view's current posting-type choices rather than the ones seen at
			// construction.
			this.przetwarzanie = new ParametryKsiegowania(
				this.operationType,
				this.View.ZadekretowaneTyp,
				this.View.NiezadekretowaneTyp,
				this.sourceDocumentsID,
				(TypyDokumentowKsiegowanych.Typ)this.schematTyp,
				this.schematPodTyp,
				this.filtrSQL);

			this.serwisKsiegowy.WillAction(string.Format(Resources.SchematLookupViewPresenter_KSIEGOWANIE_DOKUMENTOW_0_DO_KSIEGOWOSCI_KONTOWEJ, this.przetwarzanie.TypDokumentu));

			if (this.przetwarzanie.StandAloneObject)
			{
				// Stand-alone objects are posted as a single batch. The filter keeps rows matched
				// by SqlIn whose _DekID column is NULL, plus the clause from
				// AddPreDekretPhazeForTrwale. ID 0 means no per-item callback is made.
				string sqlin = "(" + this.przetwarzanie.SqlIn + " ) AND " + this.przetwarzanie.TablePrefix + "_DekID is NULL" + this.przetwarzanie.AddPreDekretPhazeForTrwale();

				this.serwisKsiegowy.DokumentFiltr = sqlin;

				this.PrzetworzDokument(0);
			}
			else
			{
				Recordset rs = Context.Data.SqlUtils.GetSqlRecordset(this.przetwarzanie.Sql, false);

				if (rs.RecordCount != 0)
				{
					rs.MoveFirst();

					while (!rs.EOF)
					{
						// Abort is checked before each row or batch. A nonzero value stops the
						// loop and also skips ActionCompleted.
						if (this.serwisKsiegowy.Abort != 0)
						{
							break;
						}

						if (this.Async == false)
						{
							int id = int.Parse(rs.Fields[this.przetwarzanie.FileldID].Value.ToString());

							// Returns false only for the Gen23104 COM error, which ends the loop;
							// after any other failure the loop moves to the next row.
							if (!this.PrzetworzDokument(id))
							{
								break;
							}

							rs.MoveNext();
						}
						else
						{
							// Each call consumes four rows through GetFieldValue, and its result
							// is ignored. With six rows, the first call gets r1 to r4 and the
							// second gets r5, r6, 0, 0.
							this.PrzetworzDokumentAsync(
								new int[]
								{
									this.GetFieldValue(rs, this.przetwarzanie.FileldID),
									this.GetFieldValue(rs, this.przetwarzanie.FileldID),
									this.GetFieldValue(rs, this.przetwarzanie.FileldID),
									this.GetFieldValue(rs, this.przetwarzanie.FileldID)
								});
						}
					}
				}
			}

			if (this.serwisKsiegowy.Abort == 0)
			{
				this.serwisKsiegowy.ActionCompleted("");
			}
		}

		private bool PrzetworzDokument(long AID)
		{
			bool result = true;

			try
			{
				long cnt = this.serwisKsiegowy.KsiegujDokument(
					this.View.ZadekretowaneTyp,
					this.View.NiezadekretowaneTyp,
					this.dokumentKsiegowany != null ? 1 : 0, 
					this.dokumentKsiegowany,
					this.przetwarzanie.CLSID,
					this.przetwarzanie.FileldID,
					(int)AID,
					this.przetwarzanie.PodTypDokumentu,
					this.schematID,
					this.domyslnaDataKsiegowania.Value);

				// Success means a count of exactly 1. The callback fires only for a real ID, not
				// for the stand-alone batch call made with 0.
				if (cnt == 1)
				{
					if (AID != 0 && this.onItemSuccesfullyProcessedDelegate != null)
					{
						this.onItemSuccesfullyProcessedDelegate.Invoke(AID);
					}
				}
			}
			catch(COMException ex)
			{
				// Gen23104 turns the result into false. Any other COM error, and any other
				// exception caught below, leaves the result true.
				result = ex.ErrorCode != OptimaMessageId.Gen23104.ToErrorCode();
			}
			catch (Exception)
			{
			}

			return result;
		}

		/// <summary>
		/// Reports AID only when every bit of AMaska is set in AResult and AID is nonzero.
		/// </summary>
		private void SprawdziMaska(long AResult, long AMaska, int AID)
		{
			if (((AResult & AMaska) == AMaska) && (AID != 0) && (this.onItemSuccesfullyProcessedDelegate != null))
			{
				this.onItemSuccesfullyProcessedDelegate.Invoke(AID);
			}
		}

		private bool PrzetworzDokumentAsync(int[] AID)
		{
			bool result = true;

			try
			{
				long hres = this.serwisKsiegowy.KsiegujDokumentAsync(
					this.View.ZadekretowaneTyp,
					this.View.NiezadekretowaneTyp,
					this.dokumentKsiegowany != null ? 1 : 0,
					this.dokumentKsiegowany,
					this.przetwarzanie.CLSID,
					this.przetwarzanie.FileldID,
					AID[0],
					AID[1],
					AID[2],
					AID[3],
					this.przetwarzanie.PodTypDokumentu,
					this.schematID,
					this.domyslnaDataKsiegowania.Value);

				// Bits 1, 2, 4 and 8 of the result flag success for the four IDs in order. For
				// example, a result of 5 reports AID[0] and AID[2].
				this.SprawdziMaska(hres, 1, AID[0]);
				this.SprawdziMaska(hres, 2, AID[1]);
				this.SprawdziMaska(hres, 4, AID[2]);
				this.SprawdziMaska(hres, 8, AID[3]);
			}
			catch (COMException ex)
			{
				result = ex.ErrorCode != OptimaMessageId.Gen23104.ToErrorCode();
			}
			catch (Exception)
			{
			}

			return result;
		}
	}
}
