using CDNLib;
using Optima.Common.Logic.Wydruki.AccountingOfficeClientsPrintouts.DataObjects;
using Optima.Common.Managers;
using System.Data.SqlClient;

namespace Optima.Common.Logic.Wydruki.AccountingOfficeClientsPrintouts
{
    /// <summary>
    /// Handles the printouts attached to a declaration, identified by its type and identifier.
    /// </summary>
    public interface IPrintoutsManager
    {
        /// <summary>
        /// Metoda sprawdza czy istnieją wydruki dla danej deklaracji
        /// </summary>
        bool AnyPrintoutsForDeclarationAvaliable(int dekType, int dekId);

        /// <summary>
        /// Metoda wykonuje wszystkie wydruki dla danej deklaracji
        /// </summary>
        bool ExecutePrintoutsForDeclaration(int dekType, int dekId);

        /// <summary>
        /// Metod usuwa flagę sprawdzenia wydruków dla dokumentu
        /// </summary>
        void RemovePrintoutFlagFromObdDocuments(int dekType, int dekId);
    }
}
