/*
 * Holds one sales parameter as received: its foreign id, name, integer type code and the list of
 * options chosen or offered, with no behaviour.
 */
using System.Collections.Generic;

namespace TorvoVel.SalesParameter;

public class SalesParameter : ISalesParameter
{
    public string ForeignId { get; set; }
    public string Name { get; set; }
    public List<ISalesParameterOption> Options { get; set; }
    public int Type { get; set; }
}
