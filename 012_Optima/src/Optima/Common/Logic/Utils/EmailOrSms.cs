/*
 * Channel choice: None is 0, Email 1 and SMS 2.
 */
namespace Optima.Common.Logic.Utils
{
    public enum EmailOrSms
    {
        None,
        Email,
        SMS
    }
}
