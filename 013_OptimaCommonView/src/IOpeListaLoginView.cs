using Optima.Common.DataAccess;

namespace Optima.Common.View
{
    /// <summary>
    /// Interfejs reprezentujący widok listy operatorów, używany również do wyboru konkretnego operatora
    /// </summary>
    public interface IOpeListaLoginView : IProviderListView, ILookupListView
    {
        /// <summary>
        /// Name of the selected operator, kept next to the selected key.
        /// </summary>
        string SelectedOperatorName { get; set; }

        /// <summary>
        /// Właściwość określa, czy pokazywani są operatorzy nieaktywni
        /// </summary>
        bool ShowInactiveItems { get; set; }

        /// <summary>
        /// Database id used to leave out operators barred for that database.
        /// </summary>
        int ExcludeItemsProhibitedForBazId { get; set; }

        /// <summary>
        /// Write-only; shows or hides the inactive items check box.
        /// </summary>
        bool ShowInactiveCheck { set; }

        /// <summary>
        /// Read-only; tells whether licences and permissions are checked when listing operators.
        /// </summary>
        bool CheckLicencesAndPermissions { get; }

        /// <summary>
        /// Ustawia czy można w trybie wyboru zaznaczyć jedną czy wiele pozycji
        /// </summary>
        bool MultiSelect { get; set; }
    }
}
