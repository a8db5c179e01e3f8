/*
 * Builds an MS SQL filter expression step by step. The And and Or properties add a connective only
 * after some condition text has been written. Each then returns an MsSqlFilterCondition tied to
 * this builder, and that condition writes its SQL back through Append. The empty flag records
 * whether any text has followed the last connective. Cancel and ToString use it to strip a
 * connective that nothing followed.
 */
using System.Text;

namespace Optima.Common.DataAccess.Querying
{
    public class MsSqlFilterBuilder : IFilterBuilder
    {
        private StringBuilder result;
        private bool empty;
        /// <summary>
        /// Holds the length of the last connective appended, so RemoveOp knows how many characters
        /// to cut.
        /// </summary>
        private int opFlagLen;
        private readonly IFieldValueConverter fieldValueConverter;

        public MsSqlFilterBuilder(IFieldValueConverter fieldValueConverter)
        {
            result = new StringBuilder();
            empty = true;
            this.fieldValueConverter = fieldValueConverter;
        }

        public IFilterCondition And
        {
            get { return AppendOp(true); }
        }

        public IFilterCondition Or
        {
            get { return AppendOp(false); }
        }

        public IFieldValueConverter FieldValueConverter
        {
            get { return fieldValueConverter; }
        }

        private IFilterCondition AppendOp(bool isAnd)
        {
            if (!empty)
            {
                var op = isAnd ? " AND " : " OR ";
                opFlagLen = op.Length;
                result.Append(op);
                empty = true;
            }
            return new MsSqlFilterCondition(this);
        }

        public void Append(string sql)
        {
            if (empty && !string.IsNullOrEmpty(sql))
                empty = false;
            result.Append(sql);
        }

        public void Cancel()
        {
            // This runs only when a connective was appended and no text followed it. For example,
            // "A AND " loses 5 characters and becomes "A". Clearing empty stops a second Cancel
            // from cutting again.
            if (empty && result.Length > 0)
            {
                empty = false;
                RemoveOp();
            }
        }

        public override string ToString()
        {
            Cancel();
            return result.ToString();
        }

        private void RemoveOp()
        {
            // The strict comparison means a connective is removed only when earlier condition text
            // is also in the buffer.
            if (result.Length > opFlagLen)
                result.Remove(result.Length - opFlagLen, opFlagLen);
        }
    }
}
