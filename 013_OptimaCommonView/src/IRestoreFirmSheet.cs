/*
 * Sheet contract exposing the CDNBase IApplication and an integer DatabaseID.
 */
using CDNBase;

namespace Optima.Common.View
{
    public interface IRestoreFirmSheet : IBaseSheet
    {
        IApplication Application { get; }
        int DatabaseID { get; }
    }
}
