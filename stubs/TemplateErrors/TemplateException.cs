// Stands in for TemplateErrors.TemplateException of the report template engine: a printout run that failed and was
// already reported; WykonywaczWydruku stops the engine on it without showing it again.
using System;

namespace TemplateErrors
{
    public class TemplateException : Exception
    {
        public TemplateException()
        {
        }

        public TemplateException(string message)
            : base(message)
        {
        }
    }
}
