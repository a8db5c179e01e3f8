/*
 * Holds a sequence of validation messages and joins them into one text, each followed by a line
 * break. An empty sequence gives an empty string, and the sequence is enumerated afresh on every
 * call.
 */
using System.Collections.Generic;
using System.Text;
namespace Optima.Common.View.WinForms.Settings.Validation
{
    public class ValidationMessages
    {
        private IEnumerable<string> messages;
        public ValidationMessages(IEnumerable<string> messages)
        {
            this.messages = messages;
        }
        public IEnumerable<string> Messages
        {
            get
            {
                return messages;
            }
        }
        public string GetInformationMessage()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var message in messages)
            {
                sb.AppendLine(message);
            }
            return sb.ToString();
        }
    }
}
