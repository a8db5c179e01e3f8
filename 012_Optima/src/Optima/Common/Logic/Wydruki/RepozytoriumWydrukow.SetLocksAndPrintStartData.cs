/*
 * Manages edit locks on print sets and their attachments in the configuration database, and loads
 * a print's start data from a cache or from CDN.Wydruki. Each lock method writes the string that
 * GetUserString returns for the logged-in operator into an edit column with an UPDATE, then reads
 * the column back to learn who holds the row. Administrators get variants without the holder
 * condition. Locks live in table rows, so every session using the same configuration database sees
 * them. LadujDaneStartoweWydruku guards against re-entry with the LadowanieDanych flag, tries
 * printCache first, falls back to a query, and adds freshly read prints to the cache.
 */
using System;
using System.ComponentModel;
using System.Data;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Wydruki
{
    public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
    {
        #region wydruki

        /// <summary>
        /// Metoda odblokowywuje definicję zestawu wydruków do edycji - czyści WdZ_Edycja
        /// </summary>
        [Localizable(false)]
        public bool ZwolnijEdycjeZestawu(ZestawWydrukow zw, out string Oper)
        {
            // Oper starts empty, so if the SELECT below finds no row for this set it stays empty
            // and the method reports the set as free.
            Oper = string.Empty;
            // This user string is what gets written to and compared against the lock column, so
            // every lock method must derive it the same way for release to match acquisition.
            string hostname = this.GetUserString(OptimaContext.Instance.LoginData.OperatorId);

            // Each call opens its own configuration connection, and the using block disposes it on
            // every exit.
            using (IDbConnection cfg = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cfg.CreateCommand();
                // The normal release clears the lock only when it is held by this operator's code
                // (Ope_Kod), so one operator cannot free another's lock.
                cmd.CommandText = "UPDATE CDN.WdrZestawy SET wdZ_edycja = Null WHERE WdZ_Standardowy = " + (zw.Standardowy ? "1" : "0") +
                                  " AND WdZ_ID = " + zw.ID.ToString() +
                                  " AND WdZ_edycja = " + hostname.ToSql();

                // An administrator replaces the command with one that drops the operator code
                // condition and clears the lock whoever holds it.
                if (OptimaContext.Instance.LoginData.IsAdmin)
                {
                    cmd.CommandText = "UPDATE CDN.WdrZestawy SET wdZ_edycja = Null WHERE WdZ_Standardowy = " + (zw.Standardowy ? "1" : "0") +
                                      " AND WdZ_ID = " + zw.ID.ToString();
                }

                // The affected row count is not checked. Whether the release worked is decided
                // only by reading the column back, because a non-admin UPDATE matches nothing when
                // someone else holds the lock.
                cmd.ExecuteNonQuery();

                cmd = cfg.CreateCommand();
                // The read-back uses only the Standardowy flag and ID as the key, so it reports
                // the current holder whatever the UPDATE did.
                cmd.CommandText = "SELECT wdZ_edycja FROM CDN.WdrZestawy WHERE WdZ_Standardowy = " + (zw.Standardowy ? "1" : "0") +
                                  " AND WdZ_ID = " + zw.ID.ToString();

                IDataReader rdr;
                var sc = cmd.ExecuteScalar();
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    // A NULL column becomes a null Oper. An empty string stays empty. Both count
                    // as unlocked below, so a column holding '' also returns true.
                    if (System.DBNull.Value.Equals(rdr["wdZ_edycja"]))
                    {
                        Oper = null;
                    }
                    else
                    {
                        Oper = rdr["wdZ_edycja"].ToString();
                    }
                }

                cfg.Close();
            }
            // True means the set is no longer locked by anyone; false means another operator still
            // holds it and Oper carries that operator code.
            if (string.IsNullOrEmpty(Oper))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the attachment and its new condition straight to UpdateAttachmentCondition.
        /// </summary>
        public void UstawWarunekPodlaczeniaZestawuWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawu, string warunek)
        {
            this.UpdateAttachmentCondition(podlaczenieZestawu, warunek);
        }
        #region blokady

        /// <summary>
        /// Tries to take the edit lock on one attachment row, keyed by the set's Standardowy flag,
        /// the set ID, ProcID and KontID. It returns true only when the column read back equals
        /// this user's string. Otherwise it returns false with Oper naming the holder found. An
        /// administrator who passes zaakceptowane also overwrites that holder, but still gets
        /// false.
        /// </summary>
        [Localizable(false)]
        public bool ZablokujDoEdycjiWarunkuZestawu(PodlaczenieZestawuWydrukow podlaczenieZestawu, out string Oper, bool zaakceptowane)
        {
            Oper = string.Empty;
            string hostname = this.GetUserString(OptimaContext.Instance.LoginData.OperatorId);

            using (IDbConnection cfg = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cfg.CreateCommand();
                // The WHERE clause claims the lock only when the column is NULL or empty. If this
                // operator already holds it, nothing is updated, but the read-back still matches
                // and the call returns true, so locking twice is harmless.
                cmd.CommandText = "UPDATE CDN.WdrPodlaczeniaZestawow SET WdPZ_Edycja = " + hostname.ToSql() +
                                  " WHERE WdPZ_Standardowy = " + (podlaczenieZestawu.ZestawWydrukow.Standardowy ? "1" : "0") +
                                  " AND WdPZ_WdZID = " + podlaczenieZestawu.ZestawWydrukow.ID.ToString() +
                                  " AND WdPZ_ProcID = " + podlaczenieZestawu.ProcID.ToString() +
                                  " AND WdPZ_KontID = " + podlaczenieZestawu.KontID.ToString() +
                                  " AND (WdPZ_Edycja IS NULL OR WdPZ_Edycja = '')";

                // A concurrent caller can win between this UPDATE and the SELECT. That is why the
                // decision below rests on the read-back value, not on this statement.
                cmd.ExecuteNonQuery();

                // The read-back shows who actually holds the lock after the conditional update,
                // whether it was this operator or someone who got there first.
                cmd = cfg.CreateCommand();
                cmd.CommandText = "SELECT WdPZ_Edycja FROM CDN.WdrPodlaczeniaZestawow WHERE WdPZ_Standardowy = " + (podlaczenieZestawu.ZestawWydrukow.Standardowy ? "1" : "0") +
                                                                                    " AND WdPZ_WdZID = " + podlaczenieZestawu.ZestawWydrukow.ID.ToString() +
                                                                                    " AND WdPZ_ProcID = " + podlaczenieZestawu.ProcID.ToString() +
                                                                                    " AND WdPZ_KontID = " + podlaczenieZestawu.KontID.ToString();
                var sc = cmd.ExecuteScalar();
                IDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    // If no attachment row exists, Read returns false and Oper stays empty. Empty
                    // differs from this user's string, so a missing row yields false with an empty
                    // Oper.
                    Oper = (string)rdr["WdPZ_Edycja"];
                }
                rdr.Close();

                // This is a plain string equality test. Any difference in the stored value,
                // including case or padding, counts as another operator's lock.
                if (Oper != hostname)
                {
                    // The non-short-circuit & still requires both conditions: the caller must be
                    // an administrator and must have passed zaakceptowane. Without either, the
                    // method only reports the holder.
                    if (OptimaContext.Instance.LoginData.IsAdmin & zaakceptowane)
                    {
                        cmd = cfg.CreateCommand();
                        // The unconditional update overwrites the other operator's lock. Oper still
                        // names the previous holder, so the caller can tell whose lock was taken
                        // over.
                        cmd.CommandText = "UPDATE CDN.WdrPodlaczeniaZestawow SET WdPZ_Edycja = " + hostname.ToSql() +
                                          " WHERE WdPZ_Standardowy = " + (podlaczenieZestawu.ZestawWydrukow.Standardowy ? "1" : "0") +
                                          " AND WdPZ_WdZID = " + podlaczenieZestawu.ZestawWydrukow.ID.ToString() +
                                          " AND WdPZ_ProcID = " + podlaczenieZestawu.ProcID.ToString() +
                                          " AND WdPZ_KontID = " + podlaczenieZestawu.KontID.ToString();
                        cmd.ExecuteNonQuery();
                    }

                    cfg.Close();
                    // False is returned both when the lock was left alone and when an
                    // administrator has just taken it over. Callers that need the difference must
                    // check zaakceptowane and admin rights themselves.
                    return false;
                }

                cfg.Close();
            }
            // This is the only path that returns true: the lock column read back equals this
            // user's string.
            return true;
        }

        /// <summary>
        /// Metoda odblokowywuje podczepienie do edycji - czyści WdPZ_Edycja
        /// </summary>
        [Localizable(false)]
        public bool ZwolnijEdycjeWarunkuZestawu(PodlaczenieZestawuWydrukow podlaczenieZestawu, out string Oper)
        {
            // Works like ZwolnijEdycjeZestawu, but on a CDN.WdrPodlaczeniaZestawow row keyed by
            // Standardowy flag, set ID, ProcID and KontID. True means the column is NULL or empty
            // afterwards, or that no row matched. False means Oper holds another user's string.
            Oper = string.Empty;
            string hostname = this.GetUserString(OptimaContext.Instance.LoginData.OperatorId);

            using (IDbConnection cfg = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cfg.CreateCommand();
                // For non-administrators, only a lock held by this operator code is cleared.
                cmd.CommandText = "UPDATE CDN.WdrPodlaczeniaZestawow SET WdPZ_Edycja = Null WHERE WdPZ_Standardowy = " + (podlaczenieZestawu.ZestawWydrukow.Standardowy ? "1" : "0") +
                                  " AND WdPZ_WdZID = " + podlaczenieZestawu.ZestawWydrukow.ID.ToString() +
                                  " AND WdPZ_ProcID = " + podlaczenieZestawu.ProcID.ToString() +
                                  " AND WdPZ_KontID = " + podlaczenieZestawu.KontID.ToString() +
                                  " AND WdPZ_Edycja = " + hostname.ToSql();

                // An administrator clears the lock regardless of which operator holds it.
                if (OptimaContext.Instance.LoginData.IsAdmin)
                {
                    // The administrator command keeps the full four-part key, so only this one
                    // attachment is unlocked, not the whole set.
                    cmd.CommandText = "UPDATE CDN.WdrPodlaczeniaZestawow SET WdPZ_Edycja = Null WHERE WdPZ_Standardowy = " + (podlaczenieZestawu.ZestawWydrukow.Standardowy ? "1" : "0") +
                                      " AND WdPZ_WdZID = " + podlaczenieZestawu.ZestawWydrukow.ID.ToString() +
                                      " AND WdPZ_ProcID = " + podlaczenieZestawu.ProcID.ToString() +
                                      " AND WdPZ_KontID = " + podlaczenieZestawu.KontID.ToString();
                }

                cmd.ExecuteNonQuery();

                cmd = cfg.CreateCommand();
                // This read-back repeats the four-part key of the UPDATE so it inspects exactly
                // the row just released.
                cmd.CommandText = "SELECT WdPZ_Edycja FROM CDN.WdrPodlaczeniaZestawow WHERE WdPZ_Standardowy = " + (podlaczenieZestawu.ZestawWydrukow.Standardowy ? "1" : "0") +
                                                                                    " AND WdPZ_WdZID = " + podlaczenieZestawu.ZestawWydrukow.ID.ToString() +
                                                                                    " AND WdPZ_ProcID = " + podlaczenieZestawu.ProcID.ToString() +
                                                                                    " AND WdPZ_KontID = " + podlaczenieZestawu.KontID.ToString();

                IDataReader rdr;
                var sc = cmd.ExecuteScalar();
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    // NULL becomes a null Oper. Combined with the IsNullOrEmpty test below, NULL,
                    // '' and a missing row all give true.
                    if (System.DBNull.Value.Equals(rdr["WdPZ_Edycja"]))
                    {
                        Oper = null;
                    }
                    else
                    {
                        Oper = rdr["WdPZ_Edycja"].ToString();
                    }
                }

                cfg.Close();
            }
            // True means the attachment is unlocked; false means another operator still holds it.
            if (string.IsNullOrEmpty(Oper))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the set and operator ID to ToggleOperatorRestriction.
        /// </summary>
        public void PrzestawDostepnoscZestawuWydrukowDlaOperatora(ZestawWydrukow zestaw, int opeID)
        {
            this.ToggleOperatorRestriction(zestaw, opeID);
        }
        #endregion

        /// <summary>
        /// Fills a print's start data, such as its name, kind, conditions, device defaults, copies,
        /// margins and author and modifier stamps. It takes them from printCache when available,
        /// otherwise from one CDN.Wydruki row. It throws InvalidOperationException when no row
        /// matches.
        /// </summary>
        public void LadujDaneStartoweWydruku(Wydruk wydruk)
        {
            // The method returns at once in two cases. One is a load already in progress for this
            // instance. The other is a print with no key at all: ID, RpWID_Raw and RpFID_Raw all
            // zero. For example, a new Wydruk with all three zero is left untouched and its
            // DaneStartoweZaladowane is not set.
            if (wydruk.LadowanieDanych || (wydruk.ID == 0 && wydruk.RpWID_Raw == 0 && wydruk.RpFID_Raw == 0))
            {
                return;
            }
            Wydruk lstWydruk = null;
            try
            {
                // The flag is set before the cache lookup, so any nested call on the same instance
                // during loading returns at the guard above.
                wydruk.LadowanieDanych = true;
                // A null result is treated as a cache miss and leads to the database query below.
                lstWydruk = printCache.LoadWydruk(wydruk);
                if (lstWydruk != null)
                {
                    // The cached instance is flagged too while its properties are read, and
                    // unflagged afterwards. The catch block unflags it as well if anything in the
                    // copy throws.
                    lstWydruk.LadowanieDanych = true;
                    // The start data fields are copied from the cached instance.
                    wydruk.RpWID = lstWydruk.RpWID_Raw;
                    wydruk.RpFID = lstWydruk.RpFID_Raw;
                    wydruk.Nazwa = lstWydruk.Nazwa;
                    wydruk.Rodzaj = lstWydruk.Rodzaj;
                    wydruk.Typ = lstWydruk.Typ;
                    wydruk.Podtyp = lstWydruk.Podtyp;
                    wydruk.WarunekPodstawowy = lstWydruk.WarunekPodstawowy;
                    wydruk.WarunekAuto = lstWydruk.WarunekAuto;
                    wydruk.DomyslnyTypUrzadzenia = lstWydruk.DomyslnyTypUrzadzenia;
                    wydruk.DrukarkaDomyslnaDB = lstWydruk.DrukarkaDomyslna;
                    wydruk.DomyslnyFormatEksportu = lstWydruk.DomyslnyFormatEksportu;
                    wydruk.WzorzecNazwyPlikuWynikowego = lstWydruk.WzorzecNazwyPlikuWynikowego;
                    wydruk.LaczPDF =lstWydruk.LaczPDF;
                    wydruk.IloscKopii = lstWydruk.IloscKopii;
                    wydruk.SortujKopie = lstWydruk.SortujKopie;
                    wydruk.KopiaEl = lstWydruk.KopiaEl;
                    wydruk.KopiaElGdzie = lstWydruk.KopiaElGdzie;
                    wydruk.PodpisCyfrowy = lstWydruk.PodpisCyfrowy;
                    wydruk.eTeczka = lstWydruk.eTeczka;
                    wydruk.eTeczkaCzesc = lstWydruk.eTeczkaCzesc;
                    wydruk.MarginesL = lstWydruk.MarginesL;
                    wydruk.MarginesG = lstWydruk.MarginesG;
                    wydruk.Duplex = lstWydruk.Duplex;
                    wydruk.Eco = lstWydruk.Eco;
                    wydruk.ZrodloDanychFirmy = lstWydruk.ZrodloDanychFirmy;
                    wydruk.OdswiezDanePoWykonaniu = lstWydruk.OdswiezDanePoWykonaniu;
                    wydruk.Wersja = lstWydruk.Wersja;
                    wydruk.Autor = lstWydruk.Autor;
                    wydruk.OpeZalID = lstWydruk.OpeZalID;
                    wydruk.OpeZalKod = lstWydruk.OpeZalKod;
                    wydruk.OpeZalNazwisko = lstWydruk.OpeZalNazwisko;
                    wydruk.TS_Zal = lstWydruk.TS_Zal;
                    wydruk.OpeModID = lstWydruk.OpeModID;
                    wydruk.OpeModKod = lstWydruk.OpeModKod;
                    wydruk.OpeModNazwisko = lstWydruk.OpeModNazwisko;
                    wydruk.TS_Mod = lstWydruk.TS_Mod;
                    // On a cache hit the database is never touched. The early return still passes
                    // through the finally block, which clears LadowanieDanych again.
                    wydruk.DaneStartoweZaladowane = true;
                    lstWydruk.LadowanieDanych = false;
                    wydruk.LadowanieDanych = false;
                    return;
                }

                wydruk.LadowanieDanych = true;
                string w = string.Empty;
                // The key is chosen here. In COM mode with no ID, the RpWID and RpFID pair is
                // used. For example, ID 0, RpWID_Raw 5 and RpFID_Raw 7 give " AND Wdr_RpWID = 5
                // AND Wdr_RpFID = 7". Every other case keys on the ID. Outside COM mode, a print
                // with ID 0 but a non-zero pair queries " AND Wdr_ID = 0".
                if (wydruk.ID == 0 && wydruk.TrybCOM)
                {
                    w = " AND Wdr_RpWID = " + wydruk.RpWID_Raw.ToString() + " AND Wdr_RpFID = " + wydruk.RpFID_Raw.ToString();
                }
                else
                {
                    w = " AND Wdr_ID = " + wydruk.ID.ToString();
                }
                using (IDbConnection cfg = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand cmd = cfg.CreateCommand();
                    // IsNull defaults turn NULLs into 0 or '' so the direct casts and conversions
                    // below do not meet DBNull. Wdr_Nazwa and the creator and modifier code,
                    // surname and timestamp columns have no default and are read as stored.
                    cmd.CommandText = OptimaContext.Instance.Data.Query
                                .Select("Wdr_ID = IsNull(Wdr_ID, 0), Wdr_RpWID = IsNull(Wdr_RpWID, 0), Wdr_RpFID = IsNull(Wdr_RpFID, 0), Wdr_Nazwa, Wdr_Rodzaj = IsNull(Wdr_Rodzaj, 0), Wdr_Typ = IsNull(Wdr_Typ, 0), Wdr_Podtyp = IsNull(Wdr_Podtyp, 0), Wdr_Warunek = IsNull(Wdr_Warunek, ''), Wdr_WarunekAuto = IsNull(Wdr_WarunekAuto, ''), Wdr_DomyslnyTypUrzadzenia = IsNull(Wdr_DomyslnyTypUrzadzenia, 0), Wdr_DrukarkaDomyslna = IsNull(Wdr_DrukarkaDomyslna, ''), Wdr_DomyslnyFormatEksportu = IsNull(Wdr_DomyslnyFormatEksportu, 0), Wdr_WzorzecNazwyPlikuWynikowego = IsNull(Wdr_WzorzecNazwyPlikuWynikowego, ''), Wdr_LaczPDF = IsNull(Wdr_LaczPDF, 0), Wdr_IloscKopii = IsNull(Wdr_IloscKopii, 0), Wdr_SortujKopie = IsNull(Wdr_SortujKopie, 0), Wdr_KopiaEl = IsNull(Wdr_KopiaEl, 0), Wdr_KopiaElGdzie = IsNull(Wdr_KopiaElGdzie, 0), Wdr_PodpisCyfrowy = IsNull(Wdr_PodpisCyfrowy, 0), Wdr_eTeczka = IsNull(Wdr_eTeczka, 0), Wdr_eTeczkaCzesc = IsNull(Wdr_eTeczkaCzesc, 0), Wdr_MarginesL = IsNull(Wdr_MarginesL, 0), Wdr_MarginesG = IsNull(Wdr_MarginesG, 0), Wdr_Duplex = IsNull(Wdr_Duplex, 0), Wdr_Eco = IsNull(Wdr_Eco, 0), Wdr_ZrodloDanychFirmy = IsNull(Wdr_ZrodloDanychFirmy, 0), Wdr_OdswiezDanePoWykonaniu = IsNull(Wdr_OdswiezDanePoWykonaniu, 0), Wdr_Wersja = IsNull(Wdr_Wersja, ''), Wdr_Autor = IsNull(Wdr_Autor, ''), Wdr_OpeZalId = IsNull(Wdr_OpeZalId, 0), Wdr_OpeZalKod, Wdr_OpeZalNazwisko, Wdr_TS_Zal, Wdr_OpeModId = IsNull(Wdr_OpeModId, 0), Wdr_OpeModKod, Wdr_OpeModNazwisko, Wdr_TS_Mod")
                                .From("CDN.Wydruki")
                                .Where("Wdr_Standardowy = " + BoolToSqlFlag(wydruk.Standardowy) + w)
                                .ToString();

                    // Every returned row is applied in turn, so if several rows match the key, the
                    // values of the last one remain.
                    IDataReader rdr = cmd.ExecuteReader();
                    Boolean read = false;
                    while (rdr.Read())
                    {
                        read = true;
                        // In COM-by-pair mode the ID is learned from the row. Otherwise the pair
                        // is filled from the row, so after loading both forms of the key are set.
                        if (wydruk.ID == 0 && wydruk.TrybCOM)
                        {
                            wydruk.ID = Convert.ToInt32(rdr["Wdr_ID"]);
                        }
                        else
                        {
                            wydruk.RpWID = Convert.ToInt32(rdr["Wdr_RpWID"]);
                            wydruk.RpFID = Convert.ToInt32(rdr["Wdr_RpFID"]);
                        }
                        wydruk.Nazwa = (string)rdr["Wdr_Nazwa"];
                        // The enum casts take the stored integer as is. A value with no named
                        // member still produces an enum value without error.
                        wydruk.Rodzaj = (RodzajWydruku)Convert.ToInt32(rdr["Wdr_Rodzaj"]);
                        wydruk.Typ = (TypWydruku)Convert.ToInt32(rdr["Wdr_Typ"]);
                        wydruk.Podtyp = (PodtypWydruku)Convert.ToInt32(rdr["Wdr_PodTyp"]);
                        wydruk.WarunekPodstawowy = (string)rdr["Wdr_Warunek"];
                        wydruk.WarunekAuto = (string)rdr["Wdr_WarunekAuto"];
                        wydruk.DomyslnyTypUrzadzenia = (UrzadzenieWydrukuTyp)Convert.ToInt16(rdr["Wdr_DomyslnyTypUrzadzenia"]);
                        wydruk.DrukarkaDomyslnaDB = (string)rdr["Wdr_DrukarkaDomyslna"];
                        wydruk.DomyslnyFormatEksportu = (UrzadzenieWydrukuFormatEksportu)Convert.ToInt16(rdr["Wdr_DomyslnyFormatEksportu"]);
                        wydruk.WzorzecNazwyPlikuWynikowego = (string)rdr["Wdr_WzorzecNazwyPlikuWynikowego"];
                        wydruk.LaczPDF = Convert.ToBoolean(rdr["Wdr_LaczPDF"]);
                        wydruk.IloscKopii = Convert.ToInt16(rdr["Wdr_IloscKopii"]);
                        wydruk.SortujKopie = Convert.ToBoolean(rdr["Wdr_SortujKopie"]);
                        wydruk.KopiaEl = Convert.ToBoolean(rdr["Wdr_KopiaEl"]);
                        wydruk.KopiaElGdzie = (ArchiwumPlikuWynikowegoWydruku)Convert.ToInt16(rdr["Wdr_KopiaElGdzie"]);
                        wydruk.PodpisCyfrowy = Convert.ToBoolean(rdr["Wdr_PodpisCyfrowy"]);
                        wydruk.eTeczka = Convert.ToBoolean(rdr["Wdr_eTeczka"]);
                        wydruk.eTeczkaCzesc = Convert.ToInt32(rdr["Wdr_eTeczkaCzesc"]);
                        wydruk.MarginesL = Convert.ToInt32(rdr["Wdr_MarginesL"]);
                        wydruk.MarginesG = Convert.ToInt32(rdr["Wdr_MarginesG"]);
                        // The stored short is mapped to a duplex mode through ToDuplexMode.
                        wydruk.Duplex = ToDuplexMode(Convert.ToInt16(rdr["Wdr_Duplex"]));
                        wydruk.Eco = Convert.ToBoolean(rdr["Wdr_Eco"]);
                        wydruk.ZrodloDanychFirmy = (ZrodloDanychFirmyDlaWydrukow)Convert.ToInt32(rdr["Wdr_ZrodloDanychFirmy"]);
                        wydruk.OdswiezDanePoWykonaniu = Convert.ToBoolean(rdr["Wdr_OdswiezDanePoWykonaniu"]);
                        wydruk.Wersja = (string)rdr["Wdr_Wersja"];
                        wydruk.Autor = (string)rdr["Wdr_Autor"];
                        wydruk.OpeZalID = Convert.ToInt32(rdr["Wdr_OpeZalID"]);
                        wydruk.OpeZalKod = (string)rdr["Wdr_OpeZalKod"];
                        wydruk.OpeZalNazwisko = (string)rdr["Wdr_OpeZalNazwisko"];
                        wydruk.TS_Zal = Convert.ToDateTime(rdr["Wdr_TS_Zal"]);
                        wydruk.OpeModID = Convert.ToInt32(rdr["Wdr_OpeModID"]);
                        wydruk.OpeModKod = (string)rdr["Wdr_OpeModKod"];
                        wydruk.OpeModNazwisko = (string)rdr["Wdr_OpeModNazwisko"];
                        wydruk.TS_Mod = Convert.ToDateTime(rdr["Wdr_TS_Mod"]);
                    }

                    // When no row matched, the flag is cleared and an exception is thrown. Its
                    // resource message names the key actually used: the RpWID and RpFID pair in
                    // COM mode, otherwise the ID.
                    if (!read)
                    {
                        wydruk.LadowanieDanych = false;
                        if (wydruk.ID == 0 && wydruk.TrybCOM)
                        {
                            throw new System.InvalidOperationException(
                                string.Format(
                                    Wydruki_Resources.Brak_wydruku_o_podanych_RpWID_i_RpFID,
                                    wydruk.RpWID_Raw.ToString(),
                                    wydruk.RpFID_Raw.ToString()));
                        }
                        throw new System.InvalidOperationException(string.Format(Wydruki_Resources.Brak_wydruku_o_podanym_ID, wydruk.ID.ToString()));

                    }

                }

                // The print is marked loaded and cached only after a successful read. A later call
                // for the same key can then take the cache path.
                wydruk.DaneStartoweZaladowane = true;
                printCache.AddWydruk(wydruk);
            }
            catch (Exception)
            {
                // On any failure, the cached instance's flag is reset so it is not left marked as
                // loading. The bare throw rethrows the original exception with its stack trace.
                if (lstWydruk != null)
                {
                    lstWydruk.LadowanieDanych = false;
                }
                throw;
            }
            finally
            {
                // This runs on every exit path, including the cache-hit return and both
                // exceptions, so the print never stays flagged as loading.
                wydruk.LadowanieDanych = false;
            }
        }

        /// <summary>
        /// Reads the ID of every standard print (Wdr_Standardowy = 1), builds a Wydruk for each,
        /// runs LadujDaneKompletneWydruku on it and reads Nazwa and Definicja. The first exception
        /// from any print propagates and ends the pass.
        /// </summary>
        public void TestLadowaniaWydrukow()
        {
            using (IDbConnection cfg = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cfg.CreateCommand();
                cmd.CommandText = OptimaContext.Instance.Data.Query
                            .Select("Wdr_ID = IsNull(Wdr_ID, 0)")
                            .From("CDN.Wydruki")
                            .Where("Wdr_Standardowy = 1")
                            .ToString();

                IDataReader rdr = cmd.ExecuteReader();
                Int32 readedID = 0;
                while (rdr.Read())
                {
                    // IsNull in the query makes a NULL ID arrive as 0, so Convert.ToInt32 always
                    // receives a value.
                    readedID = Convert.ToInt32(rdr["Wdr_ID"]);
                    Wydruk w = new Wydruk(true, readedID);
                    this.LadujDaneKompletneWydruku(w);
                    string s = w.Nazwa;
                    string def = w.Definicja;
                }
            }
        }
        #endregion
    }

}
