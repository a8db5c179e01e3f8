/*
 * Resolves, changes and stores print settings through OptimaContext's configuration and company
 * connections. It releases a print's edit mark and passes default-print changes to
 * SetDefaultPrint. It finds the default print for a procedure and context through printCache and a
 * prioritised query on cdn.WdrDomyslne. It writes a print's selections and queue rows into
 * cdn.RptZaznaczenia2 and cdn.RptKolejka2 under the print's GUIDs, and hands those GUIDs to
 * OptimaContext for cleanup. The remaining methods read GenRap print lists, connected sets and
 * name-search results, and bulk-update the auto condition on sets and prints, while the default
 * lookup depends on the shared currentOperatorId field.
 */
using log4net;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Optima.Common.Logic.Wydruki
{
    public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
    {
        #region IRepozytoriumWydrukow Members

        /// <summary>
        /// Clears the edit mark (WdPW_Edycja) on the row linking this print to its set, then reads
        /// the mark back. Returns true only when the mark is now empty; otherwise returns false
        /// with Oper holding the stored value. A non-admin can clear only a mark equal to their own
        /// value, so another operator's mark survives and yields false, while an admin clears it
        /// whoever set it. If no matching row exists, Oper stays String.Empty and the result is
        /// true.
        /// </summary>
        [Localizable(false)]
        public bool ZwolnijEdycjeWarunkuWydruku(PodlaczenieWydruku podlaczenieWydruku, out string Oper)
        {
            // Starts empty so that a missing connection row leaves the method returning true.
            Oper = String.Empty;
            // Value compared with WdPW_Edycja in the non-admin update, built by GetUserString from
            // the logged-in operator's id.
            string opTab = GetUserString(OptimaContext.Instance.LoginData.OperatorId);

            using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cn.CreateCommand();

                // Default update: the extra WdPW_Edycja condition makes it a no-op when the mark
                // belongs to someone else. The row is keyed by the print's standard flag (as 1 or
                // 0), the set ID and the print ID.
                cmd.CommandText = @"UPDATE CDN.WdrPodlaczeniaWydrukow SET WdPW_Edycja = Null " +
                    @"WHERE WdPW_Standardowy = " + (podlaczenieWydruku.Wydruk.Standardowy ? "1" : "0") + @" AND " +
                    @"WdPW_WdZID = " + podlaczenieWydruku.Zestaw.ID + @" AND " +
                    @"WdPW_WdrID = " + podlaczenieWydruku.Wydruk.ID + @" AND " +
                    @"WdPW_Edycja = " + opTab.ToSql();

                //is Optima Operator (ADMIN) try release warunek auto for another operators
                if (OptimaContext.Instance.LoginData.IsAdmin)
                    cmd.CommandText = @"UPDATE CDN.WdrPodlaczeniaWydrukow SET WdPW_Edycja = Null " +
                       @"WHERE WdPW_Standardowy = " + (podlaczenieWydruku.Wydruk.Standardowy ? "1" : "0") + @" AND " +
                       @"WdPW_WdZID = " + podlaczenieWydruku.Zestaw.ID + @" AND " +
                       @"WdPW_WdrID = " + podlaczenieWydruku.Wydruk.ID;


                // Runs whichever of the two updates was chosen above; for an admin the
                // unrestricted version has replaced the operator-restricted one.
                cmd.ExecuteNonQuery();

                cmd = cn.CreateCommand();
                // Reads the mark back on a new command to find out whether the update actually
                // cleared it.
                cmd.CommandText = @"SELECT WdPW_Edycja FROM CDN.WdrPodlaczeniaWydrukow " +
                    @"WHERE WdPW_Standardowy = " + (podlaczenieWydruku.Wydruk.Standardowy ? "1" : "0") + @" AND " +
                    @"WdPW_WdZID = " + podlaczenieWydruku.Zestaw.ID + @" AND " +
                    @"WdPW_WdrID = " + podlaczenieWydruku.Wydruk.ID;

                cmd.ExecuteScalar();

                // Only the first row is examined; a NULL column sets Oper to null, any other value
                // to its string form.
                IDataReader r = cmd.ExecuteReader();
                if (r.Read())
                {
                    if (r["WdPW_Edycja"].Equals(DBNull.Value))
                        Oper = null;
                    else
                        Oper = r["WdPW_Edycja"].ToString();
                }
                cn.Close();
            }

            // Null or empty means the mark is gone; a remaining value means another operator still
            // holds the row.
            if (!String.IsNullOrEmpty(Oper))
                return false;

            return true;
        }

        /// <summary>
        /// Passes the set, print and operator straight to ToggleOperatorExclusion, which does the
        /// work.
        /// </summary>
        public void PrzestawDostepnoscWydrukuDlaOperatora(ZestawWydrukow zestaw, Wydruk wydruk, int opeID)
        {
            ToggleOperatorExclusion(zestaw, wydruk, opeID);
        }

        /// <summary>
        /// The default-setting methods here all end in SetDefaultPrint and differ only in the
        /// operator id: the one given, currentOperatorId, or 0 for the general entry.
        /// </summary>
        public void PrzestawDomyslnoscPodlaczeniaWydrukuDlaOperatora(PodlaczenieZestawuWydrukow podlaczenieZestawu, PodlaczenieWydruku podlaczenieWydruku, int opeID)
        {
            SetDefaultPrint(podlaczenieZestawu, podlaczenieWydruku, opeID);
        }
        public void PrzestawDomyslnoscPodlaczeniaWydrukuDlaBiezacegoOperatora(PodlaczenieZestawuWydrukow podlaczenieZestawu, PodlaczenieWydruku podlaczenieWydruku)
        {
            SetDefaultPrint(podlaczenieZestawu, podlaczenieWydruku, currentOperatorId);
        }
        public void PrzestawDomyslnoscPodlaczeniaWydrukuDlaOgolnegoOperatora(PodlaczenieZestawuWydrukow podlaczenieZestawu, PodlaczenieWydruku podlaczenieWydruku)
        {
            SetDefaultPrint(podlaczenieZestawu, podlaczenieWydruku, 0);
        }
        /// <summary>
        /// Same as the general-operator variant: the default is written for operator 0.
        /// </summary>
        public void PrzestawDomyslnoscPodlaczeniaWydruku(PodlaczenieZestawuWydrukow podlaczenieZestawu, PodlaczenieWydruku podlaczenieWydruku)
        {
            PrzestawDomyslnoscPodlaczeniaWydrukuDlaOgolnegoOperatora(podlaczenieZestawu, podlaczenieWydruku);
        }

        /// <summary>
        /// Resolves the default print as seen by operator 0 only. When defaultLookupEnabled is
        /// false it returns not standard, set 0 and print 0 without touching the database.
        /// Otherwise it sets currentOperatorId to 0 for one call, so PobierzIDDomyslnegoWydruku
        /// skips its cache shortcut and both halves of each query pair look at operator 0. It
        /// restores the saved id whether the call returns or throws.
        /// </summary>
        public void PobierzIDDomyslnegoWydrukuOpe0(ProcedureId procID, int kontID, RodzajWydruku rodzajWydruku, out bool domyslnyStandardowy, out int domyslnyZestawID, out int domyslnyWydrukID)
        {
            if (!this.defaultLookupEnabled)
            {
                domyslnyStandardowy = false;
                domyslnyZestawID = 0;
                domyslnyWydrukID = 0;
                return;
            }

            // PobierzIDDomyslnegoWydruku reads currentOperatorId, so the real id is saved here and
            // put back on both paths below.
            int naZapasOperator = currentOperatorId;
            try
            {
                currentOperatorId = 0;
                PobierzIDDomyslnegoWydruku(procID, kontID, rodzajWydruku, out domyslnyStandardowy, out domyslnyZestawID, out domyslnyWydrukID);
            }
            catch
            {
                // Restore before rethrowing; without it a failed lookup would leave the repository
                // working as operator 0.
                currentOperatorId = naZapasOperator;
                throw;
            }
            currentOperatorId = naZapasOperator;
        }

        /// <summary>
        /// Finds the default set and print for a procedure, context id and kind, for
        /// currentOperatorId. A printCache hit is returned directly when both its ids differ from
        /// -1 and the operator is not 0. Otherwise one query unions six levels of cdn.WdrDomyslne
        /// entries, from most to least specific, and the loop picks a row from them. The out values
        /// stay standard = true, set 0, print 0 when nothing usable is found.
        /// </summary>
        [Localizable(false)]
        public void PobierzIDDomyslnegoWydruku(ProcedureId procID, int kontID, RodzajWydruku rodzajWydruku, out bool domyslnyStandardowy, out int domyslnyZestawID, out int domyslnyWydrukID)
        {
            // Fallback result: print ID 0 gives the caller no specific default, and the standard
            // flag stays true unless a row is accepted.
            domyslnyStandardowy = true;
            domyslnyWydrukID = 0;
            domyslnyZestawID = 0;

            UIDWydruku uidWydruku = printCache.GetDomyslny(procID, kontID);
            // An id of -1 marks an entry without a usable value; operator 0 never takes this
            // shortcut.
            if (uidWydruku.zestawID != -1 && uidWydruku.wydrukID != -1 && currentOperatorId != 0)
            {
                domyslnyStandardowy = uidWydruku.standard;
                domyslnyZestawID = uidWydruku.zestawID;
                domyslnyWydrukID = uidWydruku.wydrukID;
                return;
            }

            bool knownID = false;
            using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cn.CreateCommand();

                #region scalone
                // Template for one level: the first SELECT returns the current operator's rows
                // tagged DlaOperatora = 1, the second the operator-0 rows tagged 0. When
                // currentOperatorId is 0, both halves return the same rows, and the first copy is
                // tagged 1.
                string bazaZap = "SELECT WdD_ProcID, WdD_KontID, WdD_Standardowy, WdD_WdZID, WdD_WdrID, DlaOperatora = 1 FROM cdn.WdrDomyslne WHERE [whereCurOp] ";
                bazaZap += " UNION ALL ";
                bazaZap += "SELECT WdD_ProcID, WdD_KontID, WdD_Standardowy, WdD_WdZID, WdD_WdrID, DlaOperatora = 0 FROM cdn.WdrDomyslne WHERE [whereAllOp]";

                // Placeholders are filled by BuildWhereCondition; the kind is inlined as its int
                // value.
                string bazaWhere = "WdD_ProcID = [procID] AND WdD_KontID = [kontID] AND " +
                    "WdD_Rodzaj = " + ((int)rodzajWydruku).ToString() + " AND WdD_Standardowy = [std] AND WdD_OpeID = [opeID]";

                // Levels in order: procedure with context, procedure with context 0, then
                // ProcedureId.None with context 0. Within each level, WdD_Standardowy = 0 comes
                // before WdD_Standardowy = 1. Each level gets a current-operator condition and an
                // operator-0 condition.
                string procKontCurZand = BuildWhereCondition(bazaWhere, procID, kontID, false, currentOperatorId);
                string procKontAllZand = BuildWhereCondition(bazaWhere, procID, kontID, false, 0);
                string procKontCurUzyt = BuildWhereCondition(bazaWhere, procID, kontID, true, currentOperatorId);
                string procKontAllUzyt = BuildWhereCondition(bazaWhere, procID, kontID, true, 0);

                string procCurZand = BuildWhereCondition(bazaWhere, procID, 0, false, currentOperatorId);
                string procAllZand = BuildWhereCondition(bazaWhere, procID, 0, false, 0);
                string procCurUzyt = BuildWhereCondition(bazaWhere, procID, 0, true, currentOperatorId);
                string procAllUzyt = BuildWhereCondition(bazaWhere, procID, 0, true, 0);

                string notProcCurZand = BuildWhereCondition(bazaWhere, ProcedureId.None, 0, false, currentOperatorId);
                string notProcAllZand = BuildWhereCondition(bazaWhere, ProcedureId.None, 0, false, 0);
                string notProcCurUzyt = BuildWhereCondition(bazaWhere, ProcedureId.None, 0, true, currentOperatorId);
                string notProcAllUzyt = BuildWhereCondition(bazaWhere, ProcedureId.None, 0, true, 0);

                string where1 = bazaZap.Replace("[whereCurOp]", procKontCurZand).Replace("[whereAllOp]", procKontAllZand);
                string where2 = bazaZap.Replace("[whereCurOp]", procKontCurUzyt).Replace("[whereAllOp]", procKontAllUzyt);
                string where3 = bazaZap.Replace("[whereCurOp]", procCurZand).Replace("[whereAllOp]", procAllZand);
                string where4 = bazaZap.Replace("[whereCurOp]", procCurUzyt).Replace("[whereAllOp]", procAllUzyt);
                string where5 = bazaZap.Replace("[whereCurOp]", notProcCurZand).Replace("[whereAllOp]", notProcAllZand);
                string where6 = bazaZap.Replace("[whereCurOp]", notProcCurUzyt).Replace("[whereAllOp]", notProcAllUzyt);

                // Six pairs joined in level order; the loop treats earlier rows as higher priority
                // and relies on rows coming back in this order.
                cmd.CommandText = where1 + " UNION ALL " + where2 + " UNION ALL " + where3 + " UNION ALL " + where4 + " UNION ALL " + where5 + " UNION ALL " + where6;
                #endregion

                IDataReader r = cmd.ExecuteReader();
                // Stays true only when the query returns no rows at all; even rows later skipped
                // as unavailable clear it.
                bool placeholder = true;
                while (r.Read())
                {
                    placeholder = false;

                    var procIDtemp = Convert.ToInt32(r["WdD_ProcID"]);
                    var kontIDtemp = Convert.ToInt32(r["WdD_KontID"]);
                    var std = Convert.ToBoolean(r["WdD_Standardowy"]);
                    int zID = Convert.ToInt32(r["WdD_WdZID"]);
                    int wID = Convert.ToInt32(r["WdD_WdrID"]);
                    bool dlaOpe = Convert.ToBoolean(r["DlaOperatora"]);

                    // Rows with a zero set or print id are ignored, but they have already cleared
                    // placeholder.
                    if (zID != 0 && wID != 0)
                    {
                        // The cached set replaces the freshly built one when printCache has it;
                        // sets not available to the operator are skipped.
                        ZestawWydrukow z = new ZestawWydrukow(std, zID, this);
                        ZestawWydrukow zLokCache = printCache.LoadZestawWydrukow(z);
                        if (zLokCache != null)
                            z = zLokCache;

                        if (!z.DostepnyDlaOperatora)
                        {
                            continue;
                        }

                        // Same cache-then-availability check for the print itself.
                        Wydruk w = new Wydruk(std, wID, this);
                        Wydruk wLokCache = printCache.LoadWydruk(w);
                        if (wLokCache != null)
                            w = wLokCache;

                        if (!w.DostepnyDlaOperatora)
                        {
                            continue;
                        }

                        //bierzemy pierwszy, będzie on z priorytetem procedura+kontrachent+operator
                        if (domyslnyWydrukID == 0)
                        {
                            // The first accepted row becomes the result and is cached under
                            // (procID, kontID); knownID records that a result was found.
                            domyslnyStandardowy = std;
                            domyslnyZestawID = zID;
                            domyslnyWydrukID = wID;
                            //wrzucamy do cache
                            uidWydruku = new UIDWydruku();
                            uidWydruku.standard = domyslnyStandardowy;
                            uidWydruku.zestawID = domyslnyZestawID;
                            uidWydruku.wydrukID = domyslnyWydrukID;
                            printCache.AddDomyslny(procID, kontID, uidWydruku);
                            knownID = true;
                        }
                        else
                        {
                            //priorytetem jest aktualny operator
                            if (dlaOpe)
                            {
                                // A later row replaces the first only if it belongs to the current
                                // operator. Example: a general row at the procedure+context level
                                // is taken first, then a current-operator row arrives at the
                                // procedure-only level. That operator row becomes the result and
                                // the loop stops, even though its level is less specific.
                                domyslnyStandardowy = std;
                                domyslnyZestawID = zID;
                                domyslnyWydrukID = wID;
                                //wrzucamy do cache
                                uidWydruku = new UIDWydruku();
                                uidWydruku.standard = std;
                                uidWydruku.zestawID = zID;
                                uidWydruku.wydrukID = wID;
                                //chwilowe zabezpieczenie
                                printCache.GetDomyslny(procID, kontID);
                                // The ids come from an accepted row, so unless one is -1 this
                                // removes the entry cached for the earlier row before the
                                // operator's choice is stored under the same key.
                                if (uidWydruku.zestawID != -1 && uidWydruku.wydrukID != -1)
                                    printCache.DelDomyslny(procID, kontID);
                                printCache.AddDomyslny(procID, kontID, uidWydruku);
                            }
                        }
                        // An accepted current-operator row ends the search at once; an accepted
                        // general row keeps the scan going in search of an operator row at any
                        // later level.
                        if (dlaOpe)
                            break;
                    }
                }
                cn.Close();

                // nie ma żadnego wydruku dostępnego dla operatora ani domyślnego dla procedury
                // wstawiamy standardowy wydruk do cachowania
                if (placeholder && procID != ProcedureId.None && kontID > 0 && currentOperatorId != 0)
                {
                    // Reached when no level returned any row, with a real procedure, a positive
                    // context and a non-zero operator. The fallback (ids 0, standard still true)
                    // is cached for (procID, kontID), (procID, 0) and (None, 0). Later lookups at
                    // those keys then return it from the cache instead of querying.
                    uidWydruku = new UIDWydruku();
                    uidWydruku.standard = domyslnyStandardowy;
                    uidWydruku.zestawID = 0;
                    uidWydruku.wydrukID = 0;
                    printCache.AddDomyslny(procID, kontID, uidWydruku);
                    // ten sam standardowy wydruk zapamiętujemy też dla procedury bez kontekstu i bez procedury
                    uidWydruku = new UIDWydruku();
                    uidWydruku.standard = domyslnyStandardowy;
                    uidWydruku.zestawID = 0;
                    uidWydruku.wydrukID = 0;
                    printCache.AddDomyslny(procID, 0, uidWydruku);

                    uidWydruku = new UIDWydruku();
                    uidWydruku.standard = domyslnyStandardowy;
                    uidWydruku.zestawID = 0;
                    uidWydruku.wydrukID = 0;
                    printCache.AddDomyslny(ProcedureId.None, 0, uidWydruku);
                }
            }

            // zapamiętujemy wydruk tylko jeżeli nie był w cache
            if (!knownID)
            {
                // knownID is false when the loop accepted no row; the fallback result is then
                // cached for (procID, kontID), but only for a non-zero operator, so the operator-0
                // path never stores its fallback here.
                uidWydruku = new UIDWydruku();
                uidWydruku.standard = domyslnyStandardowy;
                uidWydruku.zestawID = domyslnyZestawID;
                uidWydruku.wydrukID = domyslnyWydrukID;
                if (currentOperatorId != 0)
                {
                    printCache.AddDomyslny(procID, kontID, uidWydruku);
                }
            }
        }

        /// <summary>
        /// Fills the four placeholders of a WHERE template: procedure as int, context id, standard
        /// flag as 1 or 0, and operator id. Example: procedure value 12, context 5, true and
        /// operator 3 turn "WdD_ProcID = [procID] AND WdD_KontID = [kontID] AND WdD_Standardowy =
        /// [std] AND WdD_OpeID = [opeID]" into "WdD_ProcID = 12 AND WdD_KontID = 5 AND
        /// WdD_Standardowy = 1 AND WdD_OpeID = 3".
        /// </summary>
        [Localizable(false)]
        private string BuildWhereCondition(string a, ProcedureId b, int c, bool d, int e)
        {
            return a.Replace("[procID]", ((int)b).ToString()).Replace("[kontID]", c.ToString()).Replace("[std]", (d ? "1" : "0")).Replace("[opeID]", e.ToString());
        }

        /// <summary>
        /// Looks up the print assigned in cdn.WdrAuto to a procedure and auto action. Only the
        /// first returned row is used, and with no row the result is null. The Wydruk is built from
        /// the standard flag and id with the two-argument constructor; nothing else is read here.
        /// </summary>
        public Wydruk PobierzFunkcjeAutomatyczna(ProcedureId procID, WydrukAutoAkcja akcja)
        {
            Wydruk w = null;
            string sql = String.Format("SELECT WdA_Standardowy, WdA_WdrID FROM cdn.WdrAuto " +
                "WHERE WdA_ProcID = {0} AND WdA_Akcja = {1} ", (int)procID, (int)akcja);
            DataTable dt = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(sql, true);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                // Any non-zero value counts as standard.
                bool standardowy = Convert.ToInt32(dr["WdA_Standardowy"]) != 0 ? true : false;
                int wydrukID = Convert.ToInt32(dr["WdA_WdrID"]);
                w = new Wydruk(standardowy, wydrukID);
            }
            return w;
        }

        #region Zaznaczenia
        /// <summary>
        /// Writes each element of wydruk.Zaznaczenia as rows of cdn.RptZaznaczenia2 under
        /// wydruk.ZazGUID, inside one transaction on the company connection. RpZ2_RekordLp is the
        /// element's 1-based position. A serial print gets one row per copy with KopiaLp 1 to
        /// IloscKopii; otherwise it gets one row with KopiaLp 1. Example: two selections, serial,
        /// three copies give six rows, RekordLp 1,1,1,2,2,2 with KopiaLp 1,2,3,1,2,3. Any failure
        /// rolls back all rows and rethrows.
        /// </summary>
        [Localizable(false)]
        public void WypelnijTabeleZaznaczen(Wydruk wydruk)
        {
            using (IDbConnection cn = OptimaContext.Instance.Data.CreateCompanyConnection())
            {
                IDbTransaction t = null;
                try
                {
                    t = cn.BeginTransaction();

                    IDbCommand cm = cn.CreateCommand();
                    cm.Transaction = t;

                    int i = 0;
                    foreach (object o in wydruk.Zaznaczenia)
                    {
                        i++;
                        int typ = 0;
                        int id = 0;
                        int atrId = 0;
                        // TypAndIdAndAtrID is tested before TypAndId, so an element of that type
                        // keeps its AtrId, stored in RpZ2_GIDFirma. Plain values become the id
                        // with type and attribute 0; a value Convert.ToInt32 rejects throws and
                        // rolls the transaction back.
                        if (o is TypAndIdAndAtrID)
                        {
                            typ = ((TypAndIdAndAtrID)o).Typ;
                            id = ((TypAndIdAndAtrID)o).Id;
                            atrId = ((TypAndIdAndAtrID)o).AtrId;
                        }
                        else if (o is TypAndId)
                        {
                            typ = ((TypAndId)o).Typ;
                            id = ((TypAndId)o).Id;
                        }
                        else
                        {
                            id = Convert.ToInt32(o);
                        }

                        // Statement prefix shared by every copy of this element; RpZ2_GIDLp is
                        // always 0, and only the copy number is appended per insert.
                        string sql = @"INSERT INTO cdn.RptZaznaczenia2 (RpZ2_GUID, RpZ2_RekordLp, RpZ2_GIDTyp, RpZ2_GIDFirma, RpZ2_GIDNumer, RpZ2_GIDLp, RpZ2_KopiaLp) " +
                            @"VALUES(" + wydruk.ZazGUID.ToSql() +
                            ", " + i.ToString() +
                            ", " + typ.ToString() +
                            ", " + atrId.ToString() +
                            ", " + id.ToString() +
                            ", 0, ";

                        if (wydruk.Seryjny)
                        {
                            // With IloscKopii 0 or less, the loop writes no rows for this element.
                            for (int w = 1; w <= wydruk.IloscKopii; w++)
                            {
                                cm.CommandText = sql + w.ToString() + ")";
                                cm.ExecuteScalar();
                            }
                        }
                        else
                        {
                            cm.CommandText = sql + "1)";
                            cm.ExecuteScalar();
                        }
                    }
                    t.Commit();
                }
                catch (Exception)
                {
                    // Rollback errors are swallowed so that the original exception is the one
                    // rethrown.
                    try
                    {
                        if (t != null)
                            t.Rollback();
                    }
                    catch (Exception) { }
                    throw;
                }
                finally
                {
                    cn.Close();
                }
            }
        }
        /// <summary>
        /// Deletes no rows itself: the selection GUID is handed to
        /// OptimaContext.AddGUIDToDeleteFromRpZ2OnDispose.
        /// </summary>
        public void WyczyscTabeleZaznaczen(Wydruk wydruk)
        {
            OptimaContext.Instance.AddGUIDToDeleteFromRpZ2OnDispose(wydruk.ZazGUID);
        }
        #endregion Zaznaczenia

        #region Kolejka
        /// <summary>
        /// Copies every row of w.Kolejka into cdn.RptKolejka2 under w.KolGUID in one transaction,
        /// as RpQ2_Pole1 to RpQ2_Pole100 in column order. RpQ2_RekordLp is the 1-based row number,
        /// and copies follow the same serial rule as the selection table. Values are cut to 255
        /// characters, and fields beyond the row's length are filled with empty strings.
        /// </summary>
        [Localizable(false)]
        public void WypelnijTabeleKolejki(Wydruk w)
        {
            using (IDbConnection cn = OptimaContext.Instance.Data.CreateCompanyConnection())
            {
                IDbTransaction t = null;
                try
                {
                    t = cn.BeginTransaction();

                    IDbCommand cm = cn.CreateCommand();
                    cm.Transaction = t;

                    int i = 0;
                    foreach (DataRow r in w.Kolejka.Rows)
                    {
                        i++;
                        // The column list is rebuilt for each row and always names all 100 fields.
                        string sql = @"INSERT INTO cdn.RptKolejka2 (RpQ2_GUID, RpQ2_RekordLp";
                        for (int j = 1; j <= 100; j++)
                            sql += ", RpQ2_Pole" + j.ToString();
                        sql += ", RpQ2_KopiaLp) " + @"VALUES(" + w.KolGUID.ToSql() +
                            ", " + i.ToString() + ", ";

                        // Number of fields the row supplies, capped at 100; the remaining
                        // positions are padded below.
                        int ile = r.ItemArray.Length < 100 ? r.ItemArray.Length : 100;
                        for (int j = 0; j < r.ItemArray.Length; j++)
                        {
                            string val = r.ItemArray[j].ToString();
                            // Truncation applies to the text form, before conversion or quoting.
                            if (val.Length > 255)
                                val = val.Substring(0, 255);
                            // String columns go through FieldValueConverter.ConvertValue, and the
                            // result gets the N prefix, SQL Server's marker for a Unicode literal.
                            if (w.Kolejka.Columns[j].DataType == typeof(string))
                            {
                                val = OptimaContext.Instance.Data.FieldValueConverter.ConvertValue(val, false).ToString();
                                sql += "N" + val + ", ";
                            }
                            else
                            {
                                // Decimal and double values are re-rendered with en-US formatting,
                                // so the separator is a dot whatever the current culture. The text
                                // is parsed with the current culture, the same one its ToString
                                // used. Example: under a comma culture, "1234,5" parses to 1234.5
                                // and is written as "1234.5". Empty text stays an empty string.
                                if (w.Kolejka.Columns[j].DataType == typeof(decimal) || w.Kolejka.Columns[j].DataType == typeof(double))
                                {
                                    if (val.IsNullOrEmpty())
                                    {
                                        val = string.Empty;
                                    }
                                    else
                                    {
                                        decimal valCvt = Convert.ToDecimal(val);
                                        System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
                                        val = Convert.ToString(Convert.ToDecimal(valCvt), culture);
                                    }
                                }
                                // Non-string columns, including the re-rendered numbers, are
                                // quoted by ToSql.
                                sql += val.ToSql() + ", ";
                            }
                        }

                        if (ile < 100)
                        {
                            // Example: a three-column row fills Pole1 to Pole3 from its values and
                            // writes '' to Pole4 through Pole100.
                            for (int j = ile; j < 100; j++)
                                sql += "'', ";
                        }

                        // Same copy rule as the selection table: KopiaLp 1 to IloscKopii for a
                        // serial print, otherwise a single row with 1.
                        if (w.Seryjny)
                        {
                            for (int k = 1; k <= w.IloscKopii; k++)
                            {
                                cm.CommandText = sql + k.ToString() + ")";
                                cm.ExecuteScalar();
                            }
                        }
                        else
                        {
                            cm.CommandText = sql + "1)";
                            cm.ExecuteScalar();
                        }
                    }
                    t.Commit();
                }
                catch (Exception)
                {
                    try
                    {
                        if (t != null)
                            t.Rollback();
                    }
                    catch (Exception) { }
                    throw;
                }
                finally
                {
                    cn.Close();
                }
            }
        }
        /// <summary>
        /// Queue rows are not deleted here; the GUID goes to
        /// OptimaContext.AddGUIDToDeleteFromRpQ2OnDispose.
        /// </summary>
        public void WyczyscTabeleKolejki(Wydruk w)
        {
            OptimaContext.Instance.AddGUIDToDeleteFromRpQ2OnDispose(w.KolGUID);
        }
        #endregion Kolejka

        #region Listy wydruków i zestawów
        /// <summary>
        /// Lists GenRap prints reachable from a procedure through its connected sets. Prints hidden
        /// by Wdr_UkryjDefinicje or with a non-empty Wdr_Haslo are skipped. DISTINCT also covers
        /// the context id and both Lp columns, so a print connected in more than one place appears
        /// once per place. Order follows context, standard flag, set position and print position,
        /// and each print gets LadujDaneStartowe before it is added.
        /// </summary>
        public List<Wydruk> LadujListeWydrukowGenRap(int procID)
        {
            List<Wydruk> ret = new List<Wydruk>();

            using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cn.CreateCommand();
                cmd.CommandText = OptimaContext.Instance.Data.Query.Select("DISTINCT WdPZ_KontID, Wdr_Standardowy, Wdr_ID, WdPZ_Lp, WdPW_Lp")
                .From("CDN.WdrPodlaczeniaZestawow " +
                    "JOIN cdn.WdrPodlaczeniaWydrukow ON WdPW_Standardowy = WdPZ_Standardowy AND WdPW_WdZID = WdPZ_WdZID " +
                    "JOIN cdn.Wydruki ON Wdr_Standardowy = WdPW_Standardowy AND Wdr_ID = WdPW_WdrID")
                .Where("WdPZ_ProcID = " + procID.ToString() + " AND Wdr_Typ = " + ((int)TypWydruku.GenRap).ToString() + " AND IsNull(Wdr_UkryjDefinicje, 0)=0 AND Wdr_Haslo=''").
                OrderBy("WdPZ_KontID, Wdr_Standardowy, WdPZ_Lp, WdPW_Lp").ToString();
                IDataReader r = cmd.ExecuteReader();
                while (r.Read())
                {
                    bool standardowy = Convert.ToBoolean(r["Wdr_Standardowy"]);
                    int wydrukID = Convert.ToInt32(r["Wdr_ID"]);
                    Wydruk w = new Wydruk(standardowy, wydrukID, this);
                    w.LadujDaneStartowe();
                    ret.Add(w);
                }
                cn.Close();
            }
            return ret;
        }

        /// <summary>
        /// Same query as LadujListeWydrukowGenRap plus the connecting set, returned as a DataTable.
        /// The print and the set each get LadujDaneStartowe before their Nazwa values are combined
        /// as "print (set)", for example "Report (Sales)".
        /// </summary>
        public DataTable LadujListeWydrukowGenRap2(int procID)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Nazwa", typeof(string));
            dt.Columns.Add("Standardowy", typeof(bool));
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("WdPZ_Standardowy", typeof(bool));
            dt.Columns.Add("WdPZ_WdZID", typeof(int));


            using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cn.CreateCommand();
                cmd.CommandText = OptimaContext.Instance.Data.Query.Select("DISTINCT WdPZ_KontID, Wdr_Standardowy, Wdr_ID, WdPZ_Standardowy, WdPZ_WdZID, WdPZ_Lp, WdPW_Lp")
                .From("CDN.WdrPodlaczeniaZestawow " +
                    "JOIN cdn.WdrPodlaczeniaWydrukow ON WdPW_Standardowy = WdPZ_Standardowy AND WdPW_WdZID = WdPZ_WdZID " +
                    "JOIN cdn.Wydruki ON Wdr_Standardowy = WdPW_Standardowy AND Wdr_ID = WdPW_WdrID")
                .Where("WdPZ_ProcID = " + procID.ToString() + " AND Wdr_Typ = " + ((int)TypWydruku.GenRap).ToString() + " AND IsNull(Wdr_UkryjDefinicje, 0)=0 AND Wdr_Haslo=''").
                OrderBy("WdPZ_KontID, Wdr_Standardowy, WdPZ_Lp, WdPW_Lp").ToString();
                IDataReader r = cmd.ExecuteReader();
                while (r.Read())
                {
                    bool standardowy = Convert.ToBoolean(r["Wdr_Standardowy"]);
                    int wydrukID = Convert.ToInt32(r["Wdr_ID"]);
                    Wydruk w = new Wydruk(standardowy, wydrukID, this);
                    w.LadujDaneStartowe();

                    bool standardowyZ = Convert.ToBoolean(r["WdPZ_Standardowy"]);
                    int wydrukZID = Convert.ToInt32(r["WdPZ_WdZID"]);
                    ZestawWydrukow z = new ZestawWydrukow(standardowyZ, wydrukZID, this);
                    z.LadujDaneStartowe();

                    dt.Rows.Add(new object[] { w.Nazwa + " (" + z.Nazwa + ")", w.Standardowy, w.ID, z.Standardowy, z.ID });
                }
                cn.Close();
            }
            return dt;
        }

        /// <summary>
        /// Returns sets connected to the procedure whose WdZ_Rodzaj matches the given kind. There
        /// is one entry per distinct standard flag, id and name, ordered by name and then standard
        /// flag, and each entry gets LadujDaneStartowe.
        /// </summary>
        public List<ZestawWydrukow> LadujListeZestawowPodlaczonychDoProcedury(int procID, bool standardowe, RodzajWydruku rodzaj)
        {
            List<ZestawWydrukow> ret = new List<ZestawWydrukow>();

            using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cn.CreateCommand();
                cmd.CommandText = OptimaContext.Instance.Data.Query.Select("DISTINCT WdZ_Standardowy, WdZ_ID, WdZ_Nazwa").
                    From("CDN.WdrPodlaczeniaZestawow JOIN CDN.WdrZestawy ON WdZ_Standardowy = WdPZ_Standardowy AND WdZ_ID = WdPZ_WdZID").
                    Where("WdPZ_ProcID = " + procID.ToString() + " AND WdZ_Rodzaj = " + ((int)rodzaj).ToString()).
                    OrderBy("WdZ_Nazwa, WdZ_Standardowy").ToString();
                IDataReader r = cmd.ExecuteReader();
                while (r.Read())
                {
                    bool standardowyZ = Convert.ToBoolean(r["WdZ_Standardowy"]);
                    int wydrukZID = Convert.ToInt32(r["WdZ_ID"]);
                    ZestawWydrukow z = new ZestawWydrukow(standardowyZ, wydrukZID, this);
                    z.LadujDaneStartowe();

                    ret.Add(z);
                }
                cn.Close();
            }
            return ret;
        }

        /// <summary>
        /// Searches sets and prints of the given kind whose name contains szukanyTekst, across all
        /// procedure connections; % and _ inside the text still act as LIKE wildcards. When only
        /// the set name matches, the print columns come back as 0 or empty, so such a row carries
        /// only the set. Results are ordered by procedure, context, standard sets first, set
        /// position and print position.
        /// </summary>
        public List<ZnalezionyZestawLubWydruk> SzukajTekstu(string szukanyTekst, RodzajWydruku rodzaj)
        {
            List<ZnalezionyZestawLubWydruk> ret = new List<ZnalezionyZestawLubWydruk>();
            using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cn.CreateCommand();
                cmd.CommandText = OptimaContext.Instance.Data.Query.Select("WdPZ_ProcID, WdPZ_KontID, WdPZ_Lp, " +
                    "WdZ_Standardowy = IsNull(WdZ_Standardowy, 0), WdZ_ID = IsNull(WdZ_ID, 0), WdZ_Nazwa = IsNull(WdZ_Nazwa, ''), " +
                    "WdPW_Lp = IsNull(CASE WHEN Wdr_Nazwa LIKE '%' + @szukanyTekst + '%' THEN WdPW_Lp ELSE 0 END, 0), " +
                    "Wdr_ID = IsNull(CASE WHEN Wdr_Nazwa LIKE '%' + @szukanyTekst + '%' THEN Wdr_ID ELSE 0 END, 0), " +
                    "Wdr_Standardowy = IsNull(CASE WHEN Wdr_Nazwa LIKE '%' + @szukanyTekst + '%' THEN Wdr_Standardowy ELSE 0 END, 0), " +
                    "Wdr_Nazwa = IsNull(CASE WHEN Wdr_Nazwa LIKE '%' + @szukanyTekst + '%' THEN Wdr_Nazwa ELSE '' END, '')").
                    From("CDN.WdrPodlaczeniaZestawow " +
                    "JOIN CDN.WdrZestawy ON WdZ_Standardowy = WdPZ_Standardowy AND WdZ_ID = WdPZ_WdZID " +
                    "JOIN CDN.WdrPodlaczeniaWydrukow ON WdPW_Standardowy = WdZ_Standardowy AND WdPW_WdZID = WdZ_ID " +
                    "JOIN CDN.Wydruki ON Wdr_Standardowy = WdPW_Standardowy AND Wdr_ID = WdPW_WdrID").
                    Where("WdZ_Rodzaj = @rodzaj AND Wdr_Rodzaj = @rodzaj AND " +
                    " (WdZ_Nazwa LIKE '%' + @szukanyTekst + '%' OR Wdr_Nazwa LIKE '%' + @szukanyTekst + '%')").
                    OrderBy("WdPZ_ProcID, WdPZ_KontID, WdZ_Standardowy DESC, WdPZ_Lp, WdPW_Lp").ToString();

                // The kind is bound as its int value in text form, and one @rodzaj parameter
                // serves both uses in the WHERE clause. SqlParameter objects are added, so the
                // command must accept SqlClient parameters.
                string rodzajStr = Convert.ToString(((int)rodzaj));
                SqlParameter p1 = new SqlParameter("@szukanyTekst", szukanyTekst);
                SqlParameter p2 = new SqlParameter("@rodzaj", rodzajStr);
                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);

                IDataReader r = cmd.ExecuteReader();
                // Set of the last added entry, used to collapse repeated set-only rows.
                bool standardowyPop = false;
                int zID = 0;
                while (r.Read())
                {
                    int procID = Convert.ToInt32(r["WdPZ_ProcID"]);
                    int kontID = Convert.ToInt32(r["WdPZ_KontID"]);
                    int zLp = Convert.ToInt32(r["WdPZ_Lp"]);
                    bool standardowyZ = Convert.ToBoolean(r["WdZ_Standardowy"]);
                    int zestawID = Convert.ToInt32(r["WdZ_ID"]);
                    string zestawNazwa = Convert.ToString(r["WdZ_Nazwa"]);
                    int wLp = Convert.ToInt32(r["WdPW_Lp"]);
                    bool standardowyW = Convert.ToBoolean(r["Wdr_Standardowy"]);
                    int wydrukID = Convert.ToInt32(r["Wdr_ID"]);
                    string wydrukNazwa = Convert.ToString(r["Wdr_Nazwa"]);
                    // A row is added when it matched a print, when its set differs from the last
                    // added set, or when the set id is 0. Example: set A matches by name and has
                    // three prints, and only the second matches. The rows (A,0), (A,P2), (A,0)
                    // give an entry for A and an entry for P2, and the third row is skipped.
                    if (zestawID == 0 || (standardowyZ != standardowyPop || zestawID != zID) || wydrukID != 0)
                    {
                        ZnalezionyZestawLubWydruk znalezionyZistawLubWydruk = new ZnalezionyZestawLubWydruk(procID, kontID, zLp, standardowyZ, zestawID, zestawNazwa, wLp, standardowyW, wydrukID, wydrukNazwa);
                        ret.Add(znalezionyZistawLubWydruk);
                        standardowyPop = standardowyZ;
                        zID = zestawID;
                    }
                }
                cn.Close();
            }
            return ret;
        }
        #endregion Listy wydruków i zestawów

        /// <summary>
        /// Updates the auto condition on both cdn.WdrZestawy and cdn.Wydruki from one template, in
        /// which [TABLE] and [PRE] are replaced per table. Zablokuj writes the text '0=1' only
        /// where it is not already there, and Odblokuj clears the value only where it is exactly
        /// '0=1'. Ustaw writes parWar.Warunek to every row passing the kind and standard filters.
        /// </summary>
        [Localizable(false)]
        public void UstawWarunekAuto(ParametryUstawianiaWarunkuAutoNaWydrukach parWar)
        {
            string sql = "UPDATE cdn.[TABLE] SET [PRE]_WarunekAuto = ";
            string where = " WHERE ";
            if (parWar.Akcja == AkcjaUstawianiaWarunkuAutoNaWydrukach.Zablokuj)
            {
                sql += "'0=1'";
                where += "([PRE]_WarunekAuto<>'0=1' OR [PRE]_WarunekAuto IS NULL)";
            }
            else if (parWar.Akcja == AkcjaUstawianiaWarunkuAutoNaWydrukach.Odblokuj)
            {
                sql += "''";
                where += "[PRE]_WarunekAuto='0=1'";
            }
            else if (parWar.Akcja == AkcjaUstawianiaWarunkuAutoNaWydrukach.Ustaw)
            {
                // Single quotes are doubled so that the condition stays one SQL string literal;
                // null is written as an empty string.
                sql += "'" + (parWar.Warunek ?? string.Empty).Replace("'", "''") + "'";
            }
            // Only Ustaw leaves the WHERE clause empty; 1=1 gives the AND filters below something
            // to attach to.
            if (where == " WHERE ")
                where += "1=1";

            // Example: Zablokuj with TylkoRegularneWydruki and only Standardowe gives, for prints,
            // "UPDATE cdn.Wydruki SET Wdr_WarunekAuto = '0=1' WHERE (Wdr_WarunekAuto<>'0=1' OR
            // Wdr_WarunekAuto IS NULL) AND Wdr_Rodzaj = n AND Wdr_Standardowy = 1", where n is the
            // kind's int value. Zadne adds 0=1, so nothing is updated.
            switch (parWar.RodzajeWydrukow)
            {
                case RodzajeWydrukow.TylkoRegularneWydruki:
                    where += " AND [PRE]_Rodzaj = " + ((int)(RodzajWydruku.RegularnyWydruk)).ToString();
                    break;
                case RodzajeWydrukow.TylkoFunkcjeDodatkowe:
                    where += " AND [PRE]_Rodzaj = " + ((int)(RodzajWydruku.FunkcjaDodatkowa)).ToString();
                    break;
                case RodzajeWydrukow.Zadne:
                    where += " AND 0=1";
                    break;
                default:
                    break;
            }

            // With both flags set, no filter is added; with neither set, 0 = 1 is added and no row
            // matches.
            if (parWar.Standardowe && !parWar.Uzytkownika)
            {
                where += " AND [PRE]_Standardowy = 1";
            }
            else if (!parWar.Standardowe && parWar.Uzytkownika)
            {
                where += " AND [PRE]_Standardowy = 0";
            }
            else if (!parWar.Standardowe && !parWar.Uzytkownika)
            {
                where += " AND 0 = 1";
            }

            using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cn.CreateCommand();
                // Placeholders are replaced on a fresh copy for each table, because the first
                // replacement leaves nothing to substitute for the second. Sets are updated first,
                // then prints, on the same connection.
                string sql2 = sql + where;
                sql2 = sql2.Replace("[TABLE]", "WdrZestawy");
                sql2 = sql2.Replace("[PRE]", "WdZ");
                cmd.CommandText = sql2;
                cmd.ExecuteScalar();
                sql2 = sql + where;
                sql2 = sql2.Replace("[TABLE]", "Wydruki");
                sql2 = sql2.Replace("[PRE]", "Wdr");
                cmd.CommandText = sql2;
                cmd.ExecuteScalar();
                cn.Close();
            }
        }

        #endregion
    }
}
