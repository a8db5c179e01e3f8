/*
 * Data contract for a mail-sending action returned from the web form, giving the file path and
 * whether to encrypt; it is parsed through the DataSerializer base.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class DesktopReturnDataMailDto : DataSerializer, IDesktopReturnDataDto
    {
        /// <summary>
        /// Left at the enum default by construction; its value comes from the parsed JSON.
        /// </summary>
        private DesktopReturnDataActionType _actionType;
        [DataMember]
        public DesktopReturnDataActionType ActionType { get => _actionType; set => _actionType = value; }

        private string _filePath;
        [DataMember]
        public string FilePath { get => _filePath; set => _filePath = value; }

        private bool _encrypt;
        [DataMember]
        public bool Encrypt { get => _encrypt; set => _encrypt = value; }
    }
}
