/*
 * Project exception for validation failures; inside this namespace the name refers to this class
 * rather than the DataAnnotations type of the same name.
 */
using System.ComponentModel.DataAnnotations;

namespace TorvoVel.Exception
{
    public class ValidationException : WelbelioException
    {
        public ValidationException()
        {
        }

        public ValidationException(string message)
            : base(message)
        {
        }

        public ValidationException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
