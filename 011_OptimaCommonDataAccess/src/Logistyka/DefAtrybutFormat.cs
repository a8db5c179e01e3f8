namespace Optima.Common.DataAccess.Logistyka
{
    /// <summary>
    /// Format of an attribute definition (DeA_Format), with the number the attribute lists give it (2: a number,
    /// read as DECIMAL).
    /// </summary>
    public enum DefAtrybutFormat
    {
        Number = 2
    }
}
