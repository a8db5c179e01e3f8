/*
 * Prepares and delivers a printout's output files: it sends them by e-mail, saves them to the
 * database as declaration PDFs or electronic copies, and exposes runtime filter and sort values as
 * dynamic variables. Most methods read and change the same state, the file-path lists in
 * m_Urzadzenie.ParametryUrzadzenia, and hand the finished files to
 * WydrukiNarzedziaLogic.DodajPlikDoUsuniecia for later deletion. In a cascade, a sub-printout can
 * move its files into its parent's list instead of saving them. The parent then merges its files
 * into one PDF before that file is saved through dbSavePrintoutManager, which must be created
 * before ZapiszKopieWydrukuDoBazy runs. The attachment-prefix helpers and the selection-GUID
 * methods feed e-mail file names and the application filter.
 */
using System;
using System.Collections.Generic;

using System.Drawing.Design;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Net.NetworkInformation;


using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;
using Optima.Printing;

using Optima.Common.Logic.Mail;

namespace Optima.Common.Logic.Wydruki
{
    #region Common.Logic.Wydruki.Wydruk

    /// <summary>
    /// Wydruk w wersji obsługiwanej na serwerze.
    /// Wszędzie gdzie wykonujemy jakiekolwiek wydruki używamy tej właśnie klasy.
    /// Może ona różnić się od klasy o tej samej nazwie na wersji klienckiej (VC).
    /// 
    /// Obsługa i działanie :
    ///     - samych wydruków, wysyłania maili i zapisu do eTeczki odbywa się w sposób asynchroniczny
    ///     w osobnych wątkach, w celu odblokowania głównego wątku wykonującego operacje interfejsu użytkownika.
    ///     - parametrów wysyłania maila tyczy się to tylko komunikacji z użytkownikiem (okno dialogowe - jeśli trzeba)
    ///     wyślij (send) wiadomość mailową i tak odbywa się asynchronicznie.
    ///     - wydruków są mechanizmy zabezpieczające do maksymalnej liczby równoległych wydruków. Patrz regulowanie liczby wątków
    ///   
    ///     Uwaga : mamy typ desygnowany i wywołujący :
    ///             - desygnowany z definicji wyznacza format wydruku
    ///             - wywołujący jest tym co jest zaznaczone
    ///     Różnice:
    ///         - desygnowany może mieć grupowania i sortowania - wywołujący niekoniecznie - istotne szczególnie w przypadku
    ///         wydruków tabelarycznych. 
    ///     tam gdzie możliwe dane wczytujemy ze źródła wydruku desygnowanego z wykjątkiem "podglądu wydruku"
    ///          => pobieramy najpierw ze źródła desygnowanego - gdy go nie ma albo nie pobrano danych to próba z wywoływanego
    /// </summary>
    public partial class Wydruk
    {
        /// <summary>
        /// Wyświetlanie okienka Mail w celu ustawienia parametrów maila
        /// </summary>
        private EMailAction WyswieltDialogParametrowEMail(EMailManager _EMailManager)
        {
            // Handlers of OnUstawParametryEMailWydruku can change the manager held in the event
            // args. The returned action is read back from the args only after they have run, so
            // the result is whatever the handlers left there.
            ParametryEMailWydrukuEventArgs e = new ParametryEMailWydrukuEventArgs(_EMailManager);
            OnUstawParametryEMailWydruku(e);
            return e.EMailManager.Action;
        }

        private void UstawEMailAutoTest()
        {
            // Fills m_EMailManager from the AutoTest_ values with the Save action and shows no
            // dialog. Any action or IDs already set on the manager are overwritten.
            this.m_EMailManager.Action = EMailAction.Save;
            this.m_EMailManager.MFLID = AutoTest_MFLID;
            this.m_EMailManager.MKEID = AutoTest_MKEID;
            this.m_EMailManager.DDfID = AutoTest_DDfID;
        }

        private void WyslijStaryEMail(string mail_To, string mail_CC, string mail_Subject, string mail_Body)
        {
            // This check comes first, so when IsCivAccessGranted is true the method throws before
            // it builds a message or touches any file.
            if (OptimaContext.Instance.LoginData.IsCivAccessGranted)
            {
                throw new Optima.Common.Exceptions.OptimaMessageException((Optima.Common.OptimaMessageId)30494);
            }

            MailManager mailManager = new MailManager();
            System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();
            // Only the address parsing is wrapped here. A MailAddress constructor that rejects an
            // entry is rethrown as an OptimaMessageException that keeps the original exception as
            // its inner one.
            try
            {
                if (!string.IsNullOrEmpty(mail_To))
                    foreach (string to in mail_To.Split(';'))
                        if (!string.IsNullOrEmpty(to))
                            mailMessage.To.Add(new System.Net.Mail.MailAddress(to));
                if (!string.IsNullOrEmpty(mail_CC))
                    foreach (string cc in mail_CC.Split(';'))
                        if (!string.IsNullOrEmpty(cc))
                            mailMessage.CC.Add(new System.Net.Mail.MailAddress(cc));
            }
            catch (Exception ex)
            {
                throw new Optima.Common.Exceptions.OptimaMessageException(
                    (Optima.Common.OptimaMessageId)29407, ex);
            }


            mailMessage.Subject = mail_Subject;
            mailMessage.Body = mail_Body;

            // dodanie pliku/ zalacznikow
            if (this.LaczPDF && this.Typ != TypWydruku.Zlozony)
            {
                // In the merge branch, every attachment is combined into one PDF whose base path
                // is the export file path. The merged file then replaces all separate attachments.
                string plik_do_wyslania = this.m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
                string plikPdf = string.Empty;

                try
                {
                    string rootFolder ;
                    bool sufix ;

                    // The returned path becomes the merge target. When sufix comes back true,
                    // rootFolder is registered with AddFolderToDeleteOnDispose so the context
                    // removes it when it is disposed.
                    plikPdf = WydrukiNarzedziaLogic.MakeFilePathUniqueByAddingSubfolder(
                        plik_do_wyslania, false, false, true, out rootFolder, out sufix);
                    
                    if (sufix == true)
                    {
                        OptimaContext.Instance.AddFolderToDeleteOnDispose(rootFolder);
                    }

                    // Any file already at the target path is removed before the loop passes that
                    // path to DolaczPlikPDF. This keeps content from an earlier run out of the
                    // result.
                    if (System.IO.File.Exists(plikPdf))
                        System.IO.File.Delete(plikPdf);


                    // For each attachment, in list order: an extension other than .PDF (compared
                    // upper-case, so ".pdf" and ".Pdf" both pass) throws. A file that CzekajNaPlik
                    // does not report within its wait throws an InvalidOperationException naming
                    // the file. Otherwise the loop waits for the file to be closed, then passes it
                    // to DolaczPlikPDF with plikPdf.
                    for (int i = 0; i < this.m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Count; i++)
                    {
                        string naDodanie = this.m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki[i].Plik;
                        if (System.IO.Path.GetExtension(naDodanie).ToUpper() != ".PDF")
                            ThrowNonPdfException();

                        if (!AnalizyWydrukiService.CzekajNaPlik(naDodanie, 10, false))
                            throw new InvalidOperationException(
                                string.Format(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_udało_się_załączyć_pliku_z_wydrukiem, naDodanie));

                        AnalizyWydrukiService.CzekajNaZamknietyPlik(naDodanie, 10, false);
                        AnalizyWydrukiService.DolaczPlikPDF(plikPdf, naDodanie);
                    }

                    // Source attachments are deleted only after every merge step has succeeded. If
                    // any step throws, the catch below removes plikPdf, but the sources stay on
                    // disk.
                    for (int i = 0; i < this.m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Count; i++)
                    {
                        string naDodanie = this.m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki[i].Plik;
                        if (System.IO.File.Exists(naDodanie))
                            System.IO.File.Delete(naDodanie);
                    }

                    // Encryption runs on the finished merged file. It happens only when both
                    // WydrukKaskadowyLaczPDF is set and the export format is
                    // PortableDocFormatWithPassword, and it uses PdfPassword.
                    if (this.WydrukKaskadowyLaczPDF && this.m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword)
                    {
                        PdfEncrypter pdfEncrypter = new PdfEncrypter();
                        pdfEncrypter.Encrypt(plikPdf,this.PdfPassword);
                    }

                    // Clearing first ensures the message carries only the merged PDF, whatever
                    // attachments it held before.
                    mailMessage.Attachments.Clear();
                    mailMessage.Attachments.Add(new System.Net.Mail.Attachment(plikPdf));
                }
                catch (Exception)
                {
                    // Usunąć niepełny plik:
                    try
                    {
                        // This is a single attempt to remove the incomplete merged file. If the
                        // removal fails, that is logged at Debug only, and the bare throw below
                        // rethrows the original exception with its stack trace.
                        AnalizyWydrukiService.ProbujSkasowacPlik(plikPdf, 1);
                    }
                    catch (Exception ex)
                    {
                        logInfo(@"Błąd usuwania pliku " + plikPdf + ": " + ex.Message, LogInfoLevel.Debug);
                    }
                    throw;
                }
            }
            else
            {
                // Without merging, each listed file is attached on its own, with the same wait
                // checks. There is no PDF extension check here, and the files are not deleted by
                // this method.
                for (int i = 0; i < this.m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Count; i++)
                {
                    string naDodanie = this.m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki[i].Plik;
                    if (!AnalizyWydrukiService.CzekajNaPlik(naDodanie, 10, false))
                        throw new InvalidOperationException(
                            string.Format(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_udało_się_załączyć_pliku_z_wydrukiem, naDodanie));

                    AnalizyWydrukiService.CzekajNaZamknietyPlik(naDodanie, 10, false);
                    mailMessage.Attachments.Add(new System.Net.Mail.Attachment(naDodanie));
                }
            }

            // In TrybCOM the message goes through Send. Otherwise it goes through Show; both are
            // given a null first argument.
            if (this.TrybCOM)
            {
                mailManager.Send((object)null, mailMessage);
            }
            else
            {
                mailManager.Show(null, mailMessage);
            }
        }



        private void ZapiszDoBazy()
        {
            // Files are processed in list order, and each one gets its own session and its own new
            // DekPdf record. A missing file throws an OptimaMessageException at that point, and
            // any files earlier in the list stay saved.
            this.logInfo(string.Format("Zapis plików do bazy; kolekcja zawiera {0} plików",
                this.m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuDoBazy.Pliki.Count), LogInfoLevel.Debug);
            foreach (string plikSource in this.m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuDoBazy.Pliki)
            {
                if (!System.IO.File.Exists(plikSource))
                    throw new Optima.Common.Exceptions.OptimaMessageException(
                        (Optima.Common.OptimaMessageId)4240);
                logInfo(string.Format("Plik {0}", plikSource), LogInfoLevel.Debug);
                // A fresh session for each file means each Save below commits exactly one DekPdf
                // record.
                CDNBase.ISession sesja = (CDNBase.ISession)OptimaContext.Instance.OptimaAccess.CreateSession();
                CDNBase.ICollection collDefinitionsList = (CDNBase.ICollection)sesja.CreateObject("CDN.DekPdfKolekcja", null);

                CDNDeklaracje.IDekPdf dekPdf = (CDNDeklaracje.IDekPdf)collDefinitionsList.AddNew(null);

                // The document type and ID come straight from the printout's fields. The source,
                // printout and format IDs below each prefer a positive parent value.
                dekPdf.DokumentTyp = this.m_DokumentTyp;
                dekPdf.DokumentID = this.m_DokumentID;

                // ZrodloId ustawiamy najpierw na przekazane - jeśli jest niezerowe
                if (m_ParentZrodloID > 0)
                {
                    // A positive parent source ID wins. Otherwise the flag is converted to a
                    // number: a non-standard printout (Standardowy false) stores 1 and a standard
                    // one stores 0.
                    dekPdf.ZrodloID = m_ParentZrodloID;
                }
                else
                {
                    dekPdf.ZrodloID = Convert.ToInt32(this.Standardowy == false);
                }

                // RpWId najpierw próba uzyskania od wydruku wywoałjącego - dla zaznaczeń rozproszonych ma to znaczenie
                if (m_ParentWydrukID > 0)
                {
                    // A positive parent printout ID wins; otherwise the printout's own RpWID is
                    // stored, even if it is 0.
                    dekPdf.RpWID = m_ParentWydrukID;
                }
                else
                {
                    dekPdf.RpWID = this.RpWID;
                }
                // Podobnie wyznaczamy RpFID
                if (m_ParentFormatID > 0)
                {
                    // Priority order is: positive parent format ID, then the printout's own RpFID
                    // when both RpWID and RpFID are positive, then the printout's ID. For example,
                    // parent 0, RpWID 12 and RpFID 0 store ID.
                    dekPdf.RpFID = m_ParentFormatID;
                }
                else if (RpWID>0 && RpFID>0)
                {
                    dekPdf.RpFID = RpFID;
                }
                else
                {
                    // Gdy to też się nie uda, to wydruki desygnowane
                    dekPdf.RpFID = ID;
                }
                // The file is attached and the session saved before the file is queued for
                // deletion. If Save throws, the file stays in place and is not queued.
                dekPdf.DodajPlik(plikSource);
                sesja.Save();
                logInfo("Zapisano", LogInfoLevel.Debug);
                WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(plikSource);

                // zachowujemy sesję aż do usunięcia zestawu plików, by z różnych sesji nie dotykać plików bez kolejkowania.
                GC.KeepAlive(sesja);
            }
        }

        /// <summary>
        /// The optional argument is passed only to the iBard24 save below; the default empty string
        /// keeps its earlier meaning. The method may return early for cascade sub-printouts, pass
        /// its files up to the parent, or merge several files into one before saving each remaining
        /// file.
        /// </summary>
        public void ZapiszKopieWydrukuDoBazy(string _BIPointBRKntLoginDalnerixCloud=""/*Dotychczas bez wartości to tak jak do tej pory - bez wysłania do BIPointa informacji o uruchomieniu procedury*/)
        {
            // podwydruk wydruku kaskadowego, który sam jako podwydruk tworzyny jest w trybie kaskadowym, 
            // a ostatecznie KE powinna trafić do bazy gdy ukończony jest wydruk nadrzędny:
            // - zapis do bazy, gdy łączone pliki mają trafić do pliku wynikowego podwydruku, wskutek Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Add(plik_do_wyslania)
            //   w Wydruk.RenderujPlik_Iteracja(), jest pomijane
            if (PodwydrukWydrukuKaskadowego && m_Nadwydruk!=null && m_Nadwydruk.LaczPDF)
            {
                // The early return needs both conditions. The first is that the parent keeps an
                // electronic copy or this device is ePracownik, eTeczka or eSklep. The second is
                // that the parent device is a printer, ePracownik, eTeczka, eSklep or EMail. For
                // example, an eTeczka sub-printout under a parent on DrukarkaDomyslna returns
                // here, while a printer sub-printout whose parent has no electronic copy falls
                // through.
                if (m_Nadwydruk.KopiaEl // KE na wydruku finalnym - inaczej brak KE
                    || Urzadzenie.TypUrzadzenia==UrzadzenieWydrukuTyp.ePracownik // ePracownik pobiera dane z KE
                    || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka // pliki MUSZĄ trafić na właściwe miejsce (zapis do bazy, inaczej połączony plik jest odrzucany)
                    || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep) // pliki MUSZĄ trafić na właściwe miejsce (zapis do bazy, inaczej połączony plik jest odrzucany)
                {
                    // wydruk podłączony do nadwydruku kaskadowego, na drukarkę
                    if (WydrukNaDrukarke(m_Nadwydruk.Urzadzenie) || m_Nadwydruk.Urzadzenie.TypUrzadzenia==UrzadzenieWydrukuTyp.ePracownik || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka
                        || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
                    {
                        logInfo(string.Format("Pominięcie ewentualnego zapisu plików kopii elektronicznej podwydruku wydruku kaskadowego łączącego pliki PDF i zapisującego KE, kierowanego na drukarkę"), LogInfoLevel.Debug);
                        return;
                    }
                }
            }
            // tutaj ma nastąpić właściwy zapis KE
            logInfo(string.Format("Zapis plików kopii elektronicznej wydruków do bazy; kolekcja zawiera {0} plików",
                this.m_Urzadzenie.ParametryUrzadzenia?.ParametryZapisuKopiiDoBazy?.Pliki?.Count ?? 0), LogInfoLevel.Debug);

            // The log line above uses null-conditional access and defaults to 0, so a missing
            // parameter set cannot throw before this guard returns.
            if (m_Urzadzenie.ParametryUrzadzenia == null || m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy == null || m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki == null || m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Count==0)
            {
                return;
            }

            // Wydruk Kaskadowy podłączony do nadwydruku kaskadowego łączącego pliki BEZ dalszych zastosowań 
            // powinien skopiować efekt pracy podwydruków do nadwydruku:
            if (m_Nadwydruk != null && m_Nadwydruk.WydrukKaskadowyLaczPDF && WydrukNaDrukarke(m_Nadwydruk.Urzadzenie))
            {
                // The files are only moved into the parent's list: nothing is saved or queued for
                // deletion here, so from now on they are reachable only through the parent's
                // collection.
                logInfo(string.Format("Podwydruk wydruku kaskadowego łączącego pliki PDF - dodajemy tylko pliki do kolekcji nadwydruku"), LogInfoLevel.Debug);
                foreach (string plikSource in this.m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki)
                {
                    m_Nadwydruk.Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Add(plikSource);
                }
                return;
            }
            // Wydruk Kaskadowy podłączony do nadwydruku kaskadowego, który eksportuje do pliku z metodą BIPOINT
            if (NadwydrukKaskadowyLaczPDF && m_Nadwydruk != null && m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && m_Nadwydruk.Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint)
            {
                // This is the same hand-over as above, but for a merging parent that exports to a
                // file with BIPoint set. The NadwydrukKaskadowyLaczPDF flag is tested before
                // m_Nadwydruk is checked for null.
                logInfo(string.Format("Podwydruk wydruku kaskadowego łączącego pliki PDF eksportującego do BIPoint - dodajemy tylko pliki do kolekcji nadwydruku"), LogInfoLevel.Debug);
                foreach (string plikSource in this.m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki)
                {
                    m_Nadwydruk.Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Add(plikSource);
                }

                return;
            }
            // Wydruk kaskadowy - do zrealizowania operacje związane z łączeniem plików:
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0 && this.Kaskadowy && this.LaczPDF)
            {
                // Wydruk na drukarkę - lub - BIpoint
                if (this.m_Urzadzenie.TypUrzadzenia==UrzadzenieWydrukuTyp.PlikEksp && this.m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint
                    || WydrukNaDrukarke(m_Urzadzenie))
                {
                    // This branch applies only when UseDataFromTerminalClient is 0 and the
                    // printout is a merging cascade going to a printer or a BIPoint export. It
                    // shrinks the collection to the single file plik_do_wyslania.
                    string plik_do_wyslania = this.m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
                    logInfo(string.Format("Wydruk kaskadowy łączący pliki PDF - łączymy pliki do {0} i zapisujemy wynik do bazy",plik_do_wyslania), LogInfoLevel.Debug);
                    if (m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Count==0)
                    {
                        logInfo(string.Format("Brak plików wynikowych podwydruków do połączenia"), LogInfoLevel.Debug);
                        return;
                    }
                    else if (m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Count==1)
                    {
                        // A single result file is copied over the target, overwriting it, unless
                        // it already is the target path. The source is queued for deletion only
                        // when it differs, so the target itself is never queued here.
                        if (m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki[0] != plik_do_wyslania)
                        {
                            System.IO.File.Copy(m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki[0], plik_do_wyslania, true);
                        }
                        logInfo(string.Format("Jeden plik wynikowy podwydruków: {0}; skopiowano do {1}", m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki[0], plik_do_wyslania), LogInfoLevel.Debug);
                        if (m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki[0] != plik_do_wyslania)
                        {
                            WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki[0]);
                        }
                    }
                    else
                    {
                        // połączyć pliki i zapisać PDF do bazy (nie wysyłać, bo to kaskadowy)
                        logInfo(string.Format("Wiele plików wynikowych podwydruków; łączymy je do wynikowego pliku sumarycznego {0}",plik_do_wyslania), LogInfoLevel.Debug);
                        // Each file must have the .PDF extension and is passed to DolaczPlikPDF
                        // with the target in list order. A non-PDF file throws partway through,
                        // after earlier files have already been passed.
                        foreach (string plikSource in m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki)
                        {
                            logInfo(string.Format("Dołączanie pliku {0}",plikSource), LogInfoLevel.Debug);
                            if (System.IO.Path.GetExtension(plikSource).ToUpper() != ".PDF")
                                ThrowNonPdfException();
                            logInfo(string.Format("Przed dołączeniem"), LogInfoLevel.Debug);
                            AnalizyWydrukiService.DolaczPlikPDF(plik_do_wyslania, plikSource);
                            logInfo(string.Format("Dołączono"), LogInfoLevel.Debug);
                        }
                        // Sources are queued for deletion only after the whole merge loop has
                        // completed without throwing.
                        foreach (string plikSource in m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki)
                        {
                            // poniższy kod kasuje pliki z wydruków
                            WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(plikSource);
                        }
                    }
                    // zapisujemy hurtem do bazy w celu uniknięcia locków
                    m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Clear();
                    // After Clear, the save loop below sees exactly one entry, the merged or
                    // copied target.
                    m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Add(plik_do_wyslania);
                }
            }
            // This check comes after the cascade steps, so any merging has already happened on
            // disk when this exception is thrown.
            if (dbSavePrintoutManager == null)
            {
                throw new InvalidOperationException(Properties.Wydruki_Resources.Nie_można_zapisać_kopii_wydruku_do_bazy_Nie_utworzono_obiektu_dbSavePrintoutManager);
            }
            foreach (string plikSource in this.m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki)
            {
                // A missing file throws at its own position in the list, and files saved earlier
                // in the loop remain saved.
                if (!System.IO.File.Exists(plikSource))
                    throw new InvalidOperationException(
                        string.Format(Properties.Wydruki_Resources.Nie_udało_się_zapisać_kopii_elektronicznej_wydruku_do_bazy__brak_pliku_z_wydrukiem, plikSource));

                logInfo(string.Format("Plik {0}", plikSource), LogInfoLevel.Debug);
                // The wait does not throw; if the file is still open after it, processing goes on
                // anyway.
                AnalizyWydrukiService.CzekajNaZamknietyPlik(plikSource, 30, false /* nie wyrzucamy wyjątków, jeśli nie udało się załadować pliku dynamicznie */);

                // The same PrintoutCopyItem is reused for every file, so its fields are
                // overwritten each time. PrnOpeId is written only for a non-zero operator, which
                // leaves any earlier value in place otherwise.
                dbSavePrintoutManager.PrintoutCopyItem.PrnFileName = Path.GetFileName(plikSource);
                int operatorId = OptimaContext.Instance.LoginData.OperatorId;
                if (operatorId != 0)
                {
                    dbSavePrintoutManager.PrintoutCopyItem.PrnOpeId = operatorId;
                }
                string nazwa_wydruku = this.Nazwa;
                dbSavePrintoutManager.PrintoutCopyItem.PrnId = this.ID;
                dbSavePrintoutManager.PrintoutCopyItem.PrnName = nazwa_wydruku;
                dbSavePrintoutManager.PrintoutCopyItem.PrnEPracownik = (this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik);

                // Nazwy plików
                string fileCopy = string.Empty;
                // nazwa_pliku_na_eTeczka always keeps the original path. fileDestination and
                // fileCopy change only if CreateUnencryptedCopyIfNeeded makes a decrypted copy,
                // and fileCopy then records that copy for deletion.
                string nazwa_pliku_na_eTeczka = plikSource;
                string fileDestination = plikSource;

                // An eTeczka device saves only to eTeczka, always with the final flag true, and
                // does not set m_ZapisanoKopieEl.
                if (this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka)
                {
                    logInfo("Typ urządzenia to eTeczka - zapis do eTeczki", LogInfoLevel.Debug);
                    CreateUnencryptedCopyIfNeeded(nazwa_pliku_na_eTeczka, ref fileCopy, ref fileDestination);
                    this.dbSavePrintoutManager.SaveFileToETeczka(fileDestination, this.eTeczkaCzesc, nazwa_wydruku, this.Podpisano, this.DataPodpisu, true);
                }
                else
                {
                    logInfo("Typ urządzenia inny niż eTeczka", LogInfoLevel.Debug);
                    // An electronic copy is made when KopiaEl is set, for ePracownik or eSklep
                    // devices, or for a merging cascade whose export parameters have BIPoint set.
                    if (this.KopiaEl || this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep || (this.Kaskadowy && this.LaczPDF && this.m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint))
                    {
                        // The BIPoint passed on also requires a PlikEksp device. So a merging
                        // cascade with the BIPoint flag on another device type enters the branch
                        // above, but passes false here.
                        bool BIPoint =
                            this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && this.m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint;
                        // eSklep always saves to the database, whatever KopiaElGdzie says; other
                        // devices save there only when KopiaElGdzie is Baza.
                        if (this.KopiaElGdzie==ArchiwumPlikuWynikowegoWydruku.Baza || this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep)
                        {
                            logInfo("Zapis kopii elektronicznej do bazy", LogInfoLevel.Debug);
                            CreateUnencryptedCopyIfNeeded(nazwa_pliku_na_eTeczka, ref fileCopy, ref fileDestination);
                            this.dbSavePrintoutManager.SaveFileToElectronicCopiesInDataBase(fileDestination, BIPoint);
                        }
                        // Kopia elektroniczna na iBard24 wyzwalany przez wydruk lub stosowny webservice
                        else if (KopiaElGdzie==ArchiwumPlikuWynikowegoWydruku.iBard24)
                        {
                            // This branch passes the original file, not fileDestination, so no
                            // decrypted copy is made for it. It counts as a mail send when either
                            // this device or the parent's device is EMail.
                            bool wysylka_maila = this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail
                                || (m_Urzadzenie_Nadwydruk != null
                                && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail);
                            if (wysylka_maila)
                            {
                                logInfo("Zapis kopii elektronicznej do IBard24 z wysyłką maila", LogInfoLevel.Debug);
                            }
                            else
                            {
                                logInfo("Zapis kopii elektronicznej", LogInfoLevel.Debug);
                            }

                            bool przeznaczenie_na_ePracownika = this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik
                                || (m_Urzadzenie_Nadwydruk != null
                                && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik);
                            // The second flag is true only when there is no mail send and the
                            // eTeczka flag is off.
                            dbSavePrintoutManager.SaveFileToIBard24AndElectronicCopiesInDataBase(nazwa_pliku_na_eTeczka, !wysylka_maila  && ! this.eTeczka, BIPoint, przeznaczenie_na_ePracownika, _BIPointBRKntLoginDalnerixCloud);
                        }
                        // Oznaczanie, że wydruk posiada kopię elektroniczną
                        this.m_ZapisanoKopieEl = true;
                    }

                    // eTeczka
                    if (this.eTeczka)
                    {
                        // This is an extra eTeczka save for a printout marked for eTeczka on
                        // another device type. If a copy was already made above, the call below
                        // recreates it, overwriting the same "-copy" path.
                        this.logInfo(string.Format("Zapis kopii elektronicznej do eTeczki (zaznaczono na wydruku) do części {0} pod nazwą {1}", this.eTeczkaCzesc, nazwa_wydruku), LogInfoLevel.Debug);
                        CreateUnencryptedCopyIfNeeded(nazwa_pliku_na_eTeczka, ref fileCopy, ref fileDestination);
                        // The file is queued for sending only when neither this device nor the
                        // parent's device is EMail; with no parent, only this device is checked.
                        bool czy_dodac_na_liste_do_wyslania = m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.EMail && (m_Urzadzenie_Nadwydruk == null || m_Urzadzenie_Nadwydruk.TypUrzadzenia != UrzadzenieWydrukuTyp.EMail);
                        this.dbSavePrintoutManager.SaveFileToETeczka(fileDestination, this.eTeczkaCzesc, nazwa_wydruku, this.Podpisano, this.DataPodpisu, czy_dodac_na_liste_do_wyslania);
                    }
                }

                // Deletion is queued only after all saves for this file have succeeded; the
                // decrypted copy, if any, is queued as well.
                WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(nazwa_pliku_na_eTeczka);
                if (!string.IsNullOrEmpty(fileCopy))
                {
                    WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(fileCopy);
                }
            }
        }

        /// <summary>
        /// Acts only when KopiaEl is set, the device is not ePracownik and PdfPassword is
        /// non-empty; otherwise both ref arguments stay untouched and callers keep the original
        /// path. For example, for C:\w\faktura.pdf it makes C:\w\faktura-copy.pdf, decrypts that
        /// copy in place and points targetPath at it, leaving the original unchanged.
        /// </summary>
        private void CreateUnencryptedCopyIfNeeded(string fOriginal, ref string fCopy, ref string targetPath)
        {
            if (KopiaEl && m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.ePracownik && !string.IsNullOrEmpty(PdfPassword))
            {
                string path = Path.GetDirectoryName(fOriginal);
                string filename = Path.GetFileNameWithoutExtension(fOriginal) + "-copy" + Path.GetExtension(fOriginal);
                fCopy = Path.Combine(path, filename);
                // Kopiowanie wydruku
                System.IO.File.Copy(fOriginal, fCopy, true);
                // Odszyfrowanie
                PdfEncrypter pdfEncrypter = new PdfEncrypter();
                pdfEncrypter.Decrypt(fCopy, PdfPassword);
                // For a signed printout, the signature is removed from the decrypted copy and the
                // method waits for that file to close. The copy is then signed again through
                // PrintoutSigner, with the password format and the same password.
                if (Podpisano)
                {
                    // 5.07.2024 - jak przetwarzanie plików gotowych z podpisem: wyczyść i dopiero wtedy podpis
                    FileDigitalSign.RemoveSignature(fCopy, 0);
                    
                    AnalizyWydrukiService.CzekajNaZamknietyPlik(fCopy, 30, false /* nie wyrzucamy wyjątków, jeśli nie udało się załadować pliku dynamicznie */);
                    
                    PrintoutSigner printoutSigner = new PrintoutSigner(this);
                    // The certificate thumbprint field is passed by ref, so the signer can update
                    // m_OdciskCertyfikatu on this printout.
                    printoutSigner.Sign(fCopy, m_Urzadzenie.TypUrzadzenia, UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword, ref m_OdciskCertyfikatu, PdfPassword);
                }
                targetPath = fCopy;
                // Both files are waited on without throwing, so the caller can go on to save or
                // delete them.
                AnalizyWydrukiService.CzekajNaZamknietyPlik(fCopy, 30, false /* nie wyrzucamy wyjątków, jeśli nie udało się załadować pliku dynamicznie */);
                AnalizyWydrukiService.CzekajNaZamknietyPlik(fOriginal, 30, false /* nie wyrzucamy wyjątków, jeśli nie udało się załadować pliku dynamicznie */);
            }
        }


        /// <summary>
        /// With the prefix "ABC", "wydruk.pdf" becomes "ABC_wydruk.pdf". An empty prefix returns
        /// the name unchanged.
        /// </summary>
        private string AddAttachPrefixToFileName(string _fName)
        {
            string fName = _fName;

            string prefix = ReadAttachFilePrefix();

            if (!string.IsNullOrEmpty(prefix))
            {
                fName = prefix + "_" + _fName;
            }

            return fName;
        }

        /// <summary>
        /// Sources are tried in order: the explicitly set EMAIL_ATTACHFILEPREFIX field, then the
        /// dynamic parameter, then the dynamic variable of that reserved name. Last comes the
        /// object name of PrintoutCopyItem, used only when CallProcId is positive and differs from
        /// ProcId. Any non-empty result is passed through MakeValidFileName, and none found gives
        /// an empty string.
        /// </summary>
        private string ReadAttachFilePrefix()
        {
            string prefix = string.Empty;
            if (m_EMAIL_ATTACHFILEPREFIXSet)
            {
                prefix = EMAIL_ATTACHFILEPREFIX;
            }
            else
            {
                DynamicParameter p;
                if (ParametryDynamiczne.TryGetValue(ZarezerwowaneNazwyZmiennychDynamicznych.EMAIL_ATTACHFILEPREFIX.ToString(), out p))
                {
                    prefix = Convert.ToString(p.Value);
                }
                else
                {
                    DynamicVariable v;
                    if (ZmienneDynamiczne.TryGetValue(ZarezerwowaneNazwyZmiennychDynamicznych.EMAIL_ATTACHFILEPREFIX.ToString(), out v))
                    {
                        prefix = Convert.ToString(v.Value);
                    }
                    else if (dbSavePrintoutManager != null
                        && dbSavePrintoutManager.PrintoutCopyItem != null
                        && !string.IsNullOrEmpty(dbSavePrintoutManager.PrintoutCopyItem.ObjName)
                        && (dbSavePrintoutManager.PrintoutCopyItem.CallProcId > 0 && dbSavePrintoutManager.PrintoutCopyItem.ProcId != dbSavePrintoutManager.PrintoutCopyItem.CallProcId))
                    {
                        prefix = Optima.Common.Helpers.FileHelper.MakeValidFileName(dbSavePrintoutManager.PrintoutCopyItem.ObjName);
                    }
                }
            }

            if (!string.IsNullOrEmpty(prefix))
            {
                prefix = Optima.Common.Helpers.FileHelper.MakeValidFileName(prefix);
            }

            return prefix;
        }

        /// <summary>
        /// Returns true only for the two printer types, DrukarkaDomyslna and DrukarkaInna; the
        /// export and mail types all give false.
        /// </summary>
        private bool WydrukNaDrukarke(UrzadzenieWydruku _urzadzenie)
        {
            return _urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna
                || _urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna;
        }


        /// <summary>
        /// Publishes the current filters and sort orders as dynamic variables and parameters for
        /// each run. Several names share one value: CDN_FiltrAplikacji, CDN_Filtr, Filtr and
        /// CDN_FiltrApp all get m_FiltrAplikacji.
        /// </summary>
        private void InicjalizujZmienneDynamiczneRuntime()
        {
            UstawZmiennaIParametrDynamiczny("CDN_IgnorujFiltrApp", IgnorujFiltrApp, DynamicVariableValueType.Boolean, DynamicVariableValueRange.RuntimeFilters);
            UstawZmiennaIParametrDynamiczny("CDN_FiltrDefinicji_Silnik", m_FiltrDefinicji_Silnik, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            UstawZmiennaIParametrDynamiczny("CDN_FiltrAplikacji", m_FiltrAplikacji, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            UstawZmiennaIParametrDynamiczny("CDN_Filtr", m_FiltrAplikacji, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            UstawZmiennaIParametrDynamiczny("Filtr", m_FiltrAplikacji, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            UstawZmiennaIParametrDynamiczny("CDN_FiltrApp", m_FiltrAplikacji, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            UstawZmiennaIParametrDynamiczny("CDN_FiltrWymuszany", m_FiltrWymuszany, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            UstawZmiennaIParametrDynamiczny("CDN_FiltrWynikowy_Silnik", m_FiltrWynikowy_Silnik, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            UstawZmiennaIParametrDynamiczny("CDN_IgnorujSortowanieApp", IgnorujKluczApp, DynamicVariableValueType.Boolean, DynamicVariableValueRange.RuntimeFilters);
            string sortowanie;
            // A sort field may hold either a list of sort fields, which Sortowanie2String turns
            // into text, or a string. A null stays null, and any other type makes the string cast
            // throw InvalidCastException.
            if (m_SortowanieDefinicji_Silnik is IList<PoleSortowaniaWydruku>)
            {
                sortowanie = Sortowanie2String((IList<PoleSortowaniaWydruku>)m_SortowanieDefinicji_Silnik);
            }
            else { sortowanie = (string)m_SortowanieDefinicji_Silnik; }
            UstawZmiennaIParametrDynamiczny("CDN_SortowanieDefinicji_Silnik", sortowanie, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
            if (m_SortowanieAplikacji is IList<PoleSortowaniaWydruku>)
            {
                sortowanie = Sortowanie2String((IList<PoleSortowaniaWydruku>)m_SortowanieAplikacji);
            }
            else { sortowanie = (string)m_SortowanieAplikacji; }
            // The application sort order is published under three names: CDN_SortowanieAplikacji,
            // CDN_SortowanieApp and CDN_Sortowanie.
            UstawZmiennaIParametrDynamiczny("CDN_SortowanieAplikacji", sortowanie, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
            UstawZmiennaIParametrDynamiczny("CDN_SortowanieApp", sortowanie, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
            UstawZmiennaIParametrDynamiczny("CDN_Sortowanie", sortowanie, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
            if (m_SortowanieWynikowe_Silnik is IList<PoleSortowaniaWydruku>)
            {
                sortowanie = Sortowanie2String((IList<PoleSortowaniaWydruku>)m_SortowanieWynikowe_Silnik);
            }
            else { sortowanie = (string)m_SortowanieWynikowe_Silnik; }
            UstawZmiennaIParametrDynamiczny("CDN_SortowanieWynikowe_Silnik", sortowanie, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);
            // The copy number variable starts at 0 on every initialisation.
            UstawZmiennaIParametrDynamiczny("CDN_NrKopii", 0, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.RuntimeOther);
            UstawZmiennaIParametrDynamiczny("CDN_DaneJednostkiSamorzadowejNaWydruku", DaneFirmyJednostkaSamorzadowa, DynamicVariableValueType.Boolean, DynamicVariableValueRange.Runtime);

        }


        /// <summary>
        /// Each call makes a new GUID, publishes it as CDN_GUID and replaces the application
        /// filter. For example, it can produce RpZ2_GUID = '3f2504e0-4f89-11d3-9a0c-0305e82c3301'.
        /// The quotes are safe to build this way because Guid.ToString yields only hex digits and
        /// dashes.
        /// </summary>
        [Localizable(false)]
        private void WygenerujGUIDZaznaczen()
        {
            Guid guid = Guid.NewGuid();
            m_ZazGUID = guid.ToString();
            UstawZmiennaIParametrDynamiczny("CDN_GUID", m_ZazGUID, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            FiltrAplikacji = "RpZ2_GUID = '" + m_ZazGUID+"'";
            logInfo(string.Format("Wygenerowano GUID zaznaczeń; filtr aplikacji to: {0}", FiltrAplikacji), LogInfoLevel.Debug);
        }


        /// <summary>
        /// The filter from WygenerujGUIDZaznaczen selects rows by RpZ2_GUID. Rows written by the
        /// repository are picked up by that filter only if they carry the current m_ZazGUID.
        /// </summary>
        private void WypelnijTabeleZaznaczen()
        {
            logInfo("Wypełnianie tabeli zaznaczeń", LogInfoLevel.Debug);
            RepozytoriumWydrukow.WypelnijTabeleZaznaczen(this);
        }


        /// <summary>
        /// This is the counterpart of WypelnijTabeleZaznaczen, and it passes the same printout
        /// instance to the repository.
        /// </summary>
        private void WyczyscTabeleZaznaczen()
        {
            logInfo("Czyszczenie tabeli zaznaczeń", LogInfoLevel.Debug);
            RepozytoriumWydrukow.WyczyscTabeleZaznaczen(this);
        }

    }
    #endregion

}
