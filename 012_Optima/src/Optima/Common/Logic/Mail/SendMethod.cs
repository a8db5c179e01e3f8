/*
 * How mail leaves: Smtp is 0 and Client is 1.
 */
namespace Optima.Common.Logic.Mail
{
    public enum SendMethod
    {
        Smtp = 0,
        Client = 1,
    }
}
