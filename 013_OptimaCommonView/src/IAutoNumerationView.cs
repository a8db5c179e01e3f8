/*
 * Auto-numeration switch plus ordering property and field names, all read-write.
 */
namespace Optima.Common.View
{
    public interface IAutoNumerationView
    {
        bool EnableAutoNumeration { get; set; }
        string OrderingProperty { get; set; }
        string OrderingFieldName { get; set; }
    }
}
