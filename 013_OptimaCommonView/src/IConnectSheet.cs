/*
 * Sheet contract combining several view roles with Simple and CreateBase flags and a read-only
 * NewDatabaseID.
 */
using Optima.Common.Logic;

namespace Optima.Common.View
{
    public interface IConnectSheet : IBaseSheet, IComplexView, IAfterLoadView, IIdentifiedView, IInitialableView, IProceduralView
    {
        bool Simple { get; set; }
        bool CreateBase { get; set; }
        int NewDatabaseID { get; }
    }
}
