// Stands in for the OpConst catalogue of the ResourceService library (not in this repository), as far as
// KasaBankService.BnkFormatyRodzajeElementow reads it. The kinds of bank-format elements are held nowhere in this
// repository, so the catalogue is empty.
using System.Collections.Generic;

namespace ResourceService.OpConst
{
    public interface IOpConstBnkFormatyRodzajElementu
    {
        int Id { get; }

        string Name { get; }
    }

    public class OpConstBnkFormatyRodzajeElementow
    {
        public readonly IDictionary<int, IOpConstBnkFormatyRodzajElementu> itemsDictionary = new Dictionary<int, IOpConstBnkFormatyRodzajElementu>();

        public OpConstBnkFormatyRodzajeElementow(bool option, bool firstMode)
        {
        }
    }
}
