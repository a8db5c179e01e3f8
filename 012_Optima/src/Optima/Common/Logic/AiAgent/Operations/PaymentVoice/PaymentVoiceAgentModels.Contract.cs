/*
 * Contract for a payment voice agent: submit a batch, then poll its status by request id.
 * PaymentVoiceContract holds the wire strings for actions, statuses, call outcomes and currency,
 * and the two enums are typed results for submitting and for polling.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
  public interface IPaymentVoiceAgent
  {
    Task<PaymentVoiceSubmitResult> SubmitBatchAsync(PaymentVoiceSubmitRequestDto request, CancellationToken cancellationToken = default);

    Task<PaymentVoiceStatusResult> PollStatusAsync(string requestId, CancellationToken cancellationToken = default);
  }

  public static class PaymentVoiceContract
  {
    public const string ActionSubmit = "submit";
    public const string ActionStatus = "status";

    public const string StatusSubmitted = "submitted";
    public const string StatusAlreadySubmitted = "already_submitted";
    public const string StatusPending = "pending";
    public const string StatusDone = "done";

    /// <summary>
    /// Seven call-outcome strings, all lowercase with underscores, as in no_answer.
    /// </summary>
    public const string OutcomeAnswered = "answered";
    public const string OutcomeNoAnswer = "no_answer";
    public const string OutcomeWrongPerson = "wrong_person";
    public const string OutcomeVerificationFailed = "verification_failed";
    public const string OutcomeVoicemail = "voicemail";
    public const string OutcomeHungUp = "hung_up";
    public const string OutcomeError = "error";

    public const string CurrencyPln = "PLN";
  }

  /// <summary>
  /// Seven submit statuses, of which only Submitted and AlreadySubmitted have a matching status
  /// string in PaymentVoiceContract.
  /// </summary>
  public enum PaymentVoiceSubmitStatus
  {
    Submitted,
    AlreadySubmitted,
    InvalidBody,
    TokensExhausted,
    ConsentMissing,
    RateLimited,
    Unavailable,
  }

  public enum PaymentVoiceStatusOutcome
  {
    Pending,
    Done,
    Unavailable,
  }
}
