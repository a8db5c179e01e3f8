/*
 * Looks up the form mask stored in CDN.ProZakazy for an operator and procedure pair, and memoizes
 * each answer in the ProhibitionCache passed to the constructor. SelectProcedureMaskOrDefault
 * checks the cache first. Only on a miss does it run a scalar query through the data context, and
 * it then stores the result, so later calls for the same pair can be served from the cache.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.Enums;
using Optima.Common.Logic.Cache;

namespace FormMasks
{
    internal class ProhibitionChecker
    {
        private readonly IOptimaDataContext _ctx;
        private readonly ProhibitionCache _cache;


        internal ProhibitionChecker(IOptimaDataContext ctx, ProhibitionCache cache)
        {
            _ctx = ctx;
            _cache = cache;
        }


        /// <summary>Jeżeli operator <c>nie posiada</c> wpisu w bazie CDN.ProZakazy dla procedury - null</summary>
        /// <param name="opeId">0 == MASTER</param>
        /// <param name="proId"></param>
        /// <returns>maska procedury -- trzeba masku odpakowac bitamni</returns>
        public int? SelectProcedureMaskOrDefault(int opeId, ProcedureId proId)
        {
            KeyValuePair<int, ProcedureId> key = new KeyValuePair<int, ProcedureId>(opeId, proId);
            int? prohibition = null;
			
            if (!_cache.TryGetValue(key, out prohibition))
            {
                prohibition = SelectActualProcedureMaskInCache(opeId, proId);
                // Null results are cached as well, so an operator with no row for the procedure
                // costs only one query.
                _cache.Add(key, prohibition);
            }

            return prohibition;
        }


        private int? SelectActualProcedureMaskInCache(int opeId, ProcedureId proId)
        {
            var prohibition = _ctx.Data.SqlUtils.GetSqlScalar(_ctx.Data.Query
                    .Select("PZa_MaskaFormy").From("CDN.ProZakazy")
                    .Where(_ctx.Data.Where
                        .Equals("PZa_OpeID", opeId)
                        .And.Equals("PZa_ProcID", (int)proId)
                    ).ToString(), true);
            // A missing row gives null rather than zero, which keeps "no entry" apart from a mask
            // whose value is 0.
            return prohibition != null
                ? Convert.ToInt32(prohibition)
                : default(int?);
        }
    }
}
