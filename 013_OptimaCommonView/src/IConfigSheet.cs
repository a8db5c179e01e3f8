/*
 * Configuration sheet on IBaseSheet exposing the CDNBase application object.
 */
using Optima.Common.View.Presenters;

namespace Optima.Common.View
{
    public interface IConfigSheet : IBaseSheet
    {
        CDNBase.IApplication Application { get; }
    }
}
