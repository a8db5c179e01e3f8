// Optima.Results.OptimaResult and its message objects: declared nowhere in the first commit; 013 KSeF2Sender
// (Ok, Fail, Fail(ErrorDto), AddMessages, Messages, IsFail), 013 iKsiegowosc24 IKsiegowosc24Sync (IsSuccess) and
// 012 AiAgent IClientProfileService (OptimaResult<T>) use them. Written as a Result (Result.cs) whose messages can be
// added after it is made; the messages are ResultMessages.
using System.Collections.Generic;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results
{
    /// <summary>
    /// Outcome of an operation that gathers error and information messages while it runs. Adding a message does not
    /// change whether the result is a success.
    /// </summary>
    public class OptimaResult : Result
    {
        protected OptimaResult(bool isSuccess, IEnumerable<ResultMessage> messages)
            : base(isSuccess, messages)
        {
        }

        public static new OptimaResult Ok() => new OptimaResult(true, null);

        public static OptimaResult Fail(params MessageDto[] messages) => new OptimaResult(false, messages);

        public void AddMessages(params ResultMessage[] messages) => Add(messages);

        public void AddMessages(IEnumerable<ResultMessage> messages) => Add(messages);
    }

    /// <summary>An <see cref="OptimaResult"/> that carries a value.</summary>
    public class OptimaResult<T> : OptimaResult
    {
        protected OptimaResult(bool isSuccess, T value, IEnumerable<ResultMessage> messages)
            : base(isSuccess, messages)
        {
            Value = value;
        }

        public T Value { get; }

        public static OptimaResult<T> Ok(T value) => new OptimaResult<T>(true, value, null);

        public static new OptimaResult<T> Fail(params MessageDto[] messages) => new OptimaResult<T>(false, default(T), messages);
    }
}

namespace Optima.Results.Messages.Abstraction
{
    /// <summary>Kind of a result message (ResultMessage.Type).</summary>
    public enum MessageType
    {
        Error,
        Information
    }

    /// <summary>A message of an <see cref="OptimaResult"/>: its kind is its class.</summary>
    public abstract class MessageDto : ResultMessage
    {
        protected MessageDto(string message)
            : base(message)
        {
        }
    }
}

namespace Optima.Results.Messages
{
    using Optima.Results.Messages.Abstraction;

    /// <summary>An error message.</summary>
    public class ErrorDto : MessageDto
    {
        public ErrorDto(string message)
            : base(message)
        {
        }
    }

    /// <summary>An information message.</summary>
    public class InformationDto : MessageDto
    {
        public InformationDto(string message)
            : base(message)
        {
        }

        public override MessageType Type => MessageType.Information;
    }
}
