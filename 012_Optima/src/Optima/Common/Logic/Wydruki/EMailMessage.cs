using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Jedna wiadomość e-mail przygotowywana przez wydruki; wydruki tego samego wątku (ThreadID)
    /// dokładają do niej swoje załączniki (EMailManager.EMailThreads).
    /// </summary>
    public class EMailMessage
    {
        public EMailMessage()
        {
            ThreadID = Guid.NewGuid().ToString();
            Attachments = new List<string>();
        }

        public string ThreadID { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHTML { get; set; }
        public OptimaObjectTypeInfoClass OOTI { get; set; }

        /// <summary>Pełne ścieżki plików załączników.</summary>
        public IList<string> Attachments { get; set; }
    }
}
