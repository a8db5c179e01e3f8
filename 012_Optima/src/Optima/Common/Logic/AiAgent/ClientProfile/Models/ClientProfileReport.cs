/*
 * Holds the outcome of a client-profile run and the view state used to show it.
 * ClientProfileReport carries the status, time, request id and company key, and keeps the snapshot
 * internal. ClientProfileReportViewState tracks the card state, the expand flags and the accounts
 * sort. ClientProfileReportElementIds holds fixed element ids, maps each sort column to an id and
 * parses an id back to its column.
 */
#nullable enable

using System;
using Optima.Common.Logic.AiAgent.ClientProfile.Report;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Models
{
    public class ClientProfileReport
    {
        public ClientProfileReportStatus Status { get; set; }

        public DateTime GeneratedAt { get; set; }

        public string RequestId { get; set; }

        public string CompanyKey { get; set; }

        /// <summary>
        /// Internal, so code outside the assembly can see whether a profile exists only through
        /// HasProfile.
        /// </summary>
        internal ClientProfileSnapshot Snapshot { get; set; }

        /// <summary>
        /// True only when the status is Ok and a snapshot is also set.
        /// </summary>
        public bool HasProfile => Status == ClientProfileReportStatus.Ok && Snapshot != null;

        public ClientProfileReport()
        {
            CompanyKey = string.Empty;
        }
    }

    public sealed class ClientProfileReportViewState
    {
        public ClientProfileCardState Card { get; set; }

        public bool AccountsExpanded { get; set; }

        public bool OwnersExpanded { get; set; }

        public ClientProfileAccountsSortColumn? AccountsSort { get; set; }

        public bool AccountsSortDescending { get; set; }

        /// <summary>
        /// Toggling the sorted column flips its direction, and a new column starts ascending. The
        /// comparison must read the old AccountsSort, so the assignment comes after it. For
        /// example, with Name ascending, toggling Name gives descending, toggling Name again gives
        /// ascending, and then toggling Number gives ascending. With no sort set, null never equals
        /// the column, so the sort starts ascending.
        /// </summary>
        public void ToggleAccountsSort(ClientProfileAccountsSortColumn column)
        {
            AccountsSortDescending = AccountsSort == column && !AccountsSortDescending;
            AccountsSort = column;
        }
    }

    public static class ClientProfileReportElementIds
    {
        public const string CreateProfile = "create-profile";
        public const string ShowLastProfile = "show-last-profile";
        public const string Retry = "retry";
        public const string TokenUsage = "token-usage";
        public const string AccountsToggle = "accounts-toggle";
        public const string OwnersToggle = "owners-toggle";
        public const string PendingProgress = "pending-progress";

        public static string AccountsSort(ClientProfileAccountsSortColumn column)
        {
            switch (column)
            {
                case ClientProfileAccountsSortColumn.Name:
                    return "accounts-sort-name";
                case ClientProfileAccountsSortColumn.Number:
                    return "accounts-sort-number";
                case ClientProfileAccountsSortColumn.Currency:
                    return "accounts-sort-currency";
                default:
                    // Any column other than Name, Number or Currency falls through to the status
                    // id.
                    return "accounts-sort-status";
            }
        }

        public static bool TryParseAccountsSort(string id, out ClientProfileAccountsSortColumn column)
        {
            // Parsing builds each defined column's id with AccountsSort and compares it, so the
            // two directions cannot drift apart. The comparison is exact and case-sensitive. A
            // null or unknown id returns false and sets column to Name.
            foreach (ClientProfileAccountsSortColumn value in Enum.GetValues(typeof(ClientProfileAccountsSortColumn)))
            {
                if (id == AccountsSort(value))
                {
                    column = value;
                    return true;
                }
            }

            column = ClientProfileAccountsSortColumn.Name;
            return false;
        }
    }
}
