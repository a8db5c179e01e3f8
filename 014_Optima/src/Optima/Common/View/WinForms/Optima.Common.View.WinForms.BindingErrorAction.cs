namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Chooses how a binding reports parse errors and missing fields; only ShowIcon, Ignore and
    /// ShowMessageBoxAndIgnore are described as used, the others are marked as test values.
    /// </summary>
    public enum BindingErrorAction
    {
        /// <summary>
        /// Przy nieustawieniu valueMemeber w spinie pokazuje jeno tooltip na bindingu;
        /// na parseError zostawia osadzoną wartość; podobnie przy notExistError (edycja fieldName bez fieldPropName);
        /// </summary>
        ShowIcon,
        /// <summary>
        /// test - nie stosowane
        /// </summary>
        ShowMessageBox,
        /// <summary>
        /// test - nie stosowane
        /// </summary>
        ShowMessageBoxAlways,
        /// <summary>
        /// z wołania BindTo() - na parseError zostawia osadzoną wartość; podobnie przy notExistError (explicit fieldName - FieldValue("CN"))
        /// </summary>
        Ignore,
        /// <summary>
        /// Po wciśnięciu Ok na ramce ważkiej, zostawia osadzoną wartość; podobnie przy notExistError (b. fieldPropName).
        /// </summary>
        ShowMessageBoxAndIgnore,
        /// <summary>
        /// test - nie stosowane
        /// </summary>
        ShowMessageBoxAlwaysAndIgnore
    }
}
