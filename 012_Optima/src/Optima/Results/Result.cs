using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Results
{
    /// <summary>
    /// One message a result carries (an error or an information).
    /// </summary>
    public class ResultMessage
    {
        public ResultMessage(string message)
        {
            Message = message;
        }

        public string Message { get; }

        /// <summary>Kind of the message (013 KSeF2Sender logs information apart from errors); a plain message is an error.</summary>
        public virtual Optima.Results.Messages.Abstraction.MessageType Type => Optima.Results.Messages.Abstraction.MessageType.Error;
    }

    /// <summary>
    /// Outcome of an operation: success or failure, with the messages that explain it.
    /// </summary>
    public class Result
    {
        private readonly List<ResultMessage> messages;

        protected Result(bool isSuccess, IEnumerable<ResultMessage> messages)
        {
            IsSuccess = isSuccess;
            this.messages = messages == null ? new List<ResultMessage>() : messages.Where(m => m != null).ToList();
        }

        public bool IsSuccess { get; }

        public bool IsFail => !IsSuccess;

        public IReadOnlyList<ResultMessage> Messages => messages;

        /// <summary>The messages, as the callers of a failed result read them.</summary>
        public IReadOnlyList<ResultMessage> Errors => messages;

        /// <summary>The messages joined in one text; null when there is none.</summary>
        public string ErrorMessage => messages.Count == 0 ? null : string.Join(Environment.NewLine, messages.Select(m => m.Message));

        /// <summary>Adds messages to the result; its success stays as it was made.</summary>
        protected void Add(IEnumerable<ResultMessage> added)
        {
            if (added != null)
                messages.AddRange(added.Where(m => m != null));
        }

        public static Result Ok() => new Result(true, null);

        public static Result<T> Ok<T>(T value) => new Result<T>(true, value, null);

        public static Result Fail(params string[] errors) => new Result(false, errors?.Select(e => new ResultMessage(e)));

        public static Result<T> Fail<T>(params string[] errors) => new Result<T>(false, default(T), errors?.Select(e => new ResultMessage(e)));
    }

    public class Result<T> : Result
    {
        internal Result(bool isSuccess, T value, IEnumerable<ResultMessage> messages)
            : base(isSuccess, messages)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
