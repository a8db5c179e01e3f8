/*
 * Change-tracked mapping record for document triggers, holding ids, names, priority, dimension and
 * workstation settings. Each of the twelve properties keeps its value in a private field. Only
 * when a new value differs from the stored one does the setter call SetEntityState from the base
 * class with Modified and the property's own name, so each real change is reported by name.
 */
using TorvoVel.Enums.Extensions;
using TorvoVel.Integration.Documents;
using TorvoVel.Main;
using TorvoVel.Main.Implementation;

namespace TorvoVel.Integration.Baselinker.Implementation
{
    public class IntegrationDocumentTriggerMap : WelbelioBusinessObject, IIntegrationDocumentTriggerMap
    {
        /// <summary>
        /// The fields start at 0, null or false, so assigning those same values to a new object
        /// reports no change.
        /// </summary>
        private int _id;
        private string _triggerName;
        private int _triggerId;
        private int? _sourceId;
        private string _deliveryName;
        private string _dimension;
        private int? _userId;
        private int? _documentTypeId;
        private int _triggerPriority;
        /// <summary>
        /// WorkstationUnset and DimensionUnset are flags kept apart from Workstation and Dimension;
        /// setting one does not change the other.
        /// </summary>
        private bool _workstationUnset;
        private string _workstation;
        private bool _dimensionUnset;

        public int Id
        {
            get => _id;
            set
            {
                // The check runs before the assignment: setting Id from 5 to 5 does nothing, while
                // 5 to 7 stores 7 and reports "Id".
                if (_id == value) return;
                _id = value;
                SetEntityState(EntityStateType.Modified, nameof(Id));
            }
        }

        public string TriggerName
        {
            get => _triggerName;
            set
            {
                // String == compares content ordinally and case-sensitively, so an equal string
                // from another instance is ignored, but a change from "abc" to "ABC" is reported.
                if (_triggerName == value) return;
                _triggerName = value;
                SetEntityState(EntityStateType.Modified, nameof(TriggerName));
            }
        }

        public int TriggerId
        {
            get => _triggerId;
            set
            {
                if (_triggerId == value) return;
                _triggerId = value;
                SetEntityState(EntityStateType.Modified, nameof(TriggerId));
            }
        }

        public int? SourceId
        {
            get => _sourceId;
            set
            {
                // Nullable comparison treats null and null as equal and null and 0 as different,
                // so clearing SourceId from 0 to null is reported.
                if (_sourceId == value) return;
                _sourceId = value;
                SetEntityState(EntityStateType.Modified, nameof(SourceId));
            }
        }

        public string DeliveryName
        {
            get => _deliveryName;
            set
            {
                if (_deliveryName == value) return;
                _deliveryName = value;
                SetEntityState(EntityStateType.Modified, nameof(DeliveryName));
            }
        }

        public string Dimension
        {
            get => _dimension;
            set
            {
                if (_dimension == value) return;
                _dimension = value;
                SetEntityState(EntityStateType.Modified, nameof(Dimension));
            }
        }

        public int? UserId
        {
            get => _userId;
            set
            {
                if (_userId == value) return;
                _userId = value;
                SetEntityState(EntityStateType.Modified, nameof(UserId));
            }
        }

        public int? DocumentTypeId
        {
            get => _documentTypeId;
            set
            {
                if (_documentTypeId == value) return;
                _documentTypeId = value;
                SetEntityState(EntityStateType.Modified, nameof(DocumentTypeId));
            }
        }

        public int TriggerPriority
        {
            get => _triggerPriority;
            set
            {
                // Same pattern, so setting TriggerPriority to 0 on a fresh object makes no
                // SetEntityState call.
                if (_triggerPriority == value) return;
                _triggerPriority = value;
                SetEntityState(EntityStateType.Modified, nameof(TriggerPriority));
            }
        }
        public string Workstation
        {
            get => _workstation;
            set
            {
                if (_workstation == value) return;
                _workstation = value;
                SetEntityState(EntityStateType.Modified, nameof(Workstation));
            }
        }

        public bool WorkstationUnset
        {
            get => _workstationUnset;
            set
            {
                if (_workstationUnset == value) return;
                // Modified is passed for every change, whatever the object's current state.
                _workstationUnset = value;
                SetEntityState(EntityStateType.Modified, nameof(WorkstationUnset));
            }
        }

        public bool DimensionUnset
        {
            get => _dimensionUnset;
            set
            {
                if (_dimensionUnset == value) return;
                _dimensionUnset = value;
                SetEntityState(EntityStateType.Modified, nameof(DimensionUnset));
            }
        }
    }
}
