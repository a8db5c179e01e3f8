/*
 * Import 0 and Export 1; IwdImportExportMode uses 1 and 2 for the same names.
 */
namespace Optima.Common.Logic.Iwd
{
    public enum ImportExportType
    {
        Import = 0,
        Export = 1
    }
}
