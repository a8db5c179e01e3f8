/*
 * Static helpers that build SQL CASE fragments turning stored codes into display text: guardian,
 * priority, collection action, collection trigger and yes/no. Other helpers format minute counts
 * as "h:mm" strings. Labels come from resource classes, so the SQL carries whatever text the
 * current resources hold.
 */
using System;
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;

using Optima.Common.Enums;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public static class LogistykaOpisy
    {
        /// <summary>
        /// Looks up the service stage code for the given id through SerwisEtapy.
        /// </summary>
        public static string SerwisEtapKod(IDataContext dataContext, int typ, int id)
        {
            var etapy = new SerwisEtapy(dataContext);
            return etapy.GetValue(id);
        }

        /// <summary>
        /// Zero minutes yields an empty string. Otherwise the "#:##" format puts a colon before the
        /// last two digits, so 130 gives "1:30".
        /// </summary>
        public static string PlanowanyCzasRealizacji(DateTime @default)
        {
            var minut = @default.ToMinutesFrom1899();
            if (minut != 0)
            {
                return TimeHelper.IntToIntTime(minut).ToString("#:##");
            }
            return string.Empty;
        }

        /// <summary>
        /// Same formatting as PlanowanyCzasRealizacji, applied to a minute count directly.
        /// </summary>
        public static string CzasRealizacjiCzyn(int czas)
        {
            if (czas != 0)
            {
                return TimeHelper.IntToIntTime(czas).ToString("#:##");
            }
            return string.Empty;
        }

        [System.ComponentModel.Localizable(false)]
        public static string SqlOpiekun(string columnTypName, string columnIdName, string operatorList)
        {
            // Guardian type 8 uses the supplied operator CASE. Any other type looks up the
            // employee code in PracIdx by id, and gives an empty string when no row is found.
            string sqlOpekun = "IsNull((SELECT TOP 1 PRI_Kod FROM cdn.PracIdx WHERE PRI_PraID=" + columnIdName + "), '')";
            return "CASE " + columnTypName + " WHEN 8 THEN " + operatorList + " ELSE " + sqlOpekun + " END";
        }

        [System.ComponentModel.Localizable(false)]
        public static string SqlOpiekunName(string columnTypName, string columnIdName, string operatorList)
        {
            // Same as SqlOpiekun, but shows the employee's first name and surname instead of the
            // code.
            string sqlOpekun = "IsNull((SELECT TOP 1 PRI_Imie1 + SPACE(1) + PRI_Nazwisko As Nazwisko FROM cdn.PracIdx WHERE PRI_PraID=" + columnIdName + "), '')";
            return "CASE " + columnTypName + " WHEN 8 THEN " + operatorList + " ELSE " + sqlOpekun + " END";
        }

        [System.ComponentModel.Localizable(false)]
        internal static string SqlPriorytet(string columnName)
        {
            // Maps the four CrmPriorytet values to labels. There is no ELSE branch, so any other
            // value gives NULL.
            return string.Format("CASE {0} WHEN {1} THEN '{2}' WHEN {3} THEN '{4}' WHEN {5} THEN '{6}' WHEN {7} THEN '{8}' END", columnName, (int)CrmPriorytet.Priorytet.Najwyzszy, SerwisResources.PriorytetNajwyzszy, (int)CrmPriorytet.Priorytet.Wysoki,
                SerwisResources.PriorytetWysoki, (int)CrmPriorytet.Priorytet.Niski, SerwisResources.PriorytetNiski, (int)CrmPriorytet.Priorytet.Najnizszy, SerwisResources.PriorytetNajnizszy);
        } 

        [System.ComponentModel.Localizable(false)]
        public static string AkcjaWindykacji(string columnName)
        {
            var win = new EtapSchematuWindykacjiTypOpisy();

            // Maps the five collection stage types to their descriptions. Any other value gives
            // NULL.
            return string.Format("CASE {0} WHEN {1} THEN '{2}' WHEN {3} THEN '{4}' WHEN {5} THEN '{6}' WHEN {7} THEN '{8}' WHEN {9} THEN '{10}' END",
                columnName,
                (int)EtapSchematuWindykacjiTyp.TypWezwania, win.Description(EtapSchematuWindykacjiTyp.TypWezwania),
                (int)EtapSchematuWindykacjiTyp.TypTelefon, win.Description(EtapSchematuWindykacjiTyp.TypTelefon),
                (int)EtapSchematuWindykacjiTyp.TypList, win.Description(EtapSchematuWindykacjiTyp.TypList),
                (int)EtapSchematuWindykacjiTyp.TypEmail, win.Description(EtapSchematuWindykacjiTyp.TypEmail),
                (int)EtapSchematuWindykacjiTyp.TypZadanie, win.Description(EtapSchematuWindykacjiTyp.TypZadanie)
            );
        }

        [System.ComponentModel.Localizable(false)]
        public static string WywolanieWindykacji()
        {
            // WiL_Source 1 gives the manual label and any other value gives the automatic label.
            return "CASE WiL_Source WHEN 1 THEN '" + Properties.Resources.WywolanieWindykacji_Ręczne +
                "' ELSE '" + Properties.Resources.WywolanieWindykacji_Automatyczne + "' END";
        }

        [System.ComponentModel.Localizable(false)]
        public static string FaCyklGenerujAutomatycznie()
        {
            // FCN_GenerujAutomatycznie 1 gives the yes label, and anything else gives the no
            // label.
            return "CASE FCN_GenerujAutomatycznie WHEN 1 THEN '" + Properties.Resources.YesNoString_Yes + "' ELSE '" + Properties.Resources.YesNoString_No + "' END";
        }

    }
}
