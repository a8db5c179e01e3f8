/*
 * Holds one item's quantity, value and JM, defaulting to quantity 1 and value 0.
 */
namespace Optima.Common.DataAccess.Handel
{
    public class QZasItem
    {
        public decimal Quantity;

        public decimal Value;

        public string JM;

        public QZasItem()
        {
            Quantity = 1.0000m;
            Value = 0.0000m;
        }
    }
}
