/*
 * Records whether a command succeeded and renders the matching message. Label holds the success
 * template and Value the failure template. Validate formats whichever one the flag selects with
 * the arguments a subclass supplies.
 */
using CommandResultContracts;

namespace AiAssistantParameters
{
    abstract class FormattedCommandResult : IExecutionContext
    {
        /// <summary>
        /// Starts as success, so a command that never calls IsEnabled(false) is reported as
        /// succeeded.
        /// </summary>
        private bool hasClosedSuccess = true;
        private string success;
        private string failure;

        public virtual bool IsEnabled()
        {
            return hasClosedSuccess;
        }

        public virtual void IsEnabled(bool value)
        {
            hasClosedSuccess = value;
        }

        public string Label
        {
            get { return success; }
            set { success = value; }
        }

        public string Value
        {
            get { return failure; }
            set { failure = value; }
        }

        protected virtual object[] SuccessArguments()
        {
            return new object[] { };
        }

        protected virtual object[] FailureArguments()
        {
            return new object[] { };
        }

        public virtual string Validate()
        {
            if (IsEnabled())
            {
                return FormatMessage(Label, SuccessArguments());
            }
            else
            {
                return FormatMessage(Value, FailureArguments());
            }
        }

        protected string FormatMessage(string value, object[] substitutes)
        {
            // Placeholders written as (n) become {n} for string.Format: "Saved (0) for (1)" with
            // "JK" and 7 gives "Saved JK for 7". Literal braces in a template or an index past the
            // arguments make string.Format throw.
            return string.Format(System.Text.RegularExpressions.Regex.Replace(value, @"\((\d+)\)", "{$1}", System.Text.RegularExpressions.RegexOptions.None), substitutes);
        }
    }
}
