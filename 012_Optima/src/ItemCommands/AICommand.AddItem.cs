/*
 * Adds a new item for the AI assistant from a required name, an optional price and an optional
 * group code. ExecuteCore rejects a missing name, or a name that already matches an item exactly.
 * It then opens a session, creates the item and assigns its code, either through the configured
 * auto-numbering in GenerateAutoKodSchema or by deriving a unique code from the name. It fills in
 * the unit and VAT rate when they are empty, links the group if its code resolves, sets the price
 * and saves. The saved name is returned in ItemInput.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using AiAssistantCommands;
using CDNBase;
using CDNTwrb1;
using ItemModels;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Licensing;
using Sales.Integration;

namespace ItemCommands
{
    [CommandAttributes.AiAssistantCommand(AiAssistantCommandType.AddItem)]
    [SmartAssembly.Attributes.DoNotPruneAttribute]
    [SmartAssembly.Attributes.DoNotPruneType]
    internal class AddItemCommand : LicensedCommandBase<ItemInput>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { (ProcedureId)25003 };
        }

        /// <summary>
        /// Declares two license values alongside the procedure id; the values are passed through as
        /// given.
        /// </summary>
        public override IReadOnlyCollection<License> Licenses()
        {
            return new[] { (License)4194304, (License)8192 };
        }

        private static bool HasParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, ItemInput result)
        {
            if (!HasParam(parameters, "towar_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }

            // The price defaults to zero when it is not supplied. It is written to the price entry
            // unconditionally further down, so an item created without a price gets zero.
            decimal price = default(decimal);

            if (HasParam(parameters, "cena"))
            {
                price = Convert.ToDecimal(parameters["cena"], CultureInfo.InvariantCulture);
            }

            string grupaTowaru = string.Empty;
            if (HasParam(parameters, "towar_grupa"))
            {
                grupaTowaru = parameters["towar_grupa"].ToString();
            }

            string towarNazwa = parameters["towar_nazwa"].ToString();

            SalesDataAccess helper = new SalesDataAccess(Context);

            // Uses the exact-name lookup, so a duplicate name disables the result before any
            // session is opened.
            if (helper.GetItemIdByExactName(towarNazwa) != 0)
            {
                result.IsEnabled(false);
                return;
            }

            using (AdoSessionClass session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                ITowar towar = (ITowar)((CDNBase.ICollection)session.CreateObject("CDN.Towary", null)).AddNew(null);
                // Auto-numbering runs unless it is switched off or the first scheme part is "ean".
                // In those two cases the code is built from the name in the else branch.
                bool autoNum = Context.ConfigAccess.GetBoolValue("TowarAutonumeracja");

                if (autoNum && Context.ConfigAccess.GetValue("TowarAutonumeracjaSchematCzlon1") != "ean")
                {
                    if (Context.ConfigAccess.GetValue("TowarAutonumeracjaSchematCzlon1") == "seria")
                    {
                        // For the "seria" scheme the default series name is read first, because
                        // GenerateAutoKodSchema builds the code from towar.AutoKodSeria. If no
                        // default row exists, the series keeps whatever value the new object
                        // already has.
                        object seriaDefObject = Context.Data.SqlUtils.GetSqlScalar($"SELECT TOP 1 CTAS_Nazwa FROM CDN.CfgTowarAutonumerSerie WHERE CTAS_Domyslna=1", false);

                        if (seriaDefObject != null && seriaDefObject != System.DBNull.Value)
                        {
                            towar.AutoKodSeria = seriaDefObject.ToString();
                        }
                    }

                    GenerateAutoKodSchema(towar, Context);
                }
                else
                {
                    // The code starts as the first 50 characters of the name in upper case. While
                    // that code already exists, a suffix is appended to a shortened name prefix so
                    // the total stays within 50. Example: a 60-character name first tries its
                    // 50-character prefix, then its 48-character prefix plus "_1", then "_2", and
                    // so on; at "_10" the prefix drops to 47.
                    string towarKod = string.Empty;
                    towarKod = towarNazwa.Substring(0, Math.Min(towarNazwa.Length, 50)).ToUpper();

                    int iterationCount = 1;

                    while (true)
                    {
                        string existsQuery = "IF EXISTS (SELECT Twr_Kod FROM CDN.Towary WHERE Twr_Kod=@kod) SELECT 1 ELSE SELECT 0";
                        // Each pass runs a parameterized existence query. The loop ends only when
                        // a candidate code is not found in CDN.Towary.
                        int doesExist = Context.Data.SqlUtils.GetSqlInt(existsQuery, false, new SqlParameter("@kod", towarKod));

                        if (doesExist == 0)
                        {
                            break;
                        }

                        string iterSuffix = $"_{iterationCount.ToString()}";
                        string availableSpace = towarNazwa.Substring(0, Math.Min(towarNazwa.Length, 50 - iterSuffix.Length));
                        var newCode = (availableSpace + iterSuffix).ToUpper();
                        towarKod = newCode;

                        iterationCount++;
                    }

                    towar.Kod = towarKod;
                }

                towar.Nazwa = towarNazwa;

                // Picks a unit when the new item has none. A name starting with "SZT" and shorter
                // than five characters wins at once. Otherwise a name starting with "SZTU"
                // replaces any earlier pick, and any other "SZT" name is taken only if nothing was
                // picked yet.
                if (towar.JM.Length == 0)
                {
                    foreach (string jmNazwa in Context.ConfigService.JednostkiMiarNazwy)
                    {
                        if (jmNazwa.ToUpper().StartsWith("SZT") && jmNazwa.Length < 5)
                        {
                            towar.JM = jmNazwa;
                            break;
                        }
                        else if (jmNazwa.ToUpper().StartsWith("SZTU"))
                        {
                            towar.JM = jmNazwa;
                        }
                        else if (jmNazwa.ToUpper().StartsWith("SZT") && towar.JM.Length == 0)
                        {
                            towar.JM = jmNazwa;
                        }
                    }
                }

                if(towar.StawkaVat.Length == 0)
                {
                    // Every entry whose value equals the literal "23.00 %" is assigned. All
                    // matches carry the same value, so the item gets that rate if it is listed;
                    // otherwise StawkaVat stays empty.
                    foreach (var vatStawka in Context.ConfigService.StawkiVatLpSymbol_PL)
                    {
                        if (vatStawka.Value == "23.00 %")
                        {
                            towar.StawkaVat = vatStawka.Value;
                        }
                    }
                }

                if (grupaTowaru != string.Empty)
                {
                    // An unknown group code returns zero and is skipped without error, so the item
                    // is still created, just without a group.
                    int grupId = helper.GetProductGroupIdByCode(grupaTowaru);

                    if (grupId != 0)
                    {
                        // The group id is both added to the item's Grupy collection and stored as
                        // its TwGGIDNumer.
                        var twg = ((ITwrGrupa)towar.Grupy.AddNew(Type.Missing));
                        twg.GRONumer = grupId;
                        towar.TwGGIDNumer = grupId;
                    }
                }

                ((ICena)towar.Ceny[string.Format("TwC_TwCNumer = {0}", towar.NumerCeny)]).Wartosc = price;
                session.Save();
                GC.KeepAlive(session);
                result.IsEnabled(true);
                result.Nazwa = towar.Nazwa;
            }
        }

        /// <summary>
        /// Picks the next free auto-number for the item's series and writes it to AutoKodNumer and
        /// AutoKodWartoscKodSkrot. It starts from MAX(Twr_AutoKodNumer) for the series, or zero
        /// when there is none, and increments. It formats with "D", or with "D&lt;n&gt;" when the
        /// second scheme part is "numer_z" and a positive digit count is configured. It repeats
        /// until no item has the resulting code. Example: a maximum of 41 with five digits gives
        /// 00042.
        /// </summary>
        private void GenerateAutoKodSchema(ITowar towar, OptimaContext context)
        {
            string seria = towar.AutoKodSeria;
            string separator = "";
            string numer = "";
            int nextNumber = 0;
            string czlon1 = context.ConfigAccess.GetValue("TowarAutonumeracjaSchematCzlon1");
            string format = "D";

            // A separator is used only when the first scheme part is "grupa" or "seria" and a
            // series is set; otherwise the separator stays empty.
            if ((czlon1 == "grupa" || czlon1 == "seria") && seria.Length > 0)
            {
                separator = context.ConfigAccess.GetValue("TowarAutonumeracjaSeparator");
            }

            if (context.ConfigAccess.GetValue("TowarAutonumeracjaSchematCzlon2") == "numer_z")
            {
                int qty = context.ConfigAccess.GetIntValue("TowarAutonumeracjaIloscCyfr");

                if (qty > 0)
                {
                    format = $"D{qty.ToString()}";
                }
            }

            var maxNr = context.Data.SqlUtils.GetSqlScalar($"SELECT MAX(Twr_AutoKodNumer) FROM CDN.towary WHERE Twr_AutoKodSeria='{seria.Replace("'", "''")}'", false);

            if (maxNr == null || maxNr == System.DBNull.Value)
            {
                nextNumber = 0;
            }
            else
            {
                nextNumber = Convert.ToInt32(maxNr);
            }

            object verify;

            do
            {
                nextNumber++;
                numer = separator + nextNumber.ToString(format);

                // If the series plus separator and number would exceed 50 characters, the local
                // series copy is trimmed from the end by the overflow. This changes only the code
                // checked below, not towar.AutoKodSeria.
                if ((seria.Length + numer.Length) > 50)
                {
                    int diff = (seria.Length + numer.Length) - 50;
                    seria = seria.Substring(0, seria.Length - diff);
                }

                var kod = seria + separator + nextNumber.ToString(format);
                verify = context.Data.SqlUtils.GetSqlScalar(string.Format("SELECT 1 FROM CDN.towary WHERE twr_kod='{0}'", kod.ToUpper().Replace("'", "''")), false);
            } while (verify != null && verify != System.DBNull.Value);

            towar.AutoKodWartoscKodSkrot = nextNumber.ToString(format);
            towar.AutoKodNumer = nextNumber;
        }
    }
}
