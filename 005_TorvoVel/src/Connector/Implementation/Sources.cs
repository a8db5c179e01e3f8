/*
 * Names a source, optionally linked to an external system. Only Name calls SetEntityState, on
 * every assignment. DisplayName appends the system name in parentheses, so "Shop" with "ERP" gives
 * "Shop (ERP)", while a blank system name returns Name alone.
 */
using TorvoVel.Main.Implementation;

namespace TorvoVel.Connector.Implementation
{
    public class Sources : WelbelioBusinessObject, ISources
    {
        public int? Id { get; set; }

        private string _name { get; set; }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                SetEntityState(EntityStateType.Modified, "Name");
            }
        }

        public int? ExternalSystemId { get; set; }
        public string ExternalSystemName { get; set; }
        public string DisplayName
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ExternalSystemName) ? $"{Name} ({ExternalSystemName})" : Name;
            }
        }
    }
}
