/*
 * Converts a check box state to the text "1" or "0" for storage, and converts that text back to a
 * state.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Converters
{
    public class CheckStateConverter
    {
        public string GetString(CheckState state)
        {
            // Indeterminate is written as "0", so it reads back as Unchecked.
            if (state == CheckState.Checked)
                return "1";
            return "0";
        }

        public CheckState GetStateFromString(string value)
        {
            if (value == "1")
                return CheckState.Checked;
            else if (value == "0")
                return CheckState.Unchecked;
            // Any other text, including null or empty, gives Indeterminate.
            return CheckState.Indeterminate;
        }
    }
}
