/*
 * Immutable package split settings: an enabled flag plus optional delivery method id; Disabled is
 * a shared instance holding false and null.
 */
namespace TorvoVel.Shipment;

public sealed class IndependentPackageSplitOptions
{
    public static readonly IndependentPackageSplitOptions Disabled = new IndependentPackageSplitOptions(false, null);

    public IndependentPackageSplitOptions(bool enabled, int? deliveryMethodId)
    {
        Enabled = enabled;
        DeliveryMethodId = deliveryMethodId;
    }

    public bool Enabled { get; }

    public int? DeliveryMethodId { get; }
}
