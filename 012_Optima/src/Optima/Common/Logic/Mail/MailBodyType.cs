/*
 * Mail body formats numbered 0 to 3: Default, HTML, Plain and RTF.
 */
namespace Optima.Common.Logic.Mail
{
    public enum MailBodyType
    {
        Default = 0,
        HTML = 1,
        Plain = 2, 
        RTF = 3
    }
}
