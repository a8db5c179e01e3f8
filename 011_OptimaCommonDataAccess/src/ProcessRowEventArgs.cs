/*
 * Carries one loaded DataRow, the fields required for it and the load context to row-processing
 * handlers. Visible starts true and is the only value a handler can change.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.DataAccess
{
    public class ProcessRowEventArgs : EventArgs
    {
        private readonly DataLoadContext context;
        private readonly DataRow row;
        private readonly IEnumerable<string> requiredFields;
        private bool visible;

        public ProcessRowEventArgs(DataRow row, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            visible = true;
            this.row = row;
            this.requiredFields = requiredFields;
            this.context = context;
        }

        public DataLoadContext Context
        {
            get { return context; }
        }

        public DataRow Row
        {
            get { return row; }
        }

        public IEnumerable<string> RequiredFields
        {
            get { return requiredFields; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
    }
}
