using System;
using System.Collections.Generic;
using System.IO;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Mail;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Ustawienia wiadomości e-mail wydruku (adresy, temat, treść, akcja: zapis/wysłanie) oraz
    /// wiadomości w toku, po jednej na wątek (EMailThreads), do których kolejne wydruki dokładają
    /// załączniki. Okno wiadomości (013 IMailMessageForm_EMailManager.MailInfo) edytuje te ustawienia.
    /// </summary>
    public class EMailManager
    {
        public EMailManager()
        {
            EMailThreads = new Dictionary<string, EMailMessage>();
            CommonAttachments = new List<EMailAttachement>();
            Action = EMailAction.Cancel;
        }

        public EMailAction Action { get; set; }
        public ProcedureId ProcID { get; set; }
        public ProcedureId CallProcID { get; set; }
        public OptimaObjectTypeInfoClass OOTI { get; set; }
        public IDictionary<string, DynamicVariable> DynamicVariables { get; set; }

        /// <summary>Czy adresy, temat i treść są wyrażeniami do obliczenia przed wysłaniem.</summary>
        public bool EvaluateExpressions { get; set; }

        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHTML { get; set; }

        /// <summary>Czy treść wiadomości jest w HTML.</summary>
        public bool HTML { get; set; }

        /// <summary>Priorytet wiadomości ((int)System.Net.Mail.MailPriority).</summary>
        public int Priorytet { get; set; }

        /// <summary>Załączniki dołączane do każdej wiadomości (np. pliki wiadomości przekazanej z zewnątrz).</summary>
        public List<EMailAttachement> CommonAttachments { get; private set; }

        /// <summary>Skrzynka (MFLID), konto (MKEID) i definicja dokumentu (DDfID) zapisu wiadomości.</summary>
        public int MFLID { get; set; }
        public int MKEID { get; set; }
        public int DDfID { get; set; }

        /// <summary>Wiadomości w toku, według ThreadID.</summary>
        public IDictionary<string, EMailMessage> EMailThreads { get; private set; }

        /// <summary>
        /// Zapisuje lub wysyła wiadomość przez EmailSender (skrzynka CRM konta MKEID) wg Action:
        /// Save - kopia robocza, Send/SaveOrSend - wysyłka (bez poprawnego adresata: kopia robocza).
        /// Po wykonaniu Action to Saved albo Sent; Cancel i SetParametersOnly nic nie robią.
        /// usunZalaczniki usuwa potem pliki załączników z dysku.
        /// </summary>
        public void Go(EMailMessage message, bool usunZalaczniki)
        {
            if (message == null || (Action != EMailAction.Save && Action != EMailAction.Send && Action != EMailAction.SaveOrSend))
                return;

            bool html = HTML || !string.IsNullOrEmpty(message.BodyHTML ?? BodyHTML);
            EmailSender sender = new EmailSender(OptimaContext.Instance.OptimaAccess.CreateSession(), message.OOTI ?? OOTI,
                message.To ?? To, message.CC ?? CC, message.BCC ?? BCC, MKEID, (int)ProcID, false,
                html ? MailBodyType.HTML : MailBodyType.Plain);
            sender.LoadMailTitle(message.Subject ?? Subject ?? string.Empty);
            sender.LoadMailContent(html ? (message.BodyHTML ?? BodyHTML) : (message.Body ?? Body ?? string.Empty));
            foreach (string plik in message.Attachments)
                sender.AddAttachment(plik);
            foreach (EMailAttachement zalacznik in CommonAttachments)
            {
                if (!string.IsNullOrEmpty(zalacznik.Path))
                    sender.AddAttachment(zalacznik.Path);
            }

            if (Action == EMailAction.Save)
            {
                sender.SaveMail(EmailSenderlWysylkaEnum.ZapisKopieRobocze, false);
                Action = EMailAction.Saved;
            }
            else
            {
                sender.SaveMailAndCheckAddress(EmailSenderlWysylkaEnum.WysylkaNatychmiast);
                Action = EMailAction.Sent;
            }

            if (usunZalaczniki)
                DeleteFilesFromMessage(message);
        }

        /// <summary>Wykonuje Go dla każdej wiadomości w toku i opróżnia listę wątków.</summary>
        public void GoAllThreads(bool usunZalaczniki)
        {
            EMailAction action = Action;
            foreach (EMailMessage message in new List<EMailMessage>(EMailThreads.Values))
            {
                Action = action;
                Go(message, usunZalaczniki);
            }
            EMailThreads.Clear();
        }

        /// <summary>Usuwa z dysku pliki załączników wiadomości (pliki tymczasowe wydruków).</summary>
        public void DeleteFilesFromMessage(EMailMessage message)
        {
            foreach (string plik in message.Attachments)
            {
                if (!string.IsNullOrEmpty(plik) && File.Exists(plik))
                    File.Delete(plik);
            }
        }
    }

    /// <summary>Załącznik wiadomości e-mail: rodzaj (9 - plik spoza programu) i ścieżka pliku.</summary>
    public class EMailAttachement
    {
        public int AttachementType { get; set; }
        public string Path { get; set; }
    }
}
