/*
 * Data contract for one action returned from the web form, carrying the action kind, the
 * declaration state and the form's return data; it inherits JSON handling from DataSerializer.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class DesktopReturnDataDto : DataSerializer, IDesktopReturnDataDto
    {
        private DesktopReturnDataActionType _actionType;
        /// <summary>
        /// DocumentInfo parses every returned action as this type first, only to read this value
        /// and choose the concrete DTO.
        /// </summary>
        [DataMember]
        public DesktopReturnDataActionType ActionType { get => _actionType; set => _actionType = value; }

        private DeclarationState _declarationState;
        [DataMember]
        public DeclarationState DeclarationState { get => _declarationState; set => _declarationState = value; }

        private IDeclarationReturnData _formReturnData;
        [DataMember]
        public IDeclarationReturnData FormReturnData { get => _formReturnData; set => _formReturnData = value; }
    }
}
