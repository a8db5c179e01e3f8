using System;
using System.Collections.Generic;

namespace TorvoVel.Main.Implementation
{
    /// <summary>
    /// Base of the platform's business objects: tracked setters report here, so the object knows
    /// its state and which of its properties changed.
    /// </summary>
    [Serializable]
    public abstract class WelbelioBusinessObject : IWelbelioBusinessObject
    {
        public enum EntityStateType
        {
            Unchanged,
            Added,
            Modified,
            Deleted
        }

        private EntityStateType _entityState;
        private HashSet<string> _modifiedProperties;

        public EntityStateType EntityState => _entityState;

        public bool IsPropertyModified(string propertyName)
        {
            return _modifiedProperties != null && _modifiedProperties.Contains(propertyName);
        }

        protected void SetEntityState(EntityStateType entityState, string propertyName)
        {
            _entityState = entityState;
            (_modifiedProperties ??= new HashSet<string>()).Add(propertyName);
        }
    }
}
