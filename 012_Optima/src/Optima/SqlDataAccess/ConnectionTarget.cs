namespace SqlDataAccess
{
    /// <summary>
    /// The SQL login a credential connection is built for (SqlDataAccessor.BuildCredentialConnection): the program's
    /// own OptimaLogin or the server's sa. Written from its callers (DBDataAccessHelper/SqlSecurityHelper); only
    /// their members stand here.
    /// </summary>
    public enum ConnectionTarget
    {
        OptimaLogin,
        SaLogin,

        // The kind of an accounting office client's declaration printout (WydrukTyp of cdn.DeklaracjeWydruki), as
        // PrintoutQuery/PrintoutParameterBuilder name it. The procedure is not in the repo: the numbers are not
        // confirmed (Brak 0, the others in the order PrintoutQuery checks them).
        Brak = 0,
        ZapisWKsiegach = 1,
        Deklaracja = 2,
        RejestrSprzedazyVAT = 3,
        RejestrZakupuVAT = 4,
        PodstawyDeklaracji = 5
    }
}
