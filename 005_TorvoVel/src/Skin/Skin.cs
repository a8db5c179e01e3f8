/*
 * Plain data holder for a skin: identity, name, description, active and selected flags, and the
 * list of elements it owns.
 */
using System.Collections.Generic;

namespace TorvoVel.Skin
{
    public class Skin : ISkin
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Active { get; set; }

        public bool Selected { get; set; }

        public IList<ISkinElement> SkinElementList { get; set; }
    }
}
