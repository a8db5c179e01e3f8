/*
 * Records one logged step with an id, a parent id and a depth that place it in a tree of events,
 * plus its type, start time, description and an optional summary. Identity, depth, time and
 * description are fixed at construction, while type and summary can change later.
 */
using System;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Log
{
    public class Event
    {
        readonly int id;
        readonly int depth;
        readonly DateTime startTime;
        EventType type;
        readonly string description;
        string summary;
        readonly int parentID;

        public Event(int id, int parentID, int depth, EventType type, string description, DateTime startTime)
        {
            this.id = id;
            this.depth = depth;
            this.type = type;
            // The description passes through the ReplaceNewLineBySpace helper only here; a summary
            // set later is not passed through it.
            this.description = ReplaceNewLineBySpace(description);
            this.startTime = startTime;
            this.parentID = parentID;
        }

        string ReplaceNewLineBySpace(string someText)
        {
            return someText.ReplaceNewLineBySpace();
        }

        /// <summary>
        /// The summary is appended with no separator, so description "Import" and summary " - 5
        /// rows" give "Import - 5 rows"; a null or empty summary yields the description alone.
        /// </summary>
        public string Description
        {
            get
            {
                if (string.IsNullOrEmpty(summary))
                    return description;
                return description + summary;
            }
        }
        public string Summary
        {
            get { return summary; }
            set { summary = value; }
        }
        public EventType Type
        {
            get { return type; }
            set { type = value; }
        }
        public DateTime StartTime
        {
            get { return startTime; }
        }

        public int Depth
        {
            get { return depth; }
        }

        public int ID
        {
            get { return id; }
        }

        public int ParentID
        {
            get { return parentID; }
        }
    }
}
