/*
 * Import 1 and Export 2; no member is 0, the enum's default.
 */
namespace Optima.Common.Logic.Iwd
{
    public enum IwdImportExportMode
    {
        Import = 1,
        Export = 2
    }
}
