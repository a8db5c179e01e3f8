/*
 * Checks an AI-assistant request to add a fixed-asset depreciation entry. The request must give an
 * asset inventory number, a month and a year that can be used, and exactly one matching asset must
 * be found. The asset is then opened in a session and the result is filled with the normalized
 * values. The result is disabled first, so every failed check returns a disabled result, and it is
 * enabled only when all checks pass. ParseMonth accepts a number from 1 to 12 or a Polish month
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CDNBase;
using CDNHlmn;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.DataReaders;
using Optima.Common;
using AssetDepreciationParams;
using AiAssistantCommands;
using CommandAttributes;
using FixedAssetReaders;
using Licensing = Optima.Common.Licensing;

namespace AssetDepreciationCommands
{
    [AiAssistantCommand(AiAssistantCommandType.AddAssetDepreciation)]
    internal class AddAssetDepreciationCommand : LicensedCommandBase<DepreciationArgs>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)20400 };
        }

        public override IReadOnlyCollection<Licensing.License> Licenses()
        {
            return new[] { Licensing.License.MultimodulAsystent };
        }

        /// <summary>
        /// True only when the key exists and its value is non-null; an empty string still counts as
        /// present, which is why the inventory number is checked for emptiness separately.
        /// </summary>
        private static bool HasValue(IDictionary<string, object> dict, string key)
        {
            return dict.ContainsKey(key) && dict[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, DepreciationArgs result)
        {
            // Starting disabled lets each early return below report failure with no further work.
            result.IsEnabled(false);
            if (!HasValue(parameters, "srodek_trwaly"))
                return;
            var srt_sr_nr = parameters["srodek_trwaly"].ToString();
            if (string.IsNullOrEmpty(srt_sr_nr))
                return;
            if (!HasValue(parameters, "miesiac"))
                return;
            // ParseMonth returns 0 for anything it cannot map, so 0 serves as the rejection value.
            var tmpl_mont = ParseMonth(parameters["miesiac"].ToString());
            if (tmpl_mont== 0)
                return;
            if (!HasValue(parameters, "rok"))
                return;
            // Convert.ToInt32 throws on non-numeric text such as "abc" rather than returning 0;
            // only a literal 0 is rejected here, and negative years pass.
            var rok = Convert.ToInt32(parameters["rok"].ToString());
            if (rok == 0)
                return;

            // Looks up the asset id by inventory number, passed as a SQL parameter, limited to
            // rows with SrT_Stan = 0 and SrT_Typ = 11.
            DataTable dt = ((IDataReaderQueryResult)new SrtFixedAssetsDataReader(Context).Select("SrT_SrTID").FromDefaultSource()
                                  .Where("SrT_Stan = 0 AND SrT_Typ = 11 AND SrT_NrInwent = @NrInwent"))
                                  .GetSqlDataTable(new SqlParameter("@NrInwent", System.Data.SqlDbType.NVarChar) { Value = srt_sr_nr });

            // Both zero matches and duplicate inventory numbers abort, so a filled result always
            // names a single asset.
            if (dt.Rows.Count != 1)
                return;
            var srt_id = Convert.ToInt32(dt.Rows[0]["SrT_SrTID"]);
            using (var session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                var srt = (CDNSrtb.SrodekTrwaly)session.CreateObject("CDN.SrodkiTrwale", $"SrT_SrTID = '{srt_id}'");
                // Result fields are set only after the asset is found: inputs "KT/1", "marzec" and
                // "2024" yield srodek_trwaly "KT/1", miesiac 3 and rok 2024.
                result.srodek_trwaly = srt_sr_nr;
                result.rok = rok;
                result.miesiac = tmpl_mont;
                result.IsEnabled(true);
            }
        }

        private int ParseMonth(string value)
        {
            if (string.IsNullOrEmpty(value))
                return 0;
            // Numeric text is tried first: "3" gives 3, while "13" or "0" falls through to the
            // name match and ends at 0.
            if (int.TryParse(value, out var month) && month >= 1 && month <= 12)
                return month;
            // ToUpper uses the current culture, so "marzec" and "MARZEC" both give 3.
            switch (value.ToUpper())
            {
                case "STYCZEŃ": return 1;
                case "LUTY": return 2;
                case "MARZEC": return 3;
                case "KWIECIEŃ": return 4;
                case "MAJ": return 5;
                case "CZERWIEC": return 6;
                case "LIPIEC": return 7;
                case "SIERPIEŃ": return 8;
                case "WRZESIEŃ": return 9;
                case "PAŹDZIERNIK": return 10;
                case "LISTOPAD": return 11;
                case "GRUDZIEŃ": return 12;
                default: return 0;
            }
        }
    }
}
