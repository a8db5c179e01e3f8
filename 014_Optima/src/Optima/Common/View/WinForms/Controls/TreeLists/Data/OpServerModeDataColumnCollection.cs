/*
 * Builds the column info list for server-mode tree data from the tree's synchronized columns. A
 * column whose FieldName is in the data source's DataColumnCollection is described by that
 * DataColumn, and any other column by the tree column itself. With no DataColumnCollection, every
 * column is described by its tree column.
 */
using System.Data;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpServerModeDataColumnCollection : UnboundDataColumnInfoCollection
    {
        readonly OpTreeListServerModeVirtualData _data;

        public OpServerModeDataColumnCollection(OpTreeListServerModeVirtualData data) : base(data)
        {
            _data = data;
        }

        protected override void AddColumnDefinitions()
        {
            DataColumnCollection dataColumns = _data.GetDataColumnCollection();
            if (dataColumns != null)
            {
                foreach (TreeListColumn column in _data.SynchColumnsCore)
                {
                    base.Add(dataColumns.Contains(column.FieldName) ? new DataColumnInfo(dataColumns[column.FieldName]) : 
                        // WARNING: С unbound колонками
                        new DataColumnInfo(column));
                }
            }
            else
            {
                foreach (TreeListColumn column in _data.SynchColumnsCore)
                {
                    base.Add(new DataColumnInfo(column));
                }
            }
        }
    }
}
