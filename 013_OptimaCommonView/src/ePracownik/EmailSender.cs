/*
 * Sends e-mails described by an XML batch: every Itm element at any depth under the root is one
 * message, carried in its SkrzynkaId, EmailOdbiorcy, MailTytul and MailTresc attributes. Each item
 * gets its own session from OptimaAccess and is built and saved through Logic.Mail.EmailSender as
 * a plain-text mail. A problem in one item is logged and skips only that item. An empty input just
 * logs and returns.
 */
using System.Linq;
using System.Xml.Linq;
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.Mail;

using Optima.Common.log4netExtensions;
using Optima.Common.Helpers;


namespace Optima.Common.View.ePracownik
{
    /// <summary>
    /// Wysyłanie e-maili
    /// </summary>
    class EmailSender
    {
        private readonly OptimaContext m_optimaContext;
        private readonly ILog m_logger;

        public EmailSender(OptimaContext context)
        {
            m_optimaContext = context;
            m_logger = LogManager.GetLogger(typeof(EmailSender));
        }

        public void SendEmail(string xml)
        {
            m_logger.Info("Wysyłanie e-maili");

            if (xml.IsNullOrEmpty())
            {
                m_logger.Info("Brak dyspozycji do wysłania!");
                return;
            }
            
            DebugXml(xml);

            // XElement.Parse throws on malformed XML and nothing here catches it, so the exception
            // reaches the caller before any mail is sent.
            XElement xDoc = XElement.Parse(xml);

            foreach (XElement xmlM2 in xDoc.Descendants("Itm"))
            {
     			if (xmlM2 == null)
				{
					Debug("SendEmail: element is null");
                }
                else
				{
					Debug("SendEmail: " + xmlM2);
                }

                SendEmail(xmlM2);
            }
        }

        private void SendEmail(XElement xmlM2)
        {
            if (xmlM2 == null)
            {
                return;
            }

            try
            {
                // The attributes are checked in this order and the first missing one ends the
                // item, so only that one is reported. For example, an item lacking both MailTytul
                // and MailTresc logs only MailTytul.
                string skrzynkaId = GetAttributeValue(xmlM2, "SkrzynkaId");
                if (skrzynkaId.IsNullOrEmpty())
                {
                    return;
                }

                string odbiorca = GetAttributeValue(xmlM2, "EmailOdbiorcy");
                if (odbiorca.IsNullOrEmpty())
                {
                    return;
                }

                string tytul = GetAttributeValue(xmlM2, "MailTytul");
                if (tytul.IsNullOrEmpty())
                {
                    return;
                }

                string tresc = GetAttributeValue(xmlM2, "MailTresc");
                if (tresc.IsNullOrEmpty())
                {
                    return;
                }
                
                Debug("Tworzenie sesji dla e-mail: " + tytul);

                // A fresh session is made for each item; when none is created, the item is logged
                // as an error and skipped.
                CDNBase.IAdoSession sesja = m_optimaContext.OptimaAccess.CreateSession();
                if (sesja == null)
                {
                    m_logger.Error("Nie powiodło się wykreowanie sesji dla e-mail!");
                    return;
                }

                // The mailbox is the numeric form of SkrzynkaId, the recipient text is passed as
                // the address list, and the body is sent as plain text.
                Logic.Mail.EmailSender sender = new Logic.Mail.EmailSender(sesja, skrzynkaId.ToInt(), 0, MailBodyType.Plain);
                sender.Addresses(odbiorca);
                sender.LoadMailTitle(tytul, false);
                sender.LoadMailContent(tresc);
                sender.SaveMail(true);

                System.GC.KeepAlive(sesja);
                sesja.Resync();

                Debug("Wysłano e-mail do: " + odbiorca);
            }
            catch (System.Exception ex)
            {
                // Any exception while building or saving is logged here, so the loop in
                // SendEmail(string) moves on to the next item.
                m_logger.ErrorSpec("Podczas tworzenia e-mail", ex);
            }
        }

        private void Debug([System.ComponentModel.Localizable(false)] string message)
        {
            // debug jest włączony tylko na okres 15 Lutego 2015

            if (System.DateTime.Now.Year == 2015)
            {
                if (System.DateTime.Now.Month == 2)
                {
                    if (System.DateTime.Now.Day < 16)
                    {
                        m_logger.Info(message);
                    }
                }
            }
        }

        private void DebugXml(string message)
        {
            if (System.DateTime.Now.Month < 2)
            {
                if (System.DateTime.Now.Year == 2015)
                {
                    m_logger.Info(message);
                }
            }
        }

        /// <summary>
        /// Returns the attribute text, or an empty string when the attribute is absent or blank. An
        /// absent attribute logs both errors, since its value is then empty too; a blank one logs
        /// only the second error.
        /// </summary>
        private string GetAttributeValue(XElement xmlM2, [System.ComponentModel.Localizable(false)] string atrName)
        {
            string retVal = string.Empty;

            XAttribute xAttr = xmlM2.Attributes(atrName).FirstOrDefault();
            if (xAttr == null)
            {
                m_logger.Error("Nie przekazano atrybutu: " + atrName);
            }
            else
            {
                retVal = xAttr.Value;
            }

            if (retVal.IsNullOrEmpty())
            {
                m_logger.Error("Nie przekazano wartości dla atrybutu: " + atrName);
            }
            return retVal;
        }
    }
}
