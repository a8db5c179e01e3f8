namespace Optima.Common.DataAccess
{
    /// <summary>
    /// Tells a loader whether to fetch only key values or full row data.
    /// </summary>
    public enum DataLoadContext
    {
        Key,
        Data,

        /// <summary>
        /// Only the schema of the rows is filled (the row processing of QZasListaDataProvider skips it).
        /// </summary>
        FillSchema
    }
}
