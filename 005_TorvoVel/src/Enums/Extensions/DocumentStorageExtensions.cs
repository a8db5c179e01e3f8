/*
 * Classifies warehouse document types into inbound, outbound or relocation operations. It is a
 * single mapping with no state.
 */
namespace TorvoVel.Enums.Extensions
{
    public static class DocumentStorageExtensions
    {
        /// <summary>
        /// Zwraca typ operacji magazynowej <see cref="DocumentStorageOperationTypes"/> na podstawie
        /// typu dokumentu magazynowego <see cref="DocumentStorageTypes"/>.
        /// </summary>
        /// <param name="documentStorageTypes">Typ dokumentu magazynowego</param>
        /// <returns>Typ operacji magazynowej</returns>
        public static DocumentStorageOperationTypes GetOperationType(this DocumentStorageTypes documentStorageTypes)
        {
            // Types not listed, including any enum member added later, fall to Unset until a case
            // is written for them.
            switch (documentStorageTypes)
            {
                case DocumentStorageTypes.PM:
                case DocumentStorageTypes.INO:
                case DocumentStorageTypes.INK:
                case DocumentStorageTypes.BO:
                case DocumentStorageTypes.GPM:
                case DocumentStorageTypes.KS:
                case DocumentStorageTypes.CPM:
                    return DocumentStorageOperationTypes.Inbound;
                case DocumentStorageTypes.WM:
                case DocumentStorageTypes.GWM:
                case DocumentStorageTypes.CWM:
                    return DocumentStorageOperationTypes.Outbound;
                case DocumentStorageTypes.MP:
                case DocumentStorageTypes.GMP:
                case DocumentStorageTypes.CMP:
                    return DocumentStorageOperationTypes.Relocation;
                default:
                    return DocumentStorageOperationTypes.Unset;
            }
        }
    }
}
