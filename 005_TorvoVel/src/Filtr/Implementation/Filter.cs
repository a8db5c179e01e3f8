/*
 * Filter record with a nullable id, an active flag, a name and Where text, deriving from
 * WelbelioBusinessObject and implementing IFilter.
 */
using TorvoVel.Filtr;
using TorvoVel.Main;
using TorvoVel.Main.Implementation;

namespace TorvoVel.Filtr.Implementation
{
    public class Filter : WelbelioBusinessObject, IFilter
    {
        public int? Id { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public string Where { get; set; }
    }
}
