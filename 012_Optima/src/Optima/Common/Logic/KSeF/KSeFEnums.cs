namespace Optima.Common.Logic.KSeF
{
  public enum KSeFOfflineCertificateState
  {
    Valid,
    Missing,
    Expired,
  }

  /// <summary>
  /// NoChange comes first, so a default decision leaves the work mode alone.
  /// </summary>
  public enum KSeFWorkModeDecisionKind
  {
    NoChange,
    EnterEmergency,
    ChangeEmergency,
    RestoreOnline,
    UpdateOutageWindow,
  }

  /// <summary>
  /// EmptyPassword is reported before any check; CannotValidate means the check itself could not
  /// run.
  /// </summary>
  public enum OfflineCertPasswordResult
  {
    Ok,
    EmptyPassword,
    InvalidPassword,
    CannotValidate,
    /// <summary>The content is not a PKCS#12 file (014 KSeFCerificateOfflineView accepts it unchecked); the validator does not return it.</summary>
    NotPkcs12,
  }
}
