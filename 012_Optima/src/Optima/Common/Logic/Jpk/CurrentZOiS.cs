namespace Optima.Common.Logic.JPK
{
    public static class CurrentZOiS
    {
        /// <summary>
        /// Zwraca typ formularza ZOiS dla bieżącego okresu obrachunkowego.
        /// </summary>
        /// <returns>Typ formularza ZOiS.</returns>
        public static string Get()
        {
            // Uses the accounting period currently set in the configuration.
            return Get(OptimaContext.Instance.ConfigService.BiezacyOkresObrachunkowyID);
        }
        
		    /// <summary>
        /// Zwraca typ formularza ZOiS dla okresu obrachunkowego o identfikatorze przekazanym w parametrze.
        /// </summary>
        /// <param name="id">Identyfikator okresu obrachunkowego.</param>
        /// <returns>Typ formularza ZOiS.</returns>
        public static string Get(int id)
        {
            // Returns an empty string when no period has this id; a stored NULL becomes an empty
            // string as well.
            var query =
                "if exists(select * from cdn.OkresyObrach where OOb_OObID = @id) " +
                "select OOb_TypZOiS from cdn.OkresyObrach where OOb_OObID = @id; " +
                "else select '';";

            // A parameterised query, so the id never enters the SQL text.
            var result = OptimaContext.Instance.Data.SqlUtils.GetSqlScalar(query, false, new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int) { Value = id });
                
            return result != null ? result.ToString() : string.Empty;
        }
    }
}
