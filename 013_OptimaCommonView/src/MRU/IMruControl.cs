/*
 * Control contract: a read-only MruContext plus setting and reading back its MRU string items.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.MRU
{
    public interface IMruControl
    {
        MruContext MruContext { get; }

        void SetMruItems(IEnumerable<string> items);
        IEnumerable<string> GetMruItems();
    }
}
