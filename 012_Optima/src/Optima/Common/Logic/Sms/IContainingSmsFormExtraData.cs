/*
 * Exposes read-only ISmsFormExtraData for objects that carry SMS form data.
 */
namespace Optima.Common.Logic.Sms
{
    public interface IContainingSmsFormExtraData
    {
        ISmsFormExtraData SmsFormExtraData { get; }
    }
}
