/*
 * Initialable view that also exposes a list of further initialable views.
 */
using System.Collections.Generic;

namespace Optima.Common.View
{
    public interface IExtendedInitialableView : IInitialableView
    {
        IList<IInitialableView> InitializationList { get; }
    }
}
