/*
 * Response model whose one member, Rid, can be set by a deserializer.
 */
namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    public class CSMRid
    {
        public string Rid { get; set; }
    }
}
