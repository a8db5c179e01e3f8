/*
 * Result context with a label, a value, an enabled flag read and set through two overloads, and
 * string validation.
 */
namespace CommandResultContracts
{
    internal interface IExecutionContext
    {
        #region Properties

        bool IsEnabled();

        void IsEnabled(bool value);

        string Label { get; set; }

        string Value { get; set; }

        #endregion

        #region Methods

        string Validate();

        #endregion
    }
}
