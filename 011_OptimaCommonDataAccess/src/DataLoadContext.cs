namespace Optima.Common.DataAccess
{
    /// <summary>
    /// Tells a loader whether to fetch only key values or full row data.
    /// </summary>
    public enum DataLoadContext
    {
        Key,
        Data
    }
}
