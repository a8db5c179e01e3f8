/*
 * Group node for DevExpress server-mode grid grouping. It extends ListSourceGroupInfo with parent
 * and child links, the index of the group's first row, and storage for summary values. Summary can
 * be replaced wholesale through SetSummary, while the average and count lists are fixed references
 * that callers fill in place.
 */
using System.Collections.Generic;
using DevExpress.Data;

namespace Optima.Common.View.WinForms.GridSupport
{
    public class ServerModeGridGroupInfo : ListSourceGroupInfo
    {
        private List<ListSourceGroupInfo> childrenGroups = new List<ListSourceGroupInfo>();
        public List<ListSourceGroupInfo> ChildrenGroups
        {
            get { return this.childrenGroups; }
            set { this.childrenGroups = value; }
        }

        private ServerModeGridGroupInfo parentGroup = null;
        public ServerModeGridGroupInfo ParentGroup
        {
            get { return this.parentGroup; }
            set { this.parentGroup = value; }
        }

        /// <summary>
        /// Stays -1 until a caller assigns the group's first row index.
        /// </summary>
        private int startIndex = -1;
        public int StartIndex
        {
            get { return this.startIndex; }
            set { this.startIndex = value; }
        }

        private List<object> groupSummary = new List<object>();
        public override List<object> Summary
        {
            get { return this.groupSummary; }
        }

        /// <summary>
        /// Swaps the list reference itself, so a list obtained from Summary before the call no
        /// longer reflects the group.
        /// </summary>
        public void SetSummary(List<object> newSummary)
        {
            this.groupSummary = newSummary;
        }

        private Dictionary<int, object> summaryByIndex = new Dictionary<int, object>();
        public Dictionary<int, object> SummaryValuesByIndex
        {
            get { return this.summaryByIndex; }
        }

        /// <summary>
        /// Readonly guards only the reference; callers still add to and clear the list itself.
        /// </summary>
        private readonly List<double> sumsForAverage = new List<double>();
        public List<double> SumsForAverage
        {
            get { return this.sumsForAverage; }
        }

        private readonly List<int> countsForAverage = new List<int>();
        public List<int> CountsForAverage
        {
            get { return this.countsForAverage; }
        }

        private readonly List<int> customCounts = new List<int>();
        public List<int> CustomCounts
        {
            get { return this.customCounts; }
        }
    }
}
