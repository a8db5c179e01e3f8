namespace Optima.Common.Logic.AiAgent
{
    /// <summary>
    /// Opisowy operator id wysylany naglowkiem HTTP <c>X-Operator-Id</c>
    /// (KRLD-3.4 §18.4): konfiguracja Optimy + operator zalogowany w programie.
    /// Wspoldzielony helper w Common.Logic — adaptery Panelu i Uzytkownika
    /// nie zawieraja wlasnej kopii (KRLD-3.4 §11.4, punkt 5).
    /// </summary>
    public static class AiAgentOperatorId
    {
        /// <summary>
        /// Zwraca sklejenie <c>[konfiguracja]/[operator]</c> dla bieżącej sesji Optimy.
        /// </summary>
        /// <param name="optimaAccess">Dostep do sesji; <c>null</c> — brak identyfikacji.</param>
        /// <returns>Opisowy operator id lub <c>null</c>, gdy operator nie jest zalogowany.</returns>
        public static string Get(IOptimaAccess optimaAccess)
        {
            // A null access object and a missing operator acronym both yield null, so callers must
            // handle a missing identifier.
            if (optimaAccess == null)
            {
                return null;
            }

            string operatorName = optimaAccess.LoginInfo?.OperatorParam?.Akronim;
            if (string.IsNullOrEmpty(operatorName))
            {
                return null;
            }

            // Example: configuration "CFG" and operator "ADMIN" give "CFG/ADMIN"; the
            // configuration name is used as is, even when it is empty.
            return $"{optimaAccess.FullConfigDatabaseName}/{operatorName}";
        }
    }
}
