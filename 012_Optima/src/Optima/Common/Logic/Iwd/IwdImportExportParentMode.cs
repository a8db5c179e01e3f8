/*
 * BR 1 and SOA 2; the default 0 matches no member.
 */
namespace Optima.Common.Logic.Iwd
{
    public enum IwdImportExportParentMode
    {
        BR = 1,
        SOA = 2
    }
}
