/*
 * Reads module licence rows from the HASP key server through master..xp_HASPLicenceStateInfo,
 * qualified by the part of HASPKeyServer from "::" onward. Both public methods keep only rows
 * whose FAS is in the ranges KHP..KP or HAP..SRW, or equals CRMP, AnalizyBI or AnalizyBiNoLimit.
 * One returns the earliest relevant expiry date, the other a DataTable of those rows. Each row's
 * Date column is a day count added to the fixed base date in the code, and GetModulFasName turns
 * FAS numbers into names.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using ADODB;
using CDNBase;
using Optima.Common.Licensing;
using Optima.Common.Logic.Properties;
using System.ComponentModel;

namespace Optima.Common.Logic.LicenseStateInfo
{
    using Resources = Optima.Common.Logic.Properties.Resources;
    public class LicenceStateInfo
    {
        #region Publics

        /// <summary>
        /// Means that no expiry was found; GetLicenceExpirationDate starts both minimums from it.
        /// </summary>
        public static readonly DateTime MaxLicenceDate = new DateTime(2099, 12, 31);

		[Localizable(false)]
        public DateTime GetLicenceExpirationDate()
        {
            // result tracks the earliest date among kept modules for which HASPGetLicenceStateInfo
            // returns 1; result2 tracks the earliest date among the other kept modules.
            DateTime result = MaxLicenceDate;
            DateTime result2 = MaxLicenceDate;

            IApplication application = OptimaContext.Instance.OptimaAccess.Application;

            ADODB.Connection haspConnection = application.HASPConnection;

            string keyServer = application.HASPKeyServer;
            int separatorIndex = keyServer.IndexOf("::", StringComparison.Ordinal);

            string qualifiedName = string.Empty;

            if (separatorIndex > 0)
            {
                qualifiedName = keyServer.Substring(separatorIndex);
            }

            string spname = string.IsNullOrEmpty(qualifiedName) ? string.Empty : " @QualifiedName= 'qualifiedname" + qualifiedName.Replace("'", "") + "'";

            ADODB.Recordset recordset = haspConnection.Execute("master..xp_HASPLicenceStateInfo" + spname, out object _, -1);
            if (recordset.State == 1 && !recordset.EOF)
            {
                do
                {
                    // The ranges compare numeric PrimaModul values, so every enum value between
                    // the bounds is kept, including values without their own case in
                    // GetModulFasName.
                    if ((int)recordset.Fields["FAS"].Value >= (int)PrimaModul.KHP &&
                        (int)recordset.Fields["FAS"].Value <= (int)PrimaModul.KP
                        || ((int)recordset.Fields["FAS"].Value >= (int)PrimaModul.HAP &&
                        (int)recordset.Fields["FAS"].Value <= (int)PrimaModul.SRW)
                        || ((int)recordset.Fields["FAS"].Value == (int)PrimaModul.CRMP)
                        || ((int)recordset.Fields["FAS"].Value == (int)PrimaModul.AnalizyBI)
                        || ((int)recordset.Fields["FAS"].Value == (int)PrimaModul.AnalizyBiNoLimit))
                    {
                        // Each unit of Date adds one day: a Date of 10 gives the day ten days
                        // after the base date, and 0 gives the base date itself.
                        DateTime licenceDate = new DateTime(2000, 1, 1).AddDays((int)recordset.Fields["Date"].Value);

                        if (application.HASPGetLicenceStateInfo((int)recordset.Fields["FAS"].Value) == 1)
                        {
                            if (result > licenceDate)
                            {
                                result = licenceDate;
                            }
                        }
                        else if (result2 > licenceDate)
                        {
                            result2 = licenceDate;
                        }
                    }

                    recordset.MoveNext();
                }
                while (!recordset.EOF);
            }
            // Dates from state-1 modules take precedence. With a state-1 module at day 9000 and
            // another module at day 8000, the day-9000 date is returned. result2 is returned only
            // when no state-1 date is below MaxLicenceDate, and it equals MaxLicenceDate when no
            // row qualified.
            return result < MaxLicenceDate ? result : result2;
        }

		/// <summary>
		/// Returns null when there is no HASP connection or the procedure fails with COM error code
		/// -2146824584; other COM errors propagate. A closed or empty recordset yields an empty
		/// table with the columns defined below.
		/// </summary>
		[Localizable(false)]
        public DataTable GetLicenceTable()
        {
            Connection connection;

            DataTable result = null;

            connection = OptimaContext.Instance.OptimaAccess.Application.HASPConnection;
            if (connection == null)
            {
                return null;
            }

            string getnext = null;

            string homeKeyServer = OptimaContext.Instance.OptimaAccess.Application.HASPKeyServer;
            int p = homeKeyServer.IndexOf("::");

            if (p > 0)
            {
                getnext = homeKeyServer.Substring(p);
            }

            string spname = string.IsNullOrEmpty(getnext) ? string.Empty : " @QualifiedName= 'qualifiedname" + getnext.Replace("'", "") + "'";

            string sql = "master..xp_HASPLicenceStateInfo" + spname;

            ADODB.Recordset recordset;
            try
            {
                recordset = connection.Execute(sql, out object _, -1);
            }
            catch (COMException e)
            {
                if (e.ErrorCode == -2146824584)
                {
                    return null;
                }
                else
                {
                    throw;
                }
            }

            result = new DataTable();
            result.Columns.Add("lp", typeof(System.Int32));
            result.Columns.Add("sNazwa", typeof(System.String));
            result.Columns.Add("lOryginalnaLiczba", typeof(System.Int32));
            result.Columns.Add("lAktualnaLiczba", typeof(System.Int32));
            result.Columns.Add("lData", typeof(System.DateTime));
            result.Columns.Add("lNumerFAS", typeof(System.Int32));

            if (recordset.State == 1 && !recordset.EOF)
            {
                int i = 0;
                do
                {
                    if ((int)recordset.Fields["FAS"].Value >= (int)PrimaModul.KHP &&
                        (int)recordset.Fields["FAS"].Value <= (int)PrimaModul.KP
                        || ((int)recordset.Fields["FAS"].Value >= (int)PrimaModul.HAP &&
                        (int)recordset.Fields["FAS"].Value <= (int)PrimaModul.SRW)
                        || ((int)recordset.Fields["FAS"].Value == (int)PrimaModul.CRMP)
                        || ((int)recordset.Fields["FAS"].Value == (int)PrimaModul.AnalizyBI)
                        || ((int)recordset.Fields["FAS"].Value == (int)PrimaModul.AnalizyBiNoLimit))
                    {
                        DataRow row = result.NewRow();
                        // lp numbers only the kept rows, consecutively from 1, so skipped FAS
                        // values leave no gaps.
                        row["lp"] = ++i;
                        row["sNazwa"] = GetModulFasName((int)recordset.Fields["FAS"].Value);
                        // The counts are copied as the procedure returns them. lData is converted
                        // from its day number the same way as in GetLicenceExpirationDate.
                        row["lOryginalnaLiczba"] = recordset.Fields["Original Count"].Value;
                        row["lAktualnaLiczba"] = recordset.Fields["Count"].Value;
                        DateTime data = new DateTime(2000, 1, 1).AddDays((int)recordset.Fields["Date"].Value);
                        row["lData"] = data;
                        row["lNumerFAS"] = recordset.Fields["FAS"].Value;
                        result.Rows.Add(row);
                    }
                    recordset.MoveNext();
                }
                while (!recordset.EOF);
            }
            return result;
        }
        #endregion Publics

        #region Privates

        /// <summary>
        /// Unknown FAS numbers are formatted into Modul_Default instead of causing an error.
        /// </summary>
        private static string GetModulFasName(int fas)
        {
            switch (fas)
            {
                case (int)PrimaModul.KP: return Resources.Modul_KP;
                case (int)PrimaModul.KH: return Resources.Modul_KH;
                case (int)PrimaModul.ST: return Resources.Modul_ST;
                case (int)PrimaModul.FA: return Resources.Modul_FA;
                case (int)PrimaModul.MAG: return Resources.Modul_MAG;
                case (int)PrimaModul.PK: return Resources.Modul_PK;
                case (int)PrimaModul.ANL: return Resources.Modul_ANL;
                case (int)PrimaModul.CRM: return Resources.Modul_CRM;
                case (int)PrimaModul.PKXL: return Resources.Modul_PKXL;
                case (int)PrimaModul.KHP: return Resources.Modul_KHP;
                case (int)PrimaModul.DET: return Resources.Modul_DET;
                case (int)PrimaModul.BIU: return Resources.Modul_BIU;
                case (int)PrimaModul.SRW: return Resources.Modul_SRW;
                case (int)PrimaModul.OBD: return Resources.Modul_OBD;
                case (int)PrimaModul.KB: return Resources.Modul_KB;
                case (int)PrimaModul.KBP: return Resources.Modul_KBP;
                case (int)PrimaModul.HAP: return Resources.Modul_HAP;
                case (int)PrimaModul.CRMP: return Resources.Modul_CRMP;
                case (int)PrimaModul.AnalizyBI: return Resources.Modul_AnalizyBI;
                case (int)PrimaModul.AnalizyBiNoLimit: return Resources.Modul_AnalizyBiNoLimit;
                default: return string.Format(Resources.Modul_Default, fas);
            }
        }

        #endregion Privates
    }

}
