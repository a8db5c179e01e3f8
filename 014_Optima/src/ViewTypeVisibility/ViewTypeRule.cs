using Optima.Common.View.WinForms.Settings.Additional;
using System.Collections.Generic;

namespace ViewTypeVisibility
{
    /// <summary>
    /// Element konfiguracji <see cref="ViewTypeRule"/>, prezentuj¹cy typ widoku w którym maj¹ byæ widoczne elementy wid¿etów, oraz listê elementów wid¿etu.
    /// </summary>
    internal class ViewTypeRule
    {
        internal string Name { get; set; }


        internal ViewTypeVisibilityItem VisibilityItem { get; set; }


        internal string Label { get; set; }


        internal ICollection<ItemVisibilityItem> EntryList;


        /// <summary>
        /// Exposes the same collection instance as EntryList, so additions through either member
        /// are visible through both.
        /// </summary>
        public ICollection<ItemVisibilityItem> Entries { get => this.EntryList; }

        /// <summary>
        /// Konstruktor obiektu definiuj¹cego wyœwietlenie elementów wid¿etu w danym widoku.
        /// </summary>
        public ViewTypeRule() : base()
        {
            // Starts empty so that Entries never returns null on a new rule; callers add the
            // widget items to it later.
            this.EntryList = new List<ItemVisibilityItem>();
        }
    }
}
