/*
 * Lists CIT-8E declarations through the web declaration base. It sets only the type code that the
 * inherited mandatory filter compares with DkN_TypDeklar.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy deklaracji CIT-8e.
    /// </summary>
    public class CIT8EListaDataProvider : DeklaracjeWebCommonDataProvider
    {
        public CIT8EListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            TypDeklaracji = (int)Optima.Common.Enums.DocumentDeclaration.CIT8E;
        }
    }
}
