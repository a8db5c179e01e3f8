/*
 * Contract for a list that searches for text, reports whether it is empty and signals data
 * refreshes.
 */
using System;

namespace Optima.Common.View.WinForms
{
    public interface ISearchSupportListControl
    {
        event EventHandler DataRefreshed;
        bool IsEmpty { get; }
        void SearchText(string text);
    }
}
