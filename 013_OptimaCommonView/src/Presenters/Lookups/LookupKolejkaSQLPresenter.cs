/*
 * Runs an SQL text taken from the view, with every "@OperatorId" replaced by the logged-in
 * operator's ID. The first column of each result row becomes ViewValue and the second, if present,
 * becomes ResultValue in a two-column string table. The selected row, read from SelectedItemKey as
 * a DataRow, supplies both values; SaveToFile writes a table's rows as comma-joined lines.
 */
using System;
using Optima.Common.Logic;
using Optima.Common.Helpers;
using System.Data;
using Optima.Common.Logic;
using Optima.Common.View.Lookups;
using System.IO;

namespace Optima.Common.View.Presenters.Lookups
{
	#region LookupKolejkaSQLPresenter
	
	public class LookupKolejkaSQLPresenter : ComListPresenter<ILookupKolejkaSQLView>
    {
        /// <summary>
        /// Column count of the last query. When it is 1, ResultValue returns the first column,
        /// because the second column was never filled.
        /// </summary>
        protected int noOfColumns;

        public LookupKolejkaSQLPresenter(ILookupKolejkaSQLView view)
            : base(view)
        {
            this.View.LookupMode = true;
        }

        public int OperatorID
        {
            get { return Context.OptimaAccess.LoginInfo.OperatorID; }
        }

        protected string GetSql(string sql)
        {
            return sql.Replace("@OperatorId", this.OperatorID.ToString());
        }
        
        protected override object CreateDataSource()
        {
            DataTable ds = new DataTable();
            ds.Columns.Add("ViewValue", typeof(string));
            ds.Columns.Add("ResultValue", typeof(string));
            DataRowCollection rows = ds.Rows;
            
            DataRow row;

            // View.ConfigDB is passed to GetSqlDataTable together with the SQL text.
            DataTable table = Context.Data.SqlUtils.GetSqlDataTable(GetSql(View.Sql), View.ConfigDB);

            noOfColumns = table.Columns.Count;

            foreach (DataRow rs in table.Rows)
            {
                row = ds.NewRow();
                row["ViewValue"] = rs[0].ToString();
                // With a single column, ResultValue stays null in the table.
                if (noOfColumns >= 2)
                {
                    row["ResultValue"] = rs[1].ToString();
                }
                rows.Add(row);
            }
            return ds;
        }

        public string ResultValue
        {
            get 
            {
                if (this.View.SelectedItemKey == null)
                    return null;
                // For example, with a one-column query the result equals ViewValue.
                if (noOfColumns == 1)
                    return ((DataRow)this.View.SelectedItemKey)["ViewValue"].ToString();
                else return ((DataRow)this.View.SelectedItemKey)["ResultValue"].ToString(); 
            }
        }

        public string ViewValue
        {
            get
            {
                if (this.View.SelectedItemKey == null)
                    return null;
                return ((DataRow)this.View.SelectedItemKey)["ViewValue"].ToString();
            }
        }

        /// <summary>
        /// The file is created before the table is checked, so a source that is not a DataTable
        /// leaves an empty file.
        /// </summary>
        public void SaveToFile(string FileName, object DataSource)
        {
            using (System.IO.StreamWriter outputFile = System.IO.File.CreateText(FileName))
            {
                DataTable dt = DataSource as DataTable;
                if (dt == null) return;
                foreach (DataRow dr in dt.Rows)
                    outputFile.WriteLine(string.Join(",", dr.ItemArray));
            }
        }
    }
	#endregion
}
