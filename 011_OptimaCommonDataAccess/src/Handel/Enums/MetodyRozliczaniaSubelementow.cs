/*
 * Method codes FIFO, LIFO, AVCO and QUAN, numbered one to four.
 */
namespace Optima.Common.DataAccess.Handel.Enums
{
    public enum MetodyRozliczaniaSubelementow
    {
        FIFO = 1,
        LIFO = 2,
        AVCO = 3,
        QUAN = 4
    }
}
