/*
 * Data contract for a navigation action returned from the web form, naming the navigation kind,
 * the declaration id and a token. The constructor presets the action type, so a new instance is
 * already marked as NavigateToDeclaration.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    using System.Runtime.Serialization;
    using System.ServiceModel;
    [DataContract]
    public class DesktopReturnDataNavigationDto : DataSerializer, IDesktopReturnDataDto
    {
        private DesktopReturnDataActionType _actionType;
        [DataMember]
        public DesktopReturnDataActionType ActionType { get => _actionType; set => _actionType = value; }
        /// <summary>
        /// Json.NET runs this constructor before filling members, so the preset ActionType stays
        /// when the JSON lacks that field and is overwritten when the JSON provides it.
        /// </summary>
        public DesktopReturnDataNavigationDto()
        {
            ActionType = DesktopReturnDataActionType.NavigateToDeclaration;
        }
        private NavigationType _navigationType;
        [DataMember]
        public NavigationType NavigationType { get => _navigationType; set => _navigationType = value; }
        private int _declarationId;
        [DataMember]
        public int DeclarationId { get => _declarationId; set => _declarationId = value; }
        private string _token;
        [DataMember]
        public string Token { get => _token; set => _token = value; }
    }
}
