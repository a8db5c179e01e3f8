/*
 * Builds, fills and stores a mail message through an object collection of the ADO session, then
 * optionally sends it. The public constructor creates a new message in the "CDN.Wiadomosci"
 * collection and calls the Initialize hook. Callers then set content, title, addresses and
 * attachments on MailToSend before calling one of the SaveMail overloads. Saving looks up a system
 * folder of the mailbox, sets the status, saves with retries, sends when requested, saves again
 * and finally calls the Clear hook. Derived classes customise this through the virtual Initialize,
 * Clear, template and content methods.
 */
using System;
using System.ComponentModel;
using FenleTro;
using Optima.Common.Exceptions;
using System.Linq;

namespace Optima.Common.Logic.Mail
{
    using CDNBase;
    using Optima.Common.DataAccess;
    using Optima.Common.Helpers;
    using Optima.Common.Logic.Validation;
    using log4net;


    /// <summary>
    /// Obluga wysylki maila
    /// </summary>
    public class EmailSender
    {
        private readonly IAdoSession adoSession;
        private IWiadomosc mailToSend;

        public EmailSender(IAdoSession session, IOptimaObjectTypeInfo optimaObject, string adresaci, string adresaciDw, string adresaciUdw, int kontoId, int procId, bool windykacja,
            MailBodyType bodyType)
        {
            adoSession = session;
            MailToSend = null;
            CreateMail(optimaObject, adresaci, adresaciDw, adresaciUdw, kontoId, procId, windykacja, bodyType);
        }

        /// <summary>
        /// Creates neither a session nor a message, leaving both fields unset.
        /// </summary>
        protected EmailSender()
        {
        }

        /// <summary>
        /// The base implementation loads nothing and reports success.
        /// </summary>
        public virtual bool LoadAndEvaluateMailTemplate(int templateId, IDataContext dataContext = null)
        {
            return true;
        }

        /// <summary>
        /// A Format of 1 is the same value FormatHtml treats as HTML, so the text goes to
        /// TrescHTML; any other format writes the plain Tresc field.
        /// </summary>
        public virtual void LoadMailContent(string content)
        {
            if (MailToSend.Format == 1)
            {
                MailToSend.TrescHTML = content;
            }
            else
            {
                MailToSend.Tresc = content;
            }
        }

        public virtual void LoadMailTitle(string title, bool dontChange = false)
        {
            // With dontChange set, Watkowanie is reset to 0 before the subject is assigned.
            if (dontChange)
            {
                MailToSend.Watkowanie = 0;
            }
            MailToSend.Temat = title;
        }

        public void AddAttachment(string attachmentPath)
        {
            // Null or empty paths are ignored rather than passed to DodajZalacznik.
            if (!string.IsNullOrEmpty(attachmentPath))
            {
                MailToSend.DodajZalacznik(attachmentPath, 9);
            }
        }

        public IWiadomosc MailToSend
        {
            get { return mailToSend; }
            private set { mailToSend = value; }
        }

        /// <summary>
        /// Zwraca czy maila nalezy wyslac wysyłać w formacie html
        /// </summary>
        public bool FormatHtml
        {
            get { return MailToSend != null && MailToSend.Format == 1; }
        }
        /// <summary>
        /// Sprawdzenie czy email należy do nieaktywnego konta
        /// </summary>
        public bool KontoNieaktywne()
        {
            // A missing message, or a message without an account, counts as active.
            if (MailToSend?.KontoEMail == null)
            {
                return false;
            }

            return   ((IKontoEMail)MailToSend.KontoEMail).Nieaktywne.ToBoolean();
        }

        /// <summary>
        /// Gdy jest błędy zapisujemy maila robocze. Jeżeli nie to zapiszem i wysyłamy
        /// </summary>
        public void SaveMailAndCheckAddress(EmailSenderlWysylkaEnum wysylkaTyp)
        {
            // Draft saves skip validation; any other mode is downgraded to a draft save when the
            // recipient list is empty or fails EmailValidator, so an unsendable message is stored
            // instead of sent.
            if (wysylkaTyp != EmailSenderlWysylkaEnum.ZapisKopieRobocze)
            {
                var adres = MailToSend.Adresaci;
                if (adres.IsNullOrEmpty() || !new EmailValidator().Validate(adres))
                {
                    wysylkaTyp = EmailSenderlWysylkaEnum.ZapisKopieRobocze;
                }
            }

            SaveMail(wysylkaTyp, false);
        }

        public void SaveMail(bool send)
        {
            SaveMail(send, false);
        }

        /// <summary>
        /// Zapis maila.
        /// </summary>
        [Localizable(false)]
        public void SaveMail(EmailSenderlWysylkaEnum wysylkaTyp, bool clearWatek, ILog Logger = null, bool automat = false)
        {
            var folderKeyType = 0;
            if (clearWatek)
            {
                MailToSend.Watek = string.Empty;
            }

            // Send modes use folder type 2 and status 6, all other modes folder type 7 and status
            // 0; GetFolder runs before saving, so a mailbox lacking that system folder throws and
            // nothing is saved.
            if (wysylkaTyp == EmailSenderlWysylkaEnum.ZapisWyslij || wysylkaTyp == EmailSenderlWysylkaEnum.WysylkaWTle)
            {
                folderKeyType = GetFolder(2);
                MailToSend.Status = 6;
            }
            else
            {
                folderKeyType = GetFolder(7);
                MailToSend.Status = 0;           
            }

            if (clearWatek)
            {
                MailToSend.Watek = string.Empty;
            }

            SaveWithErrors(Logger, automat);

            // Only the send modes save a second time; ZapisWyslij calls Wyslij with the folder id
            // found above before that save, while WysylkaWTle only saves.
            if (wysylkaTyp == EmailSenderlWysylkaEnum.ZapisWyslij || wysylkaTyp == EmailSenderlWysylkaEnum.WysylkaWTle)
            {
                if (clearWatek)
                {
                    MailToSend.Watek = string.Empty;
                }

                if (wysylkaTyp == EmailSenderlWysylkaEnum.ZapisWyslij) //Jak wszystko jest ok, i nie ma przekierowania na zapisanie kopii robocze to wysyłamy maila natychmiast
                {
                    MailToSend.Wyslij(folderKeyType);
                }

                adoSession.Save();
            }

            // Runs for every mode that got this far, including drafts.
            Clear();
        }
        [Localizable(false)]
        public void SaveMail(bool send, bool clearWatek)
        {
            SaveMail(send ? EmailSenderlWysylkaEnum.ZapisWyslij : EmailSenderlWysylkaEnum.ZapisKopieRobocze, clearWatek);
        }

        /// <summary>
        /// Returns the id of the first system folder of the given type for the MKEID account of the
        /// message. Both values are integers formatted into the query text. An empty or missing
        /// result throws SenderBrakFolderuSkrzynki for type 7 and SenderBrakFolderuSkrzynki2 for
        /// any other type.
        /// </summary>
        private int GetFolder(int type)
        {
            var mkeId = MailToSend.MKEID;
            string dbQuery = string.Format("SELECT TOP 1 MFL_MFLID FROM CDN.MailFoldery WHERE MFL_Systemowy=1 AND MFL_Typ={0} AND MFL_MKEID={1}", type, mkeId);
            object RecordsAffected;
            var recordset = adoSession.ConfigConnection.Execute(dbQuery, out RecordsAffected, 1);
            if (recordset == null || recordset.Fields.Count == 0 || recordset.BOF && recordset.EOF)
            {
                if (type == 7)
                {
                    throw new OptimaMessageException(OptimaMessageId.SenderBrakFolderuSkrzynki);                    
                }
                else
                {
                    throw new OptimaMessageException(OptimaMessageId.SenderBrakFolderuSkrzynki2);
                }
            }
            return recordset.Fields["MFL_MFLID"].Value.ToInteger();
        }

        protected virtual void Clear() { }

        /// <summary>
        /// adresatci, dw, udw
        /// </summary>
        public void Addresses(string adresaci, string adresaciDw = null, string adresaciUDW = null)
        {
            MailToSend.Adresaci = adresaci;
            if ( adresaciDw != null )
                MailToSend.DoWiadomosci = adresaciDw;
            if ( adresaciUDW != null )
                MailToSend.UkrytyDW = adresaciUDW;
        }

        protected void MergeAddressDo(string adresaci)
        {
            var ad = MergeAddress(MailToSend.Adresaci, adresaci);
            // An empty merge result means there was nothing to add, so the current recipients stay
            // as they are.
            if (string.IsNullOrEmpty(ad)) return;
            MailToSend.Adresaci = ad;
        }

        protected void MergeAddressDw(string adresaci)
        {
            var ad = MergeAddress(MailToSend.DoWiadomosci, adresaci);
            if (string.IsNullOrEmpty(ad)) return;
            MailToSend.DoWiadomosci = ad;
        }

        protected void MergeAddressUdw(string adresaciUDW)
        {
            var ad = MergeAddress(MailToSend.UkrytyDW, adresaciUDW);
            if (string.IsNullOrEmpty(ad)) return;
            MailToSend.UkrytyDW = ad;
        }

        [Localizable(false)]
        protected string MergeAddress(string currentAddress, string addressToMerge)
        {
            // Appends addresses with a semicolon separator: merging b into a gives a;b, into a;
            // gives a;b without a second separator, and into null or empty gives just b. An empty
            // addressToMerge returns an empty string, which the MergeAddress callers treat as no
            // change.
            if (string.IsNullOrEmpty(addressToMerge))
                return string.Empty;
            if (!string.IsNullOrEmpty(currentAddress) && !currentAddress.EndsWith(";"))
                currentAddress += ";";
            currentAddress += addressToMerge;
            return currentAddress;
        }

        private void CreateMail(IOptimaObjectTypeInfo optimaObject, string adresaci, string adresaciDw, string adresaciUdw, int kontoId, int procId, bool windykacja, MailBodyType bodyType)
        {
            var infoObject = optimaObject == null ? null : new OptimaObjectTypeInfoClass(optimaObject);
            var wiadomosci = (IAdoCollection)adoSession.CreateObject("CDN.Wiadomosci");
            MailToSend = (IWiadomosc)wiadomosci.AddNew();
            // The default MailBodyType leaves the format the new message already has.
            if ( bodyType != default(MailBodyType) )
                MailToSend.Format = (int)bodyType;
            MailToSend.ProcId = procId;
            MailToSend.Windykacja = windykacja ? 1 : 0;
            // Without a positive account id the message keeps its default MKEID.
            if (kontoId > 0)
            {
                MailToSend.MKEID = kontoId;
            }
            MailToSend.Adresaci = adresaci;
            if (!string.IsNullOrEmpty(adresaciDw))
                MailToSend.DoWiadomosci = adresaciDw;
            if (!string.IsNullOrEmpty(adresaciUdw))
                MailToSend.UkrytyDW = adresaciUdw;

            MailToSend.PodpisTyp = 0;
            // Initialize runs last, after the message and its addresses exist; infoObject is null
            // when no Optima object was given.
            Initialize(infoObject);
        }


        protected virtual void Initialize(OptimaObjectTypeInfoClass infoObject) { }

        private void SaveWithErrors(ILog Logger, bool Automat)
        {
            // Each pass counts an attempt before saving, so up to four saves are tried and the
            // fourth failure is always rethrown.
            var trys = 0;
            while (true)
            {
                try
                {
                    trys++;
                    adoSession.Save();
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    if (trys > 3) { throw; }

                    // A COM error with this code whose message contains mailwaidomosci_numerdok is
                    // retried at once.
                    if (ex.ErrorCode == -2147217873 && ex.Message.ToLower().Contains("mailwaidomosci_numerdok"))
                    {
                        continue;
                    }
                    // Other errors are rethrown outside automatic mode; in automatic mode they are
                    // logged when a logger exists, and the loop ends without retrying, so the
                    // method returns normally.
                    if (Automat)
                    {
                        //Do loga ale nie przerywamy
                        if (Logger != null)
                        {
                            Logger.Error(string.Format("Nie powiodła się {0} próba zapisania wiadomości email", trys), ex);
                        }

                    }
                    else
                    {
                        throw;
                    }
                }
                break;
            }

            // Runs once the loop ends without an exception, whether the save succeeded or a
            // failure was only logged.
            adoSession.Resync();
        }
    }
}
