using System;


namespace Optima.Common.DataAccess.OleDb.Xls
{
    /// <summary>
    /// Provides information about a specific column of xls data.
    /// </summary>
    public struct XlsDataColumnInfo
    {
        #region Properties

        /// <summary>
        /// Gets the column name.
        /// </summary>
        public readonly string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets the type of the data stored in the specified column.
        /// </summary>
        public readonly Type DataType
        {
            get { return this.dataType; }
        }

        #endregion Properties

        /// <summary>
        /// Both values are stored as given; null name or type is allowed and handled in ToString.
        /// </summary>
        public XlsDataColumnInfo(string name, Type dataType)
        {
            this.name = name;
            this.dataType = dataType;
        }

        /// <summary>
        /// Returns the column name and data type as text.
        /// </summary>
        /// <returns>The values of the Name and DataType properties.</returns>
        public override string ToString()
        {
            // Null and empty names print the same, for example Name = ; DataType = System.String.
            string name = string.IsNullOrEmpty(this.Name) ? string.Empty : this.Name;
            string dataType = this.DataType == null ? string.Empty : this.DataType.ToString();
            return "Name = " + name + "; " + "DataType = " + dataType;
        }

        #region Declarations

        private readonly string name;
        private readonly Type dataType;

        #endregion Declarations
    }
}
