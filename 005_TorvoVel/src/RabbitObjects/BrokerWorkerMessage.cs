/*
 * Carries one broker worker message as a bag of settable properties with no logic of its own.
 * Non-null integers identify the external system, its action code and the object. Nullable
 * integers leave the second object, the types and the users optional. The string fields hold free
 * text, a JSON payload and exception details.
 */
namespace TorvoVel.RabbitObjects;

public class BrokerWorkerMessage
{
    public string FGUID { get; set; }
    public int ExternalSystemId { get; set; }
    public int ExternalSystemActionCode { get; set; }
    public int ObjectId { get; set; }
    /// <summary>
    /// The second object and both type codes are nullable, so a message about a single untyped
    /// object leaves them null rather than zero.
    /// </summary>
    public int? ObjectType { get; set; }
    public int? Object2Id { get; set; }
    public int? ObjectType2 { get; set; }
    public int? SystemUserId { get; set; }
    public string SystemUsername { get; set; }
    public int? EventUserId { get; set; }
    public string FUserId { get; set; }
    public string ObjectText { get; set; }
    public string ErrorMessage { get; set; }
    public string ObjectJSON { get; set; }
    public string ExceptionMessage { get; set; }
    public string ExceptionStackTrace { get; set; }
}
