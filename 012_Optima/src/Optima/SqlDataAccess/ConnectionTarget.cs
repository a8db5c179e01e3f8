namespace lGNx8FXusS5eTnDGnp6
{
    /// <summary>
    /// The SQL login a credential connection is built for (SqlDataAccessor.BuildCredentialConnection): the program's
    /// own OptimaLogin or the server's sa. Written from its callers (DBDataAccessHelper/SqlSecurityHelper); only
    /// their members stand here.
    /// </summary>
    public enum ConnectionTarget
    {
        OptimaLogin,
        SaLogin
    }
}
