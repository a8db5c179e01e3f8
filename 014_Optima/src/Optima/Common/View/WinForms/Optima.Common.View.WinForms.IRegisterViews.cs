/*
 * Contract for registering child, tool and dialog forms or any IRegisterable, and for enumerating
 * the registered views.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms
{
    public interface IRegisterViews
    {
        void RegisterChild(OpForm child);
        void RegisterTool(OpForm child);
        void RegisterDialog(OpForm dialog);
        void Register(IRegisterable registerable);
        IEnumerable<IRegisterable> RegisteredViews { get; }
    }
}
