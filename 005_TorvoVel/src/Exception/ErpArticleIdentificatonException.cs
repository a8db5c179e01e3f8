/*
 * Plain exception with no extra data, offering an empty constructor and a message-only
 * constructor.
 */
namespace TorvoVel.Exception
{
    public class ErpArticleIdentificatonException : System.Exception
    {
        public ErpArticleIdentificatonException()
        {

        }

        public ErpArticleIdentificatonException(string message) : base(message)
        {

        }
    }
}
