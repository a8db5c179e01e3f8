/*
 * The kinds of value a DocumentParameter declares; each subclass fixes one.
 */
namespace Dalnerix.BI.sPrint.Integration.Models
{
    public enum ParameterType
    {
        String,
        Int64,
        Double,
        Boolean,
        DateTime
    }
}
