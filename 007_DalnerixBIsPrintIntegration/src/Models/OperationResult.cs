/*
 * Outcome of a backend action: a success flag, error text, an optional error category and, when
 * parameters are missing, their names.
 */
using System.Collections.Generic;

namespace Dalnerix.BI.sPrint.Integration.Models
{
    public class OperationResult
    {
        public OperationResult(bool result, string errorDetails, DetailedError? detailedError = null, ICollection<string> missingParameters = null)
        {
            Result = result;
            ErrorDetails = errorDetails;
            DetailedError = detailedError;
            MissingParameters = missingParameters;
        }

        public bool Result { get; }
        public string ErrorDetails { get; }
        public DetailedError? DetailedError { get; }
        public ICollection<string> MissingParameters { get; }

        /// <summary>
        /// Unlike the other members this one can be set; it starts as an empty dictionary, not
        /// null.
        /// </summary>
        public Dictionary<string, object> CustomData { get; set; } = new Dictionary<string, object>();
    }

    public enum DetailedError
    {
        InvalidSql,
        MissingParameters,
        Unknown
    }
}
