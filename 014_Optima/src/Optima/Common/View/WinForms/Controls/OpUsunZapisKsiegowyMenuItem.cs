/*
 * Menu item for a list control that deletes accounting entries linked to the list's current row or
 * to its selected rows. Before the list's popup menu opens, SetMenuStateBeforePopup sets Visible
 * and Enabled from the live RodzajKsi value, the DisableIn flags and a read-only/license flag
 * worked out once in the constructor. A click deletes the current row directly when nothing is
 * selected. Otherwise, after confirmation, LogOpen, LogRun and LogClose run LogDelete inside a
 * progress log. Both paths end in DeleteRecord, which reads id columns named Prefix plus "_" plus
 * a part name and passes the shared log field to UsunZapisKsiegowy.
 */
using DevExpress.Utils.Menu;
using CDNBase;
using Optima.Common.Help;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Dialogs;
using Optima.Common.View.WinForms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using License = Optima.Common.Licensing.License;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpUsunZapisKsiegowyMenuItem : DXMenuItem
    {
        /// <summary>
        /// Mode value read once from configuration at construction. CheckDocExist,
        /// GetDocumentNumber, GetDocID and the id substitution in DeleteRecord use it, while the
        /// popup logic and CheckDocRozliczenieBlock read Ksiegowosc.RodzajKsi live on each call.
        /// </summary>
        private int _rodzajKsiegowosci;
        /// <summary>
        /// When true, the item is hidden in modes 1 to 3 whatever the DisableIn flags say; computed
        /// once in the constructor.
        /// </summary>
        private bool _disableEditInModBI = false;
        /// <summary>
        /// Log of the batch path: it is non-null only between LogOpen and LogClose, and
        /// DeleteRecord uses its being null to tell a single-row delete from a batch one.
        /// </summary>
        private ILog log = null;
        /// <summary>
        /// Number of levels opened by LogOpenLevel and not yet closed by LogCloseLevel; LogOpen
        /// resets it.
        /// </summary>
        private int nLevel = 0;
        private OptimaContext _context = null;

        /// <summary>
        /// Default column suffixes; the full column name is Prefix plus "_" plus the suffix, see
        /// DekIdFieldName.
        /// </summary>
        [Localizable(false)]
        private string _dekIdFieldPartName = "DekID";

        [Localizable(false)]
        private string _kprIdFieldPartName = "KPRID";

        [Localizable(false)]
        private string _rycIdFieldPartName = "RycID";

        /// <summary>
        /// Per-mode switches set by the host: DisableInRy applies when RodzajKsi is 1, DisableInKP
        /// when it is 2 and DisableInKH when it is 3.
        /// </summary>
        private bool _disableInKH = false;

        private bool _disableInKP = false;

        private bool _disableInRy = false;

        public OpUsunZapisKsiegowyMenuItem(OptimaContext Context)
        {
            _context = Context;
            // Cached here, so later changes to this configuration value are not seen by the
            // methods that use the field.
            this._rodzajKsiegowosci = _context.ConfigAccess.GetIntValue("RodzajKsiegowosci");
            // Precedence groups this as: read-only login, or analysis-only license, or (mode is
            // not 3 and the OptimaCommonKsiegowoscMod license is missing), or (mode is 3 and
            // neither the ModBI nor the ModRK license is held). For example, mode 2 without the
            // Mod license gives true. Mode 3 with the ModRK license gives false when the first two
            // conditions are false.
            this._disableEditInModBI = OptimaContext.Instance.LoginData.ReadOnlyMode
                || OptimaContext.Instance.LicenseManager.OnlyAnalysisLicense
                || !(OptimaContext.Instance.Ksiegowosc.RodzajKsi == 3
                    || OptimaContext.Instance.LicenseManager.HasLicense(License.OptimaCommonKsiegowoscMod))
                    || OptimaContext.Instance.Ksiegowosc.RodzajKsi == 3
                        && !OptimaContext.Instance.LicenseManager.HasAnyOfLicense(License.OptimaCommonKsiegowoscMagazynModBI, License.OptimaCommonKsiegowoscMagazynModRK);

            // Clicks go through OnUsunZapisKsiegowyItemClick; the caption comes from the
            // resources.
            this.Click += this.OnUsunZapisKsiegowyItemClick;
            this.Caption = Properties.Resources.OpUsunZapisKsiegowyMenuItem_Usun_zapisy_ksiegowe;
        }

        public bool DisableInKH { get => _disableInKH; set => _disableInKH = value; }
        public bool DisableInKP { get => _disableInKP; set => _disableInKP = value; }
        public bool DisableInRy { get => _disableInRy; set => _disableInRy = value; }

        /// <summary>
        /// With Prefix "VaN" and the default parts these give "VaN_DekID", "VaN_KPRID" and
        /// "VaN_RycID". A null Prefix yields names that start with "_".
        /// </summary>
        public string DekIdFieldName => this.Prefix + "_" + this._dekIdFieldPartName;
        public string KprIdFieldName => this.Prefix + "_" + this._kprIdFieldPartName;
        public string RycIdFieldName => this.Prefix + "_" + this._rycIdFieldPartName;
        #region Properties

        [Category("Data")]
        [Description("Sufix kolumny z kluczem do CDN.DekretyNag. Jeśli nazwa kolumny to VaN_DekId należy podać DekId")]
        [Browsable(true)]
        public string DeNFieldPartName { get { return this._dekIdFieldPartName; } set { this._dekIdFieldPartName = value; } }

        [Description("Sufix kolumny z kluczem do CDN.ZapisyKPR. Jeśli nazwa kolumny to VaN_KPRId należy podać KPRId")]
        [Browsable(true)]
        [Category("Data")]
        public string KprFieldPartName { get { return this._kprIdFieldPartName; } set { this._kprIdFieldPartName = value; } }

        [Browsable(true)]
        [Description("Sufix kolumny z kluczem do CDN.Ryczalt. Jeśli nazwa kolumny to VaN_RycId należy podać RycId")]
        [Category("Data")]
        public string RycFieldPartName { get { return this._rycIdFieldPartName; } set { this._rycIdFieldPartName = value; } }

        string sPrefix;

        [Description("Prefix tabeli (bez '_') - np. VaN")]
        [Category("Data")]
        [Browsable(true)]
        public string Prefix { get => sPrefix; set => sPrefix = value; }

        private IListControl _list = null;

        [Description("Lista na której jest wywoływane usuwanie")]
        [Category("Data")]
        [Browsable(true)]
        public IListControl List
        {
            get
            {
                return _list;
            }

            set
            {
                // Unhooks the previous list so that its popups no longer update this item.
                if (_list != null)
                    _list.BeforePopupMenu -= SetMenuStateBeforePopup;

                _list = value;
                // From now on every popup of this list recalculates Visible and Enabled.
                _list.BeforePopupMenu += new EventHandler<MenuEventArgs>(SetMenuStateBeforePopup);
            }
        }

        /// <summary>
        /// Runs before each popup of the list and decides visibility by mode first. With more than
        /// one selected row, Enabled follows the same mode flags. Otherwise the item is enabled
        /// only when the current row has a non-null id in the column for the live mode and
        /// CheckDocExist finds that record.
        /// </summary>
        private void SetMenuStateBeforePopup(object sender, MenuEventArgs e)
        {
            bool visible = true;
            // Modes other than 1, 2 and 3 leave visible true.
            switch (OptimaContext.Instance.Ksiegowosc.RodzajKsi)
            {
                case 1:
                    visible = !_disableInRy && !this._disableEditInModBI;
                    break;
                case 2:
                    visible = !this.DisableInKP && !this._disableEditInModBI;
                    break;
                case 3:
                    visible = !this.DisableInKH && !this._disableEditInModBI;
                    break;
                default:
                    break;
            }
            if (!visible)
            {
                this.Visible = false;
                return;
            }

            // More than one selected row is enabled without any database check; each row is
            // checked later in LogDelete.
            if (_list.SelectedItemCount > 1)
            {
                this.Enabled = true;
                switch (OptimaContext.Instance.Ksiegowosc.RodzajKsi)
                {
                    case 1:
                        this.Enabled = !_disableInRy && !this._disableEditInModBI;
                        break;
                    case 2:
                        this.Enabled = !this.DisableInKP && !this._disableEditInModBI;
                        break;
                    case 3:
                        this.Enabled = !this.DisableInKH && !this._disableEditInModBI;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Zero or one selected row: the item stays disabled unless the current row's
                // record is found.
                this.Enabled = false;
                if (_list.CurrentItem != null && !_disableEditInModBI)
                {
                    string dekIdrycIdkprIdFieldName = "";
                    // Expects the list's items to be DataRow objects.
                    DataRow row = (DataRow) _list.CurrentItem;
                    switch (OptimaContext.Instance.Ksiegowosc.RodzajKsi)
                    {
                        case 1:
                            dekIdrycIdkprIdFieldName = RycIdFieldName;
                            break;
                        case 2:
                            dekIdrycIdkprIdFieldName = this.KprIdFieldName;
                            break;
                        case 3:
                            dekIdrycIdkprIdFieldName = this.DekIdFieldName;
                            break;
                        default:
                            break;
                    }
                    // For an unknown mode the field name stays empty, no such column is found, and
                    // the item stays disabled.
                    if (row.Table.Columns[dekIdrycIdkprIdFieldName] != null && row[dekIdrycIdkprIdFieldName] != DBNull.Value)
                    {
                        this.Enabled = this.CheckDocEditAllowed(row[dekIdrycIdkprIdFieldName]);
                    }
                }
            }
        }

        /// <summary>
        /// Sprawdza czy na wprowadzonym dekrecie nie stoi znacznik rozliczenia
        /// </summary>
        /// <param name="kprID"></param>
        /// <param name="rycID"></param>
        /// <returns></returns>
        private bool CheckDocRozliczenieBlock(int kprID, int rycID)
        {
            // Mode 3 always returns false here.
            if (OptimaContext.Instance.Ksiegowosc.RodzajKsi == 3) return false;

            // The live mode picks the id and the table: mode 1 uses rycID with cdn.Ryczalt, and
            // any other mode uses kprID with cdn.ZapisyKPR.
            int id = OptimaContext.Instance.Ksiegowosc.RodzajKsi == 1 ? rycID : kprID;
            string tablePrefix = OptimaContext.Instance.Ksiegowosc.RodzajKsi == 1 ? "RYC" : "KPR";
            string tableName = OptimaContext.Instance.Ksiegowosc.RodzajKsi == 1 ? "Ryczalt" : "ZapisyKPR";
            // Example: mode 2 with kprID 42 tests cdn.ZapisyKPR for a row with KPR_Zrodlo=15 and
            // KPR_KPRId = 42, and the method returns true when one exists.
            string query = string.Format("if exists(select * from cdn.{0} where {1}_Zrodlo=15 and {2}_{3}Id = {4}) select 1; else select 0", tableName, tablePrefix, tablePrefix, tablePrefix, id);
            bool result = Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSqlScalar(query, false)) != 0;
            return result;
        }

        /// <summary>
        /// Reads the document id from column Prefix + "_" + X + "Id". X is the prefix itself, or
        /// "VAN" when the prefix is TRN in any case, so "TRN" gives "TRN_VANId" and "BRK" gives
        /// "BRK_BRKId". A missing column or DBNull gives 0.
        /// </summary>
        private int GetDokumentId(DataRow row)
        {
            int docId = 0;
            var docIdColName = this.Prefix.ToUpper() == "TRN" ? "VAN" : this.Prefix;
            string dokumentFieldNamePrefix = this.Prefix + "_" + docIdColName + "Id";
            if (row.Table.Columns[dokumentFieldNamePrefix] != null) 
                docId = row[dokumentFieldNamePrefix] == DBNull.Value ? 0 : Convert.ToInt32(row[dokumentFieldNamePrefix]);
            return docId;
        }

        /// <summary>
        /// Returns the ids that DeleteRecord passes one by one to UsunZapisKsiegowy. The list is
        /// empty when CheckDocRozliczenieBlock is false. For prefixes other than VAN, EDN, BRK and
        /// TRN it holds the row's own ryc or kpr id. Otherwise it holds every non-null KPR or RYC
        /// id in cdn.KasaPit that points to the row's document.
        /// </summary>
        private IList<int> GetListOfRes(int kprID, int rycID, DataRow row)
        {
            IList<int> results = new List<int>();
            bool blockResult = this.CheckDocRozliczenieBlock(kprID, rycID);
            if (!blockResult) return results;

            // The prefix comparison ignores case.
            if (this.Prefix.ToUpper() != "VAN" && this.Prefix.ToUpper() != "EDN" && this.Prefix.ToUpper() != "BRK" && this.Prefix.ToUpper() != "TRN")
            {
                int id = OptimaContext.Instance.Ksiegowosc.RodzajKsi == 1 ? rycID : kprID;
                results.Add(id);
                return results;
            }
            var docIdColName = this.Prefix.ToUpper() == "TRN" ? "VAN" : this.Prefix;
            string tablePrefix = OptimaContext.Instance.Ksiegowosc.RodzajKsi == 1 ? "RYC" : "KPR";
            // Example: prefix BRK, mode 2 and document id 7 select KPt_KPRID where KPt_KPRID is
            // not null and KPt_BRKId = 7.
            string query =
                $@"select 
	                    KPt_{tablePrefix}ID 
	                from 
	                    cdn.KasaPit 
	                where 
	                    KPt_{tablePrefix}ID is not null 
                        and KPt_{docIdColName}Id = {GetDokumentId(row)}";

            results = OptimaContext.Instance.Data.SqlUtils.GetListOfInt(query);
            return results;
        }

        private void OnUsunZapisKsiegowyItemClick(object sender, EventArgs e)
        {
            // Clearing the log makes DeleteRecord treat the single-row path as DbView;
            // DeleteSelectedItems opens its own log.
            log = null;
            OptimaContext.Instance.Ksiegowosc.ResetFlagUsuwanieRozliczen();
            // No selection deletes the current row. Any selection, even a single row, goes through
            // the confirmed batch path.
            if (_list.SelectedItemCount == 0)
                DeleteCurrentItem();
            else 
            {
                DeleteSelectedItems();
            }
            // Refreshes the list data after either path has run.
            _list.RefreshData(true);
        }

        /// <summary>
        /// Sprawdza czy wprowadzony dokument istnieje w systemie
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Localizable(false)]
        private bool CheckDocExist(int id)
        {
            bool result = false;
            string query = "";
            // Uses the cached mode; for an unknown mode no query runs and the result is false.
            switch (_rodzajKsiegowosci)
            {
                case 1:
                    query = "if exists(select * from cdn.Ryczalt where RYC_RycID = " + id.ToString() + ") select 1; else select 0";
                    break;
                case 2:
                    query = "if exists(select * from CDN.ZapisyKPR where KPR_KPRID = " + id.ToString() + ") select 1; else select 0";
                    break;
                case 3:
                    query = "if exists(select * from CDN.DekretyNag where DeN_DeNId = " + id.ToString() + ") select 1; else select 0";
                    break;
                default:
                    break;
            }
            if (query.Length > 0)
            {
                result = Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSqlScalar(query, false)) != 0;
            }
            return result;
        }

        [Localizable(false)]
        private bool CheckDocEditAllowed(object val)
        {
            // An empty id means there is no record to check, so the entry cannot be removed.
            if (val == null || val == DBNull.Value) return false;

            int id = Convert.ToInt32(val);

            return this.CheckDocExist(id);
        }

        [Localizable(false)]
        private string GetDocumentNumber(int id)
        {
            string documentNumber = "";
            string query = "";
            // Unknown modes return an empty string without querying. Otherwise the scalar is
            // turned into text for the log level title.
            switch (_rodzajKsiegowosci)
            {
                case 1:
                    query = "select RYC_Dokument as Dokument  from cdn.Ryczalt where RYC_RycID = " + id.ToString();
                    break;
                case 2:
                    query = "select KPR_Dokument as Dokument  from CDN.ZapisyKPR where KPR_KPRID = " + id.ToString();
                    break;
                case 3:
                    query = "select DeN_Dokument as Dokument from CDN.DekretyNag where DeN_DeNId = " + id.ToString();
                    break;
                default:
                    break;
            }
            if (query.Length > 0)
            {
                documentNumber = OptimaContext.Instance.Data.SqlUtils.GetSqlScalar(query, false).ToString();
            }

            return documentNumber;
        }

        /// <summary>
        /// Usuwanie bieżącego rekordu
        /// </summary>
        private void DeleteCurrentItem()
        {
            // A current item that is missing or is not a DataRow does nothing.
            DataRow currentRow = this.List.CurrentItem as DataRow;
            if (currentRow != null)
            {
                DeleteRecord(currentRow);
            }
        }

        private void DeleteRecord(DataRow currentRow)
        {
            if (currentRow != null)
            {
                int dekId = 0;
                int kprId = 0;
                int rycId = 0;

                // Each id column is optional; a missing column or DBNull leaves that id at 0.
                if (currentRow.Table.Columns[DekIdFieldName] != null)
                    dekId = currentRow[DekIdFieldName] == DBNull.Value ? 0 : Convert.ToInt32(currentRow[DekIdFieldName]);
                if (currentRow.Table.Columns[KprIdFieldName] != null)
                    kprId = currentRow[KprIdFieldName] == DBNull.Value ? 0 : Convert.ToInt32(currentRow[KprIdFieldName]);
                if (currentRow.Table.Columns[RycIdFieldName] != null)
                    rycId = currentRow[RycIdFieldName] == DBNull.Value ? 0 : Convert.ToInt32(currentRow[RycIdFieldName]);

                // DbView is true only on the single-row path, where the click handler has cleared
                // the log.
                bool DbView = log == null;
                // A prefix of BRK, in any case, sets the ignoreRef argument.
                bool ignoreRef = this.Prefix.ToUpper() == "BRK";

                // Blocked entries are removed through the id list from GetListOfRes instead of
                // through the row's own ids.
                if (CheckDocRozliczenieBlock(kprId, rycId))
                {
                    IList<int> resEnumerator = GetListOfRes(kprId, rycId, currentRow);

                    int iter = 0;
                    foreach (var docRes in resEnumerator)
                    {
                        // The cached mode decides which id each list entry replaces, and dekId is
                        // passed as 0.
                        if (_rodzajKsiegowosci == 1)
                            rycId = docRes;
                        else
                            kprId = docRes;

                        // Example: the list {5, 9} in mode 2 with no log calls UsunZapisKsiegowy
                        // with kprId 5 and DbView true, then with kprId 9 and DbView false. Only
                        // the first call gets DbView, and an empty list deletes nothing.
                        OptimaContext.Instance.Ksiegowosc.UsunZapisKsiegowy(0, 0, kprId, rycId, DbView && iter == 0, log, ignoreRef);
                        iter++;
                    }
                }
                else
                    OptimaContext.Instance.Ksiegowosc.UsunZapisKsiegowy(dekId, 0, kprId, rycId, DbView, log, ignoreRef);
            }
        }

        /// <summary>
        /// Picks the id for the cached mode only. A null row, a missing column, DBNull or an
        /// unknown mode gives 0.
        /// </summary>
        private int GetDocID(DataRow currentRow)
        {
            int docId = 0;
            if (currentRow != null)
            {
                switch (_rodzajKsiegowosci)
                {
                    case 1:
                        if (currentRow.Table.Columns[RycIdFieldName] != null)
                            docId = currentRow[RycIdFieldName] == DBNull.Value ? 0 : Convert.ToInt32(currentRow[RycIdFieldName]);
                        break;
                    case 2:
                        if (currentRow.Table.Columns[KprIdFieldName] != null)
                            docId = currentRow[KprIdFieldName] == DBNull.Value ? 0 : Convert.ToInt32(currentRow[KprIdFieldName]);
                        break;
                    case 3:
                        if (currentRow.Table.Columns[DekIdFieldName] != null)
                            docId = currentRow[DekIdFieldName] == DBNull.Value ? 0 : Convert.ToInt32(currentRow[DekIdFieldName]);
                        break;
                    default:
                        break;
                }
            }
            return docId;
        }

        /// <summary>
        /// Usuwanie serii zaznaczonych rekordo
        /// </summary>
        private void DeleteSelectedItems()
        {
            // Answering No ends here, before any log is opened.
            if (_context.MessageShower.ShowMessage(OptimaMessageId.Pyt_UsunZapisyKsiegowe) == ViewResult.No) return;

            // Order matters: LogOpen creates the log that LogRun needs, since LogRun returns at
            // once when log is null. LogClose then stops the log and clears the field.
            LogOpen();
            LogRun();
            LogClose();
        }

        #endregion

        #region sekcja dziennika

        /// <summary>
        /// Returns true when the logged-in operator's BlokadaSeryjnegoUsuwania parameter is
        /// nonzero. Without access or login info it returns false.
        /// </summary>
        private bool ManyItemsDeletionBlocked()
        {
            var ctx = OptimaContext.Instance;
            if (ctx.OptimaAccess != null && ctx.OptimaAccess.LoginInfo != null)
            {
                // Expects OperatorParam to implement IParametryOperatora.
                var operatorParams = (IParametryOperatora)ctx.OptimaAccess.LoginInfo.OperatorParam;
                return operatorParams.BlokadaSeryjnegoUsuwania != 0;
            }

            return false;
        }

        /// <summary>
        /// Writes the blocking message as an error to the log; LogDelete calls it while the log set
        /// by LogOpen is open.
        /// </summary>
        protected virtual void OnManyItemsDeletionBlocked()
        {
            var msg = _context.MessageManager.GetMessage(OptimaMessageId.Inf_NieMozliwoscUsuniecia_Ksie_Blokada);
            log.Append(EventType.Error, msg.MessageText);
        }

        /// <summary>
        /// Obsługa błędów asynchronicznych
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OpenWaitErrorHandling(object sender, AdviseExceptionEventArgs e)
        {
            // Handler for exceptions raised in the log's work; without a context the exception is
            // left unhandled.
            if (_context == null) return;

            // Shows the exception text as an error message and marks the exception as handled.
            _context.MessageShower.ShowMessage(MessageType.Error, e.Exception.Message);
            e.Handled = true;
        }

        /// <summary>
        /// Uruchamianie logu - usuwanie znaczników rozliczeń w dokumentach
        /// </summary>
        public void LogOpen()
        {
            // No context means no log, and LogRun and LogClose then do nothing.
            if (_context == null) return;

            // Level counting starts afresh for this run.
            this.nLevel = 0;

            string msg = Properties.Resources.OpUsunZapisKsiegowyMenuItem_Usuwanie_dekretow;
            log = _context.LogManager.Start(msg);
            // AllowStop lets the user request a stop, which LogDelete checks before each row
            // through LogUserStoped.
            log.AllowStop = true;
            // Exceptions in the log's work are shown as messages by OpenWaitErrorHandling.
            log.AdviseException += OpenWaitErrorHandling;
        }

        /// <summary>
        /// Zamknięcia logu - znaczniki rozliczeń w dokumentach zostały usunięte
        /// </summary>
        public void LogClose()
        {
            if (log == null) return;

            // Advances the large progress, closes a level and stops the log. Clearing the field
            // returns later single-row deletes to DbView mode.
            log.LargeProgress.Progress();
            log.CloseLevel();
            log.Stop();
            this.log = null;
        }

        /// <summary>
        /// Dopisywanie informacji do logu
        /// </summary>
        /// <param name="messageType">typ inforamcji</param>
        /// <param name="message">treść informacji</param>
        public void MessageLog(MessageType messageType, string message)
        {
            if (log == null) return;

            EventType type;

            // Any other message type is logged as an error.
            switch (messageType)
            {
                case MessageType.Error:
                    type = EventType.Error;
                    break;
                case MessageType.Info:
                    type = EventType.Information;
                    break;
                case MessageType.Warning:
                    type = EventType.Warning;
                    break;
                default:
                    type = EventType.Error;
                    break;
            }

            log.Append(type, message);
        }

        /// <summary>
        /// Czy wywołano przerwanie procesu przez użytkownika
        /// </summary>
        public bool LogUserStoped()
        {
            // Without a log there is nothing to stop, so the result is false.
            if (log == null) return false;
            return log.StopRequested;
        }

        /// <summary>
        /// Otwieranie poziomu w logu
        /// </summary>
        /// <param name="dokument">Numer dokumentu</param>
        public void LogOpenLevel(string dokument)
        {
            if (log == null) return;

            // The document number fills the resource's placeholder, and each opened level is
            // counted in nLevel.
            string msg = string.Format(Properties.Resources.OpUsunZapisKsiegowyMenuItem_Usuwam_zapis_ksiegowy_0, dokument);
            log.OpenLevel(msg);
            nLevel++;
        }

        /// <summary>
        /// Zamykanie poziomu w logu
        /// </summary>
        public void LogCloseLevel()
        {
            if (log == null) return;

            // Closes no more levels than LogOpenLevel has opened since LogOpen.
            if (nLevel != 0)
            {
                nLevel--;
                log.CloseLevel();
            }
        }

        /// <summary>
        /// Uruchomienie Modułu Log
        /// </summary>
        public void LogRun()
        {
            if (log == null) return;

            // Registers LogDelete as the work of this log, then opens its progress view.
            log.Advise(LogDelete);

            _context.LogManager.OpenProgress(log, null);
        }

        /// <summary>
        /// Usuwanie zapisów księgowych zaznaczonych rekordów w logu
        /// </summary>
        /// <param name="Log"></param>
        protected void LogDelete(ILog Log)
        {
            // When serial deletion is blocked for the operator, only the message is logged and no
            // row is removed.
            if (ManyItemsDeletionBlocked())
            {
                this.OnManyItemsDeletionBlocked();
            }
            else
            {
                // Rows are processed in the order the selection enumerates.
                var _selectedItemsColl = _list.GetSelectedItems();

                foreach (var item in _selectedItemsColl)
                {
                    // A stop requested by the user ends the loop before the next row.
                    if (this.LogUserStoped()) return;

                    // Items that do not map to a DataRow are skipped.
                    var selDataRow = this.List.GetItem(item) as DataRow;

                    if (selDataRow == null)
                    {
                        continue;
                    }

                    var docId = this.GetDocID(selDataRow);

                    // Rows whose entry for the cached mode is not found in the database are
                    // skipped without a log entry.
                    if (!this.CheckDocExist(docId))
                    {
                        continue;
                    }

                    try
                    {
                        // Each row gets its own log level, titled with the document number.
                        string docNumber = this.GetDocumentNumber(docId);
                        this.LogOpenLevel(docNumber);
                        if (selDataRow != null)
                            this.DeleteRecord(selDataRow);
                        this.LogCloseLevel();
                    }
                    catch (Exception ex)
                    {
                        // A failure is written to the log as an error, and the loop continues with
                        // the next row.
                        this.MessageLog(MessageType.Error, ex.Message);
                    }
                }
            }
        }
        #endregion
    }
}
