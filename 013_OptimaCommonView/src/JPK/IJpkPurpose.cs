/*
 * Settable SubmissionPurpose and SubmissionMode; global:: keeps JPK from resolving to this
 * Optima.Common.View.JPK namespace.
 */
namespace Optima.Common.View.JPK
{
  /// <summary>
  /// Cel JPK.
  /// </summary>
  public interface IJpkPurpose
  {
    global::JPK.SubmissionPurposeEnum SubmissionPurpose { get; set; }

    global::JPK.SubmissionModeEnum SubmissionMode { set; get; }
  }
}
