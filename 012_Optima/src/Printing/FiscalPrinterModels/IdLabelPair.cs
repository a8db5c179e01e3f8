/*
 * Mutable pair of a numeric id and a label. The empty constructor leaves 0 and null.
 */
namespace Printing.FiscalPrinterModels
{
    class IdLabelPair
    {
        public long Id;
        public string Label;

        public IdLabelPair() { }

        public IdLabelPair(long id, string label)
        {
            Id = id;
            Label = label;
        }
    }
}
