/*
 * Exposes DanePodpisuNiekwalifikowanego data through a read-only Dane property.
 */
namespace Optima.Common.View
{
    public interface IUnsignedInfoShower
    {
        DanePodpisuNiekwalifikowanego Dane { get; }
    }
}
