/*
 * Hands out two string values that are filled together on first need: either getter calls
 * LoadValues, which sets both fields at once. The fields are static, so every instance shares
 * them, and once set to the non-empty literals they are never reloaded.
 */
using Optima.Common.Helpers;

namespace LazyConstants
{
    internal class LazyStringPair
    {
        private static string _firstValue = string.Empty;

        private static string _secondValue = string.Empty;

        public string GetFirstValue()
        {
            if (_firstValue.IsNullOrEmpty())
            {
                LoadValues();
            }
            return _firstValue;
        }

        public string GetSecondValue()
        {
            if (_secondValue.IsNullOrEmpty())
            {
                LoadValues();
            }
            return _secondValue;
        }

        private void LoadValues()
        {
            _firstValue = "<customer-id>";
            _secondValue = "<customer-pin>";
        }
    }
}
