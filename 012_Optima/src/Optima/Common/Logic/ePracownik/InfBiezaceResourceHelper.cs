namespace Optima.Common.Logic.Utils
{
    /// <summary>
    /// SQL texts of the current-information queries (pl_NNN) kept in the AnalizySQL resources. Written from its caller
    /// (ePracownikXmlHelper.LiczbaObiektowKadrowych): the text is read under its name (no placeholders are filled).
    /// The AnalizySQL resources are not in the first commit, so reading throws MissingManifestResourceException here.
    /// </summary>
    public class InfBiezaceResourceHelper
    {
        private readonly OptimaContext context;

        public InfBiezaceResourceHelper(OptimaContext context)
        {
            this.context = context;
        }

        public string PrepareResourceSql(string name)
        {
            return AnalizySQL.AnalizySQL.ResourceManager.GetString(name);
        }
    }
}
