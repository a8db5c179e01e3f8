/*
 * Join kinds a FROM builder can request. Inner has value 0, so it is the default(JoinType).
 */
namespace Optima.Common.DataAccess.Querying
{
    public enum JoinType
    {
        Inner,
        LeftOuter,
        RightOuter,
        FullOuter
    }
}
