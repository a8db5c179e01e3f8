/*
 * Caches account descriptions keyed by account number, reading each description from the column
 * named at construction. The map can be seeded from one DeE_DeNID value with every debit and
 * credit account on that id's elements. Value fills in any other number on demand with one
 * CDN.Konta lookup for the given period. Seeding and on-demand entries share one map:
 * SQL2Dictionary overwrites existing keys, while Add never does.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ADODB;
using Optima.Common.Logic;

namespace Optima.Common.View.Common
{
    /// <summary>
    /// Usprawnia wygenerowanie listy kont dla dziennika oraz dekretu nawiązującego do dziennika
    /// </summary>
    public class KontoDictionary
    {
        protected OptimaContext optimaContext;
        protected object deNID;
        protected long oobID;

        /// <summary>
        /// This column name is inserted into every query and also used to read the result field, so
        /// it must name a CDN.Konta column.
        /// </summary>
        [Localizable(false)]
        protected string accFieldName = "Acc_Nazwa";
        /// <summary>
        /// Null until first filled; each filling path creates it before use.
        /// </summary>
        protected IDictionary<string, string> konta;

        public KontoDictionary(OptimaContext AOptimaContext, [Localizable(false)] string AAccFieldName, long AOObID)
        {
            optimaContext = AOptimaContext;
            accFieldName  = AAccFieldName;
            oobID         = AOObID;
        }

        /// <summary>
        /// Unlike the other constructor, a non-null id fills the map at once.
        /// </summary>
        public KontoDictionary(OptimaContext AOptimaContext, string AAccFieldName, long AOObID, object ADeNID)
        {
            optimaContext = AOptimaContext;
            accFieldName  = AAccFieldName;
            deNID         = ADeNID;
            oobID         = AOObID;

            if (ADeNID != null)
            {
                GenerateFromDeNID(ADeNID);
            }
        }

        public void GenerateFromDeNID(object ADeNID)
        {
            if (ADeNID == null)
            {
                return;
            }

            if (konta == null)
            {
                konta = new Dictionary<string, string>();
            }

            // Debit side: each DeE_KontoWn is mapped to the description of the account joined on
            // DeE_AccWnId, and distinct drops repeated pairs.
            var sqlWn = "select distinct DeE_KontoWn as acckey, {0} " +
                         "from cdn.dekretyelem join CDN.Konta on (Acc_AccId = DeE_AccWnId) " +
                         "where DeE_AccWnId is Not Null and DeE_DeNID = {1}";
            string sqlWn1 = string.Format(sqlWn, accFieldName, ADeNID);
            SQL2Dictionary(sqlWn1);

            // The credit side runs second, so an account found on both sides keeps the value from
            // the credit query.
            var sqlMa = "select distinct DeE_KontoMa as acckey, {0} " +
                         "from cdn.dekretyelem join CDN.Konta on (Acc_AccId = DeE_AccMaId) " +
                         "where DeE_AccMaId is Not Null and DeE_DeNID = {1}";
            string sqlMa1 = string.Format(sqlMa, accFieldName, ADeNID);
            SQL2Dictionary(sqlMa1);
        }

        protected void SQL2Dictionary(string ASQL)
        {
            Recordset tmpRecordset = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(ASQL, false);
            if (tmpRecordset.RecordCount == 0)
            {
                return;
            }
            tmpRecordset.MoveFirst();
            while (!tmpRecordset.EOF)
            {
                // Indexer assignment overwrites an existing key instead of throwing on duplicates.
                konta[tmpRecordset.Fields["acckey"].Value.ToString()] = tmpRecordset.Fields[accFieldName].Value.ToString();
                tmpRecordset.MoveNext();
            }
        }

        public void Add(object AAccNazwa)
        {
            if (AAccNazwa == null)
            {
                return;
            }

            if (konta == null)
            {
                konta = new Dictionary<string, string>();
            }

            var accNazwa = AAccNazwa.ToString();
            // Only unknown numbers reach the database, and a known number keeps its first
            // description.
            if (!konta.ContainsKey(accNazwa))
            {
                string AccDescFromDB = "";
                try
                {
                    // Quotes in the number are doubled before it is placed inside the string
                    // literal.
                    AccDescFromDB =  OptimaContext.Instance.Data.SqlUtils.GetSqlScalar("select " + accFieldName + " from CDN.Konta where Acc_OObId=" + oobID + "and Acc_Numer='" + accNazwa.Replace("'", "''") + "'", false).ToString();
                } 
                catch(System.Exception)
                {}
                // Any exception from the lookup leaves an empty description cached, so the number
                // is not queried again.
                konta[accNazwa] = AccDescFromDB;
            }
        }

        public string Value(object AAccNazwa)
        {
            // Empty text returns "" without adding an entry.
            if (string.IsNullOrEmpty(AAccNazwa.ToString()))
            {
                return "";
            }

            if (konta == null)
            {
                konta = new Dictionary<string, string>();
            }

            var accNazwa = AAccNazwa.ToString();
            if (!konta.ContainsKey(accNazwa))
            {
                // Add always stores the key, even after a failed lookup, so the indexer below
                // finds it.
                Add(accNazwa);
            }
            return konta[accNazwa];
        }

    }
}
