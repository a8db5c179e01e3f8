/*
 * Records the results of VAT-payer and VIES checks for a trading partner as rows of its
 * KntWeryfStatHist collection, and reads the newest such result back with SQL. Rows are keyed by
 * verification type (0 for VAT, 1 for VIES), the database server's current day and the NIP, so a
 * repeat check on the same day overwrites that day's row instead of adding another. Public
 * overloads pass either a loaded IKontrahent or a partner ID to private savers. With an ID the
 * saver opens its own session, loads the partner and saves it; with a passed-in object, saving is
 * left to the caller. When asked, the savers also set the VAT flag on the partner's card.
 */
using CDNBase;
using CDNHeal;
using Optima.Common.Logic.Properties;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using System;
using System.Data;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerVatViesStatusHistorySaver
    {
        #region Fields

        /// <summary>
        /// Source of the sessions the savers open when they are given only a partner ID.
        /// </summary>
        private readonly ILogin _login;
        /// <summary>
        /// Used for the history lookups and for reading the server's current date.
        /// </summary>
        private IDataContext _dataContext;

        #endregion Fields

        #region Lifecycle

        public CustomerVatViesStatusHistorySaver(IDataContext _dataContext,ILogin login)
        {
            this._dataContext = _dataContext; 
            _login = login;
        }

        #endregion Lifecycle

        #region Public Methods

        /// <summary>
        /// Saves a VAT result for the partner with this ID, which is loaded in a session opened and
        /// saved inside the private saver.
        /// </summary>
        public void SaveHistoryItemVat(string _nip, int _kntID, ActiveVATPayerCheckResult _stat, bool _aktualizujKarteKnt = true)
        {
            SaveHistoryItemVat(_nip, null, _kntID, _stat, _aktualizujKarteKnt);
        }
        /// <summary>
        /// A null partner saves nothing. The ID passed on is 0 because the given object is used
        /// directly and nothing is loaded.
        /// </summary>
        public void SaveHistoryItemVat(IKontrahent _kontrahent, ActiveVATPayerCheckResult _stat, bool _aktualizujKarteKnt = true)
        {
            if (_kontrahent != null)
            {
                SaveHistoryItemVat(_kontrahent.Nip, _kontrahent, 0, _stat, _aktualizujKarteKnt);
            }
        }

        /// <summary>
        /// Saves only the VIES history row and never changes the card.
        /// </summary>
        public void SaveHistoryItemVies(string _nip, int _kntID, ActiveVIESPayer _stat)
        {
            SaveHistoryItemVies(_nip, null, _kntID, _stat);
        }
        /// <summary>
        /// Same as the previous overload, but the flag allows the VAT field on the card to be
        /// updated from the VIES result.
        /// </summary>
        public void SaveHistoryItemVies(string _nip, int _kntID, ActiveVIESPayer _stat, bool _aktualizujKarteKnt)
        {
            SaveHistoryItemVies(_nip, null, _kntID, _stat, _aktualizujKarteKnt);
        }

        /// <summary>
        /// Builds a prefixed number such as "PL" + "1234563218", using PL when the partner has no
        /// country set. A null partner saves nothing.
        /// </summary>
        public void SaveHistoryItemVies(IKontrahent _kontrahent, ActiveVIESPayer _stat)
        {
            if (_kontrahent != null)
            {
                string kraj = _kontrahent.NumerNIP.NIPKraj;
                if (String.IsNullOrEmpty(kraj)) kraj = "PL";
                SaveHistoryItemVies(kraj + _kontrahent.Nip, _kontrahent, 0, _stat);
            }
        }

        /// <summary>
        /// A non-empty NIP is saved only when a partner is also given; with a null partner nothing
        /// happens. An empty or null NIP falls back to the partner's own number through the
        /// overload above.
        /// </summary>
        public void SaveHistoryItemVies(string _nip, IKontrahent _kontrahent, ActiveVIESPayer _stat)
        {
            if (!String.IsNullOrEmpty(_nip))
            {
                if (_kontrahent != null)
                {
                    SaveHistoryItemVies(_nip, _kontrahent, 0, _stat);
                }
            }
            else
            {
                SaveHistoryItemVies(_kontrahent, _stat);
            }
        }

        #endregion Public Methods

        #region Private Methods  

        private void SaveHistoryItemVat(string _nip, IKontrahent _kontrahent, int _kntID, ActiveVATPayerCheckResult _stat, bool _aktualizujKarteKnt = true)
        {
            // Only None, Yes, No and Free statuses are recorded. Any other result returns here without
            // writing a history row or touching the partner's card.
            if (_stat != ActiveVATPayerCheckResult.None && _stat != ActiveVATPayerCheckResult.Yes && _stat != ActiveVATPayerCheckResult.No && _stat != ActiveVATPayerCheckResult.Free)
                return;
            // session stays null when the caller supplies the partner, which later decides whether
            // this method saves.
            IKontrahent kontrahent = null;
            IAdoSession session = null;
            if (_kontrahent != null)
            {
                kontrahent = _kontrahent;
            }
            else
            {
                session = _login.CreateSession();
                kontrahent = session.CreateObject("CDN.Kontrahenci",
                    String.Format("Knt_KntID = " + _kntID)) as IKontrahent;
            }

            // Sprawdzamy czy numer NIP sprawdzany jest dla polskiego kontrahenta. I tylko dla takiego aktulizujey VAT
            if (kontrahent != null && !string.IsNullOrEmpty(kontrahent.NumerNIP.NIPKraj) && kontrahent.NumerNIP.NIPKraj != "PL")
                return;

            // Looks for a VAT row already written today for the same NIP, so repeated checks on
            // one day update a single row.
            IKntWeryfStat historyRow = null;
            DateTime data = _Date;
            foreach (IKntWeryfStat r in kontrahent.KntWeryfStatHist)
            {
                if (r.TypWeryfikacji == 0 &&
                    r.Data == data &&
                    r.Nip == _nip)
                {
                    historyRow = r;
                    break;
                }
            }
            if (historyRow == null)
            {
                // A new row gets today's date only here; an existing row keeps its date and has
                // its NIP, type and status overwritten.
                historyRow = kontrahent.KntWeryfStatHist.AddNew(null) as IKntWeryfStat;
                historyRow.Data = data;
            }

            historyRow.Nip = _nip;
            historyRow.TypWeryfikacji = 0;
            historyRow.Status = (int)_stat;

            if (_aktualizujKarteKnt)
            {
                switch (_stat)
                {
                    case ActiveVATPayerCheckResult.Yes:
                        {
                            if (kontrahent.PodatekVAT != 1)
                            {
                                // The final-consumer flag is cleared before the partner is marked
                                // as a VAT payer.
                                if (kontrahent.Finalny != 0)
                                {
                                    kontrahent.Finalny = 0;
                                }

                                kontrahent.PodatekVAT = 1;
                            }

                            break;
                        }
                    case ActiveVATPayerCheckResult.No:
                    case ActiveVATPayerCheckResult.Free:
                        {
                            if (kontrahent.PodatekVAT != 0)
                            {
                                kontrahent.PodatekVAT = 0;
                            }

                            break;
                        }

                    case ActiveVATPayerCheckResult.NIPError:
                        throw new Exception(string.Format(CustomerResources.Kontrahent_błędny_numer_NIP, kontrahent.Akronim));

                    // Because only the statuses listed above pass the first check, this throws for
                    // None when the card update was requested. The history row has already been
                    // changed in memory, and a session opened here is not saved.
                    case ActiveVATPayerCheckResult.None:
                        throw new Exception(string.Format(CustomerResources.Kontrahent_VatVies_Błąd_zgłaszany_przez_serwis_sprawdzający, kontrahent.Akronim));
                }
            }

            // Only a session opened by this method is saved. A caller-supplied partner must be
            // saved by the caller.
            if (session != null)
                session.Save();
        }

        /// <summary>
        /// Finds the newest VAT row for this partner and NIP dated on or before _dt. It returns
        /// true only when that row's date equals _dt exactly, and it moves _dt to the row's date.
        /// For example, if the newest row is two days older than _dt, the result is false and _dt
        /// becomes that older day. With no row, it returns false, result stays None and _dt is
        /// unchanged.
        /// </summary>
        public bool WasCheckedVat(string _nip, int _kntID, ref DateTime _dt, out ActiveVATPayerCheckResult result)
        {
            // Dla polskiego kontrahenta wyszukujemy aktualizację VAT ogólną
            bool res = false;
            result = ActiveVATPayerCheckResult.None;
            // A partner ID of 0 matches rows with a NULL partner ID. Single quotes in the NIP are
            // doubled before it is placed in the SQL text. The NIP is compared as given, with no
            // country prefix added.
            string sql = string.Format("SELECT TOP 1 KWSH_Data, KWSH_Status FROM cdn.KntWeryfStatHist WHERE KWSH_KntID {0} AND KWSH_Nip = '{1}' AND KWSH_Data <= {2} AND KWSH_TypWeryfikacji = {3} ORDER BY KWSH_KntID, KWSH_Data DESC",
                _kntID == 0 ? "Is NULL" : "= " + _kntID.ToString(), _nip?.Replace("'", "''"), _dt.ToSql(_dataContext.ServerType), 0);
            DataTable dt = _dataContext.SqlUtils.GetSqlDataTable(sql, false);
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                DateTime data = Convert.ToDateTime(row["KWSH_Data"]);
                result = (ActiveVATPayerCheckResult)row["KWSH_Status"];

                // Saved rows carry the server date at midnight, so an _dt with a time part never
                // matches exactly.
                res = (data == _dt) ? true : false;
                _dt = data;
            }

            return res;
        }

        /// <summary>
        /// VIES counterpart of the VAT saver, without any card update. It uses type 1 and the
        /// normalized NIP.
        /// </summary>
        private void SaveHistoryItemVies(string _nip, IKontrahent _kontrahent, int _kntID, ActiveVIESPayer _stat)
        {
            IKontrahent kontrahent = null;
            IAdoSession session = null;
            if (_kontrahent != null)
            {
                kontrahent = _kontrahent;
            }
            else
            {
                session = _login.CreateSession();
                kontrahent = session.CreateObject("CDN.Kontrahenci",
                    String.Format("Knt_KntID = " + _kntID)) as IKontrahent;
            }

            // Normalizing here as in WasCheckedVies keeps the stored NIP and the later lookup
            // value identical.
            _nip = AddKraj2Nip(_nip);

            IKntWeryfStat historyRow = null;
            DateTime data = _Date;
            foreach (IKntWeryfStat r in kontrahent.KntWeryfStatHist)
            {
                if (r.TypWeryfikacji == 1 &&
                    r.Data == data &&
                    r.Nip == _nip)
                {
                    historyRow = r;
                    break;
                }
            }
            if (historyRow == null)
            {
                historyRow = kontrahent.KntWeryfStatHist.AddNew(null) as IKntWeryfStat;
                historyRow.Data = data;
            }

            historyRow.Nip = _nip;
            historyRow.TypWeryfikacji = 1;
            historyRow.Status = (int)_stat;

            if (session != null)
                session.Save();
        }

        /// <summary>
        /// Same as the saver above, plus an optional update of PodatekVAT from the VIES result.
        /// Statuses other than Yes and No leave the card unchanged.
        /// </summary>
        private void SaveHistoryItemVies(string _nip, IKontrahent _kontrahent, int _kntID, ActiveVIESPayer _stat, bool _aktualizujKarteKnt)
        {
            IKontrahent kontrahent = null;
            IAdoSession session = null;
            if (_kontrahent != null)
            {
                kontrahent = _kontrahent;
            }
            else
            {
                session = _login.CreateSession();
                kontrahent = session.CreateObject("CDN.Kontrahenci",
                    String.Format("Knt_KntID = " + _kntID)) as IKontrahent;
            }

            _nip = AddKraj2Nip(_nip);

            IKntWeryfStat historyRow = null;
            DateTime data = _Date;
            foreach (IKntWeryfStat r in kontrahent.KntWeryfStatHist)
            {
                if (r.TypWeryfikacji == 1 &&
                    r.Data == data &&
                    r.Nip == _nip)
                {
                    historyRow = r;
                    break;
                }
            }
            if (historyRow == null)
            {
                historyRow = kontrahent.KntWeryfStatHist.AddNew(null) as IKntWeryfStat;
                historyRow.Data = data;
            }

            historyRow.Nip = _nip;
            historyRow.TypWeryfikacji = 1;
            historyRow.Status = (int)_stat;

            if (_aktualizujKarteKnt && kontrahent != null &&
                kontrahent.Export.In(3, 4, 8)) // Aktualizujemy VAT na karcie tylko dla dostawcy, odbiorcy i instytucji
            {
                switch (_stat)
                {
                    case ActiveVIESPayer.Yes:
                        {
                            if (kontrahent.PodatekVAT != 1)
                            {
                                kontrahent.PodatekVAT = 1;
                            }

                            break;
                        }
                    case ActiveVIESPayer.No:
                        {
                            if (kontrahent.PodatekVAT != 0)
                            {
                                kontrahent.PodatekVAT = 0;
                            }

                            break;
                        }
                }
            }

            if (session != null)
                session.Save();
        }

        /// <summary>
        /// Works like WasCheckedVat but for type 1 rows, after normalizing the NIP. With no row
        /// found, result defaults to No.
        /// </summary>
        public bool WasCheckedVies(string _nip, int _kntID, ref DateTime _dt, out ActiveVIESPayer result)
        {
            bool res = false;
            result = ActiveVIESPayer.No;

            _nip = AddKraj2Nip(_nip);

            string sql = string.Format("SELECT TOP 1 KWSH_Data, KWSH_Status FROM cdn.KntWeryfStatHist WHERE KWSH_KntID {0} AND KWSH_Nip = '{1}' AND KWSH_Data <= {2} AND KWSH_TypWeryfikacji = {3} ORDER BY KWSH_KntID, KWSH_Data DESC",
                _kntID == 0 ? "Is NULL" : "= " + _kntID.ToString(), _nip?.Replace("'", "''"), _dt.ToSql(_dataContext.ServerType), 1);
            DataTable dt = _dataContext.SqlUtils.GetSqlDataTable(sql, false);
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                DateTime data = Convert.ToDateTime(row["KWSH_Data"]);
                result = (ActiveVIESPayer)row["KWSH_Status"];

                res = (data == _dt) ? true : false;
                _dt = data;
            }

            return res;
        }

        /// <summary>
        /// Removes dashes and adds "PL" when the number starts with a digit. For example,
        /// "123-456-32-18" becomes "PL1234563218", while "DE123" stays unchanged and an empty
        /// string is returned empty.
        /// </summary>
        private string AddKraj2Nip(string _nip)
        {
            if (_nip == null)
                return null;
            string nip = _nip.Replace("-", "");
            if (nip.Length >= 1 && nip.Substring(0, 1).IsNumeric())
            {
                nip = "PL" + nip;
            }
            return nip;
        }

        /// <summary>
        /// The database server's current day with the time cut off. Each read runs a query, and
        /// each saver reads it once.
        /// </summary>
        private DateTime _Date
        {
            get
            {
                return _dataContext.SqlUtils.GetSqlDateTime("SELECT GETDATE()", false).Date;
            }
        }

        #endregion Private Methods  
    }
}
