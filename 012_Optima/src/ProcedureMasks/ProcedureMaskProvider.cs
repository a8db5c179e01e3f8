using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.Logic.Cache;

namespace ProcedureMasks
{
    /// <summary>
    /// Klasa udostępniająca maski formatek z tabeli ProZakazy z wykorzystaniem bufora
    /// </summary>
    internal class ProcedureMaskProvider
    {
        /// <summary>
        /// Kontener danych Optima
        /// </summary>
        private readonly IOptimaDataContext optimaDataContext;

        /// <summary>
        /// Bufor tabeli ProZakazy
        /// </summary>
        private readonly ProhibitionCache ProZakazyCache;

        internal ProcedureMaskProvider(IOptimaDataContext optimaDataContext, ProhibitionCache cache)
        {
            this.optimaDataContext = optimaDataContext;
            this.ProZakazyCache = cache;
        }

        /// <summary>
        /// Pobiera dane z tabeli ProZakazy
        /// </summary>
        public int? GetProcedureMaskId(int operatorID, ProcedureId procedureID)
        {
            // The key is the pair of operator and procedure, so each operator has a separate
            // cached entry for every screen.
            KeyValuePair<int, ProcedureId> key = new KeyValuePair<int, ProcedureId>(operatorID, procedureID);
            int? MaskaFormatki;
            MaskaFormatki = null;

            // A missing database row is cached as null as well, so later lookups for that pair
            // never go back to the database.
            if (!ProZakazyCache.TryGetValue(key, out MaskaFormatki))
            {
                MaskaFormatki = GetdatafromDb(operatorID, procedureID);
                // Add runs after a miss with no lock; what a repeated key does depends on
                // ProhibitionCache.
                ProZakazyCache.Add(key, MaskaFormatki);
            }

            return MaskaFormatki;
        }

        /// <summary>
        /// Pobiera dane z bazy
        /// </summary>
        /// <param name="ouZakaz">Wartosc PZa_OpeID</param>
        /// <param name="procZakaz">Wartosc PZa_ProcID</param>
        private int? GetdatafromDb(int ouZakaz, ProcedureId procZakaz)
        {
            var data = optimaDataContext.Data.SqlUtils.GetSqlScalar(optimaDataContext.Data.Query
                .Select("PZa_MaskaFormy")
                .From("CDN.ProZakazy")
                .Where(optimaDataContext.Data.Where
                    .Equals("PZa_OpeID", ouZakaz)
                    .And
                    .Equals("PZa_ProcID", (int)procZakaz).ToString()).ToString(), true);
            // A row with no value returns null, and any value that is present is converted to an
            // Int32.
            return data != null ? Convert.ToInt32(data) : (int?)null;
        }
    }
}
