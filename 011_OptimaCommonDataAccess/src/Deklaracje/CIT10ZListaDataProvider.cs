/*
 * Lists CIT-10Z declarations by reusing the web declaration list. It only sets the type code that
 * the inherited mandatory filter compares with DkN_TypDeklar.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy deklaracji CIT-10.
    /// </summary>
    public class CIT10ZListaDataProvider : DeklaracjeWebCommonDataProvider
    {
        public CIT10ZListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            TypDeklaracji = (int)Optima.Common.Enums.DocumentDeclaration.CIT10Z;
        }
    }
}
