// Stands in for the UPO (official receipt of KSeF) answer types of the KSeF client library (KSeFConnector2): one answer
// a sending session, with the session's status and the receipt of the documents the session took in. Written from
// the ERP's callers (013 KSeF2Sender.GetUpo, KSeFUPOPickupJob); the library's services are not here.
namespace KSeFConnector.ApiKsef.Enums
{
    /// <summary>Status of a KSeF sending session; the callers compare it with Sukces (200, as KSeFUPOPickupJob reads it).</summary>
    public enum SesjaStatusEnum
    {
        Sukces = 200
    }
}

namespace KSeFConnector.Entity
{
    using KSeFConnector.ApiKsef.Enums;

    /// <summary>The UPO answer for one sending session.</summary>
    public class UpoSesji
    {
        /// <summary>Status of the session; null when the server gave none.</summary>
        public SesjaStatus SessionStatus { get; set; }

        /// <summary>The receipt; null when the session has none yet.</summary>
        public Upo Result { get; set; }
    }

    public class SesjaStatus
    {
        public SesjaStatusEnum StatusEnum { get; set; }

        public string Description { get; set; }
    }

    /// <summary>Urzędowe poświadczenie odbioru: the documents the session took in.</summary>
    public class Upo
    {
        public UpoDokument[] Dokument { get; set; } = new UpoDokument[0];
    }

    public class UpoDokument
    {
        public string NumerFaktury { get; set; }
    }
}
