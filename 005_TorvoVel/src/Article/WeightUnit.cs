namespace TorvoVel.Article
{
    /// <summary>
    /// Weight units ArticleExtensions converts between; unset stands for a unit text it does not recognise.
    /// </summary>
    public enum WeightUnit
    {
        unset,
        g,
        dkg,
        kg,
        t
    }
}
