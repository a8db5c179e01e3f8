/*
 * Caches the stage codes from CDN.DefEtapy for one stage type, loading them on first use. It
 * serves them as single values or as a SQL CASE that shows the stage code for an id column.
 * SerwisEtapy is the same lookup fixed to type 1.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Slowniki;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public class SerwisEtapy : Etapy
    {
        public SerwisEtapy(IDataContext dataContext) : base(dataContext, 1)
        {}
    }

    public class Etapy
    {
        private readonly int _idTyp;

        private readonly IDataContext _dataContext;

        /// <summary>
        /// Null until the first load; after that it is kept for the object's lifetime, so later
        /// changes to the stage table are not seen.
        /// </summary>
        private IDictionary<int, string> _etapyLookup;

        public Etapy(IDataContext dataContext, int typ)
        {
            _dataContext = dataContext;
            _idTyp = typ;
        }

        public IDictionary<int, string> EtapyLookup
        {
            get
            {
                if (_etapyLookup == null)
                {
                    LoadSlownik();
                }
                return _etapyLookup;
            }
        }

        public bool IsEmpty
        {
            get { return EtapyLookup.Count == 0; }
        }
        
        private void LoadSlownik()
        {
            var slownikiDataAccess = new SlownikiDataAccess(_dataContext);

            _etapyLookup = slownikiDataAccess.LoadDictionary("CDN.DefEtapy", "DeT_DeTID", "DeT_Kod", "DeT_Typ", new[] { _idTyp },
                                                             string.Empty, "DeT_Lp");
        }


        public string GetValue(int id)
        {
            if (_etapyLookup == null)
            {
                LoadSlownik();
            }
            string value = string.Empty;

            // For an id not in the dictionary, TryGetValue sets value to null, so the result is
            // null rather than the empty string.
            if (_etapyLookup != null)
                _etapyLookup.TryGetValue(id, out value);

            return value;
        }
        
        [Localizable(false)]
        public string SqlCaseGetKodEtapu(string idColumnName)
        {
            // With no stages the expression is the literal '', which gives an empty string for
            // every row.
            if (EtapyLookup.Count == 0)
            {
                return "''";
            }

            var sb = new StringBuilder("CASE " + idColumnName);
            // Each entry adds one branch with quotes doubled, so stage 5 coded A'B gives WHEN 5
            // THEN 'A''B'. There is no ELSE, so an id outside the dictionary yields NULL.
            EtapyLookup.ForEach(etap => sb.AppendFormat(" WHEN {0} THEN '{1}'", etap.Key, (etap.Value ?? string.Empty).Replace("'", "''")));
            sb.Append(" END");
            return sb.ToString();

        }
    }
}
