/*
 * Joins PDF files produced by sub-printouts into one PDF, moves it or sends it to the terminal
 * client, can password-encrypt it, and builds and sends e-mails that carry printout attachments.
 * Every join goes through AnalizyWydrukiService.DolaczPlikPDF, which is given a target file and a
 * file to append to it. A non-PDF input stops the join through ThrowNonPdfException. Shared state
 * lives in the device parameters: ParametryZapisuKopiiDoBazy.Pliki lists the files to be kept as
 * database copies, and ParametryEMaila.Zalaczniki holds the e-mail attachments. E-mail sending
 * starts at WyslijPrzygotowaneEMaile, which chooses either the CRM path or the default mail client
 * path. The CRM path builds EMailMessage objects with UstawEMaiMessage and keys them by thread ID;
 * for cascades it may merge each thread's attachments before WyslijPrzygotowaneEMaileCore sends
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Wydruki {
    public partial class Wydruk
        : INotifyPropertyChanged,
            ICloneable<Wydruk>,
            ICloneable {
        /// <summary>
        /// Appends one exported PDF to this printout's target file, then deletes the source unless
        /// _nieUsuwajPliku is set. For ePracownik, eTeczka and eSklep devices the target is the
        /// copy-to-database file; for other devices it is the export file. Example: the first
        /// sub-printout wrote straight to the target path, so it becomes the base and is kept; the
        /// second sub-printout's file is then appended to the target and deleted.
        /// </summary>
        private void DolaczWyeksportowanyPlikPDF(
            string _dolaczanyPlikPDF, UrzadzenieWydrukuFormatEksportu _formatPliku, bool _nieUsuwajPliku = false) {
            logInfo(
                string.Format(
                    "Dołączanie pliku {0} do pliku {1}",
                    _dolaczanyPlikPDF,
                    m_Nadwydruk.Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik));
            // Stops the finally block from deleting the target itself when the target is the file
            // being "appended".
            bool skipDeletePlik = false;
            try {
                // NoFormat is treated as plain PDF so that it passes the format check below.
                if (_formatPliku == UrzadzenieWydrukuFormatEksportu.NoFormat) {
                    _formatPliku = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
                }
                switch (_formatPliku) {
                    case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
                    case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword:
                        //append PDF
                        break;
                    // Any other format throws before anything is appended. The finally block still
                    // deletes the source file unless _nieUsuwajPliku is set.
                    default:
                        ThrowNonPdfException();
                        break;
                }

                string plikBaza = Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik ||
                                  Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka ||
                                  Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep
                    ? m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Plik
                    : m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;

                // Only the first sub-printout whose output already sits at the target path is kept
                // as the base instead of being appended.
                if (plikBaza == _dolaczanyPlikPDF && laczeniePDF_pierwszyPodwydruk) {
                    skipDeletePlik = true;
                }
                else {
                    // In a cascade that joins PDFs with copy-to-database on, the target is
                    // registered only while the list is still empty. This keeps repeated appends
                    // from adding the same path again.
                    if (Kaskadowy && LaczPDF && Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Count ==
                        0
                        && ZapisKopiiDoBazy) {
                        Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Add(plikBaza);
                    }

                    AnalizyWydrukiService.DolaczPlikPDF(plikBaza, _dolaczanyPlikPDF);
                }

                // Reached only when the step above finishes without an exception, so after a
                // failure the next call still counts as the first sub-printout.
                laczeniePDF_pierwszyPodwydruk = false;
            }
            finally {
                // Runs after both success and failure, so a source file that could not be appended
                // is also removed.
                if (!skipDeletePlik && !_nieUsuwajPliku) {
                    AnalizyWydrukiService.ProbujSkasowacPlik(_dolaczanyPlikPDF, 1);
                }
            }
        }

        /// <summary>
        /// True in any of these cases: printer or e-mail output with KopiaEl set; an ePracownik,
        /// eTeczka or eSklep device; a BIPoint device; or a parent printout exists, the cascade
        /// joins PDFs, and the parent's device is BIPoint. Because &amp;&amp; binds tighter than
        /// ||, KopiaEl only limits the printer/e-mail case.
        /// </summary>
        private bool ZapisKopiiDoBazy {
            get {
                return
                    (WydrukNaDrukarke(Urzadzenie) || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) && KopiaEl ||
                    Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik ||
                    Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka ||
                    Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep ||
                    isBIPoint(Urzadzenie) ||
                    m_Nadwydruk != null && NadwydrukKaskadowyLaczPDF && isBIPoint(UrzadzenieNadwydruku);
            }
        }

        /// <summary>
        /// Runs only when data comes from a terminal client and the cascade joins PDFs. One output
        /// file is either chosen for sending or moved to the command path. Several files are joined
        /// into a temporary PDF when sending, or straight into the command path otherwise.
        /// Encryption and the transfer to the client follow.
        /// </summary>
        private void PolaczWyeksportowanePlikiPDFPodwydrukowIEwentualniePrzeslijWynikNaKlienta() {
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0) {
                return;
            }

            if (!WydrukKaskadowyLaczPDF) {
                return;
            }

            string plikPDFZKomendy = Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;

            logInfo($"Tryb ASP/Terminal, wydruk kaskadowy, próba połączenia plików wynikowych podwydruków do jednego pliku PDF: {plikPDFZKomendy}");
            // With no sub-printout outputs there is nothing to join, move or send.
            if (WyeksportowanePlikiWynikowePodwydrukow.Count == 0) {
                logInfo($"Brak plików wynikowych podwydruków do połączenia");
                return;
            }

            // NieWysylajPlikuWynikowegoNaKlienta decides whether the result stays on the server or
            // is copied to the client.
            bool wyslijWynikNaKlienta = !NieWysylajPlikuWynikowegoNaKlienta;
            if (!wyslijWynikNaKlienta) {
                logInfo($"Nie będziemy przesyłać wyniku na klienta");
            }

            string plikPDFDoOdeslanieNaKlienta = string.Empty;
            if (WyeksportowanePlikiWynikowePodwydrukow.Count == 1) {
                string plikJedynycWyeksportowanyPodwydruku
                    = WyeksportowanePlikiWynikowePodwydrukow[0];
                logInfo($"Jeden plik wynikowy podwydruków: {plikJedynycWyeksportowanyPodwydruku}");
                if (wyslijWynikNaKlienta) {
                    plikPDFDoOdeslanieNaKlienta = plikJedynycWyeksportowanyPodwydruku;
                }
                else {
                    // The path comparison ignores case. If the only file is already at the command
                    // path, or no longer exists, nothing is moved. In this branch the file to send
                    // stays empty, so the encryption step below is skipped.
                    if (plikJedynycWyeksportowanyPodwydruku.ToUpper() != plikPDFZKomendy.ToUpper()
                        && File.Exists(plikJedynycWyeksportowanyPodwydruku)) {
                        logInfo(
                            $"Przenosimy plik do lokalizacji (na serwerze ASP) ustalonej przez kaskadę: {plikPDFZKomendy}");
                        // File.Move throws if the target already exists, so a file left at the
                        // target path is removed first.
                        if (File.Exists(plikPDFZKomendy)) {
                            File.Delete(plikPDFZKomendy);
                        }
                        File.Move(plikJedynycWyeksportowanyPodwydruku, plikPDFZKomendy);
                        // Points the database-copy list at the moved file. Otherwise the list
                        // would keep the path the file was moved away from.
                        if (WydrukKaskadowyLaczPDF && isBIPoint(m_Urzadzenie) &&
                            m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Count > 0) {
                            logInfo($"BIPoint - ustalamy plik wynikowy jako plik zapisywany do bazy KE");
                            m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Clear();
                            m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Add(plikPDFZKomendy);
                        }
                    }
                }
            }
            else {
                // When sending, the join target is a fresh temp name; otherwise it is the command
                // path. Either way the extension is then forced to PDF.
                string plikPDFWynikoweZDolaczonymiPod = wyslijWynikNaKlienta
                    ? FileHelper.GetSafeTempFileName(null)
                    : plikPDFZKomendy;
                plikPDFWynikoweZDolaczonymiPod
                    = System.IO.Path.ChangeExtension(plikPDFWynikoweZDolaczonymiPod, "PDF");

                logInfo(
                    $"Wiele plików wynikowych podwydruków; łączymy je do połączonego pliku na serwerze {plikPDFWynikoweZDolaczonymiPod}");
                foreach (string dolaczanyWypdruk in WyeksportowanePlikiWynikowePodwydrukow) {
                    logInfo($"Dołączanie pliku {dolaczanyWypdruk}");
                    
                    // Checked file by file, so files before a non-PDF one have already been
                    // appended when the exception is raised.
                    if (Path.GetExtension(dolaczanyWypdruk).ToUpper() != ".PDF") {
                        ThrowNonPdfException();
                    }
                    
                    logInfo("Przed dołączeniem");
                    AnalizyWydrukiService.DolaczPlikPDF(plikPDFWynikoweZDolaczonymiPod, dolaczanyWypdruk);
                    logInfo("Dołączono");
                }

                logInfo($"Powstał połączony plik .PDF na serwerze: {plikPDFWynikoweZDolaczonymiPod}");
                if (wyslijWynikNaKlienta) {
                    plikPDFDoOdeslanieNaKlienta = plikPDFWynikoweZDolaczonymiPod;
                }

                logInfo($"Usuwanie połączonych plików wynikowych z podwydrukami na serwerze...");
                // The merged file itself is skipped (case-insensitive) in case a sub-printout
                // wrote to the same path that became the join target.
                foreach (string wyeksportowanyPlikPodwydruku in WyeksportowanePlikiWynikowePodwydrukow) {
                    if (wyeksportowanyPlikPodwydruku.ToUpper() == plikPDFWynikoweZDolaczonymiPod.ToUpper()) {
                        continue;
                    }

                    if (File.Exists(wyeksportowanyPlikPodwydruku)) {
                        File.Delete(wyeksportowanyPlikPodwydruku);
                    }
                }

                // As in the single-file branch, the database-copy list is replaced by the one
                // merged file.
                if (WydrukKaskadowyLaczPDF && isBIPoint(m_Urzadzenie) &&
                    m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Count > 0) {
                    //BIPoint mozna "ruszyc"
                    m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Clear();
                    m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.
                        Add(plikPDFWynikoweZDolaczonymiPod);
                    logInfo($"BIPoint - ustalamy plik wynikowy jako plik zapisywany do bazy KE");
                }
            }

            //Szyfrowanie pliku wynikowego (stacjonarnie)
            var zaszyfrowany = false;
            // Encryption needs a file to send, the password-protected PDF format, Kaskadowy and
            // LaczPDF. The file is encrypted in place before it leaves the server.
            if (!string.IsNullOrEmpty(plikPDFDoOdeslanieNaKlienta)
                && m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format ==
                UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword
                && Kaskadowy
                && LaczPDF) {
                PdfEncrypter pdfEnc = new PdfEncrypter(); 
                pdfEnc.Encrypt(plikPDFDoOdeslanieNaKlienta, PdfPassword);
                zaszyfrowany = true;
            }

            // When the result stays on the server, the method only records an encrypted file and
            // returns before any client transfer.
            if (!wyslijWynikNaKlienta) {
                if (zaszyfrowany) {
                    plikiZHaslemUzytkownika.Add(plikPDFDoOdeslanieNaKlienta);
                }
                return;
            }

            logInfo(
                $"Wysłanie połączonego pliku PDF {plikPDFDoOdeslanieNaKlienta} z serwera na klienta, do pliku docelowego {plikPDFZKomendy}");
            // Copies the server file to the client path given by the command, then deletes the
            // server copy. The client path is what gets recorded as password-protected.
            var rdpfile = new RDPFileLib.RDPFile();
            rdpfile.SaveFileToRemoteClient(plikPDFZKomendy, plikPDFDoOdeslanieNaKlienta);

            logInfo($"Usunięcie połączonego pliku PDF na serwerze");
            File.Delete(plikPDFDoOdeslanieNaKlienta);

            if (zaszyfrowany) {
                plikiZHaslemUzytkownika.Add(plikPDFZKomendy);
            }
        }

        /// <summary>
        /// Szyfrowanie połączonego pliku PDF (stacjonarnie)
        /// </summary>
        private void ZaszyfrujPolaczonyStacjonarniePlikPdf() {
            // Encrypts the export target file in place with PdfPassword. No format or cascade
            // condition is checked here.
            PdfEncrypter pdfEnc = new PdfEncrypter();
            pdfEnc.Encrypt(m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik, PdfPassword);
        }

        /// <summary>
        /// For each e-mail thread, joins all of its attachments into one PDF, deletes the
        /// originals, can encrypt the result, and replaces the attachment list with the single
        /// merged file. On any failure the merged file of the current thread is deleted and the
        /// exception is rethrown.
        /// </summary>
        private void EMailPolaczZalacznikiPDF() {
            // Without a manager or a thread collection there are no attachments to join.
            if (m_EMailManager == null || m_EMailManager.EMailThreads == null) {
                return;
            }

            //wyciagamy nazwę pliku
            string plikPDFZKomendy = Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
            logInfo($"Łączenie załączników e-maila do pliku zbiorczego {plikPDFZKomendy}");
            string plikPDFWynikoweZDolaczonymiPod = string.Empty;

            try {
                //przechodzimy przez załączniki emaili i dolaczamy je do "wyeksportowanego pliku"
                foreach (KeyValuePair<string, EMailMessage> emailMessageDict in m_EMailManager.EMailThreads) {
                    EMailMessage emailMessage = emailMessageDict.Value;
                    logInfo($"Tworzenie podfolderu TS");
                    string plikWynikowyPDF_FullName_UniqueFromPath;
                    bool fileCreated;
                    // Builds a path inside a new subfolder, so each thread's merged file can keep
                    // the export file name without overwriting another thread's file. A subfolder
                    // created here is registered for deletion when the context is disposed.
                    plikPDFWynikoweZDolaczonymiPod
                        = WydrukiNarzedziaLogic.MakeFilePathUniqueByAddingSubfolder(
                            plikPDFZKomendy,
                            false,
                            false,
                            true,
                            out plikWynikowyPDF_FullName_UniqueFromPath,
                            out fileCreated);
                    if (fileCreated)
                        OptimaContext.Instance.AddFolderToDeleteOnDispose(plikWynikowyPDF_FullName_UniqueFromPath);
                    logInfo($"Łączenie załączników e-maila do finalnego pliku zbiorczego {plikPDFWynikoweZDolaczonymiPod}");
                    // A file left at this path is removed so that it does not become part of this
                    // thread's result.
                    if (File.Exists(plikPDFWynikoweZDolaczonymiPod)) {
                        File.Delete(plikPDFWynikoweZDolaczonymiPod);
                    }

                    foreach (string dolaczanyWypdruk in emailMessage.Attachments) {
                        if (Path.GetExtension(dolaczanyWypdruk).ToUpper() != ".PDF") {
                            ThrowNonPdfException();
                        }

                        logInfo($"Dołączanie pliku {dolaczanyWypdruk}");
                        AnalizyWydrukiService.DolaczPlikPDF(plikPDFWynikoweZDolaczonymiPod, dolaczanyWypdruk);
                        logInfo("Dołączono");
                    }

                    logInfo("Usuwanie połączonych załączników");
                    // Originals are deleted only after all of them have been joined. If a join
                    // fails, the catch block deletes only the merged file and the originals
                    // remain.
                    foreach (string plikDoUsuniecia in emailMessage.Attachments) {
                        if (File.Exists(plikDoUsuniecia)) {
                            File.Delete(plikDoUsuniecia);
                        }
                    }

                    logInfo($"Dodanie połączonego załącznika {plikPDFWynikoweZDolaczonymiPod}");
                    // Encrypts only for a cascade that joins PDFs with the password-protected
                    // format.
                    if (WydrukKaskadowyLaczPDF &&
                        m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format ==
                        UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword) {
                        PdfEncrypter pdfEnc = new PdfEncrypter();
                        pdfEnc.Encrypt(plikPDFWynikoweZDolaczonymiPod, PdfPassword);
                    }

                    // After this, the thread carries exactly one attachment: the merged PDF.
                    emailMessage.Attachments.Clear();
                    emailMessage.Attachments.Add(plikPDFWynikoweZDolaczonymiPod);
                }
            }
            catch (Exception) {
                try {
                    AnalizyWydrukiService.ProbujSkasowacPlik(plikPDFWynikoweZDolaczonymiPod, 1);
                }
                catch (Exception exception2) {
                    // A failed cleanup is only logged, so the original exception is still the one
                    // rethrown.
                    logInfo($"Błąd usuwania pliku {plikPDFWynikoweZDolaczonymiPod}: {exception2.Message}");
                }

                throw;
            }
        }

        /// <summary>
        /// Throws an InvalidOperationException with a localized message; used by all three join
        /// paths when an input is not a PDF.
        /// </summary>
        private void ThrowNonPdfException() {
            throw new InvalidOperationException(Common.Logic.Properties.Wydruki_Resources
                .Bląd_łączenia_wydruków_w_jeden_dokument_Sprawdź_podwydruki);
        }

        /// <summary>
        /// Dodaje plik do kolekcji plików do zapisu kopii na serwerze.
        /// </summary>
        /// <param name="fSpec"> Pełna ścieżka do zapisanego pliku.</param>
        public void DodajWyeksportowanyPlikDoKolekcjiZapisanychDoBazyKopii(string fSpec) {
            // The file is added when this printout or its parent keeps database copies, but it
            // always goes into this device's list. Duplicates are not filtered out.
            if (this.ZapisKopiiDoBazy ||
                (m_Nadwydruk != null && m_Nadwydruk.ZapisKopiiDoBazy)) {
                logInfo(
                    string.Format(
                        "Dodanie pliku {0} do kolekcji plików do zapisu kopii do bazy; obecnie (przed dodaniem) kolekcja zawiera {1} pozycji",
                        fSpec, m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Count));
                m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Add(fSpec);
            }
        }

        /// <summary>
        /// Metoda usuwa polskie krzaczki. Używana na potrzeby ujednolicenia nazw plików (NCA)
        /// </summary>
        /// <param name="_s"></param>
        /// <returns></returns>
        [System.ComponentModel.Localizable(false)]
        private string ZamienPolskieKrzaki(string _s) {
            // Each Replace call scans the whole string; characters not listed are left as they
            // are. Example: "Zażółć" becomes "Zazolc".
            return _s.
                Replace("ą", "a").
                Replace("Ą", "A").
                Replace("ć", "c").
                Replace("Ć", "c").
                Replace("ę", "e").
                Replace("Ę", "e").
                Replace("ł", "l").
                Replace("Ł", "l").
                Replace("ń", "n").
                Replace("Ń", "n").
                Replace("ó", "o").
                Replace("Ó", "o").
                Replace("ś", "s").
                Replace("Ś", "s").
                Replace("ż", "z").
                Replace("Ż", "z").
                Replace("ź", "z").
                Replace("Ź", "z");
        }

        public void WyslijPrzygotowaneEMaile(ProcedureId communicationTemplateProcId = ProcedureId.Empty) {
            logInfo("Wysyłanie przygotowanych emaili");
            // When brakZaznaczen is set, nothing is sent.
            if (brakZaznaczen)
                return;
            // NowyTrybObslugiMaila chooses between building messages for the CRM mailbox and
            // handing the mail to the default mail client.
            if (NowyTrybObslugiMaila) {
                this.WyslijPrzygotowaneEMaile_CRM(communicationTemplateProcId);
            }
            else {
                this.WyslijPrzygotowaneEMaile_DomyslnyKlientPoczty(communicationTemplateProcId);
            }
        }

        /// <summary>
        /// Handles three cases. A cascade sub-printout only adds its message to the parent's
        /// manager and sends nothing. A direct single printout either sends at once or shows the
        /// parameters dialog. A finished cascade can merge attachments per thread and then sends
        /// all threads.
        /// </summary>
        private void WyslijPrzygotowaneEMaile_CRM(ProcedureId communicationTemplateProcId = ProcedureId.Empty) {
            logInfo("Wysyłanie przygotowanych emaili na skrzynkę CRM");
            if (TrybCOM && m_EMailManager_Nadwydruk != null) {
                logInfo("Podwydruk wołany z kaskady");
                // Messages are keyed by WatekID, so sub-printouts that share a thread ID end up as
                // one e-mail with their attachments combined.
                if (!m_EMailManager_Nadwydruk.EMailThreads.ContainsKey(WatekID)) {
                    logInfo($"Pierwszy email w wątku; utworzenie maila i dodanie wątku {WatekID} z załącznikami ({m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Count})");
                    EMailMessage emailMessage = new EMailMessage();
                    emailMessage.ThreadID = WatekID;
                    this.UstawEMaiMessage(emailMessage);
                    m_EMailManager_Nadwydruk.EMailThreads.Add(emailMessage.ThreadID, emailMessage);
                }
                else {
                    logInfo($"Kolejny email w wątku {WatekID}; dodajemy załączniki ({m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Count})");
                    EMailMessage emailMessage;
                    // Later sub-printouts in the same thread only add attachments. Recipients and
                    // subject stay as the first sub-printout set them.
                    if (m_EMailManager_Nadwydruk.EMailThreads.TryGetValue(WatekID, out emailMessage))
                        this.DodajZalacznikiDoEMailMessage(emailMessage, m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki);
                }
            }
            else if (m_EMailManager != null) {
                if (!MozeWykonywacPodwydruki) {
                    logInfo("Wykonano bezpośrednio pojedynczy wydruk");
                    // When the mail options were already shown before printing, the message is
                    // built and only this one thread is sent (sendAll false).
                    if (nowyTrybObslugiMailaOpcjeMailaZawszePrzedWydrukiem) {

                        logInfo($"Okno z opcjami maila było już wyświetlone przed wykonaniem wydruku; wysyłamy przygotowane maile w wątku {WatekID} z załącznikami ({m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Count})");
                        EMailMessage emailMessage = new EMailMessage();
                        emailMessage.ThreadID = WatekID;
                        this.UstawEMaiMessage(emailMessage);
                        m_EMailManager.EMailThreads.Add(emailMessage.ThreadID, emailMessage);
                        this.WyslijPrzygotowaneEMaileCore(false, emailMessage);
                    }
                    else {
                        logInfo($"Okno z opcjami maila NIE było wyświetlone przed wykonaniem wydruku; wysyłamy przygotowane maile w wątku {WatekID} z załącznikami ({m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Count})");
                        // ProcID and CallProcID are taken from the print copy item. An explicit
                        // template procedure ID then overrides CallProcID.
                        if (this.dbSavePrintoutManager != null) {
                            this.m_EMailManager.ProcID = this.dbSavePrintoutManager.PrintoutCopyItem.ProcId;
                            this.m_EMailManager.CallProcID = this.dbSavePrintoutManager.PrintoutCopyItem.CallProcId;
                        }

                        if (communicationTemplateProcId != ProcedureId.Empty) {
                            this.m_EMailManager.CallProcID = communicationTemplateProcId;
                        }

                        // The generic title is stored as the eNazwaWydruku variable before the
                        // variables are handed to the manager, so expressions in the dialog can
                        // use it.
                        string tytulMailaGeneryczny = this.TematGenerycznyEMail();
                        this.UstawZmiennaDynamiczna("eNazwaWydruku", tytulMailaGeneryczny, DynamicVariableValueType.Text, DynamicVariableValueRange.Runtime);

                        this.m_EMailManager.DynamicVariables = this.ZmienneDynamiczne;
                        if (this.dbSavePrintoutManager != null) {
                            this.m_EMailManager.OOTI = this.dbSavePrintoutManager.PrintoutCopyItem.OOTI;
                        }


                        EMailMessage emailMessage = new EMailMessage();
                        emailMessage.ThreadID = WatekID;
                        this.UstawEMaiMessage(emailMessage);
                        m_EMailManager.EMailThreads.Add(emailMessage.ThreadID, emailMessage);
                        // In AutoTest mode all threads are sent without a dialog. Otherwise the
                        // dialog opens only if there are attachments, and each attachment is then
                        // registered for deletion.
                        if (this.AutoTest) {
                            this.UstawEMailAutoTest();
                            WyslijPrzygotowaneEMaileCore(true);
                        }
                        else {
                            m_EMailManager.EvaluateExpressions = true;
                            m_EMailManager.Action = EMailAction.SaveOrSend;
                            if (emailMessage.Attachments.Count > 0)
                                WyswieltDialogParametrowEMail(m_EMailManager);
                            foreach (string zalacznikEMail in emailMessage.Attachments) {
                                WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(zalacznikEMail);
                            }
                        }
                    }
                }
                else {
                    logInfo("Wykonano wydruk kaskadowy. Grupujemy maile podwydruków wg wątków i wysyłamy/zapisujemy.");
                    // Merging runs before the dialog and the send, so both see the merged
                    // attachments.
                    if (LaczPDF) {
                        EMailPolaczZalacznikiPDF();
                    }

                    if (TypOkna == WydrukTypOkna.Formularz) {
                        m_EMailManager.EvaluateExpressions = true;
                        m_EMailManager.Action = EMailAction.SaveOrSend;
                        WyswieltDialogParametrowEMail(m_EMailManager);
                    }

                    if (AutoTest) {
                        this.UstawEMailAutoTest();
                    }

                    WyslijPrzygotowaneEMaileCore(true);
                }
            }
        }

        /// <summary>
        /// With _sendAll set, every thread is sent. If sending fails, the attachments of every
        /// thread are deleted, each cleanup error is only logged, and the original exception is
        /// rethrown. Otherwise only _emailMessage is sent, so it must be non-null in that case.
        /// </summary>
        private void WyslijPrzygotowaneEMaileCore(bool _sendAll, EMailMessage _emailMessage = null) {
            if (_sendAll) {
                try {
                    m_EMailManager.GoAllThreads(true);
                }
                catch (Exception) {
                    try {
                        foreach (KeyValuePair<string, EMailMessage> emailMessageDict in m_EMailManager.EMailThreads) {
                            EMailMessage emailMessage = emailMessageDict.Value;
                            try {
                                m_EMailManager.DeleteFilesFromMessage(emailMessage);
                            }
                            catch (Exception exception2) {
                                logInfo($"Błąd usuwania załącznika e-mail do wydruku: {exception2.Message}");
                            }
                        }
                    }
                    catch (Exception exception) {
                        logInfo($"Błąd usuwania załączników e-mail do wydruku: {exception.Message}");
                    }

                    throw;
                }
            }
            else {
                m_EMailManager.Go(_emailMessage, true);
            }
        }

        /// <summary>
        /// Returns the device's To address (_cc false) or CC address (_cc true). When that is
        /// empty, it falls back to the reserved EMAIL_TO or EMAIL_CC dynamic variable converted to
        /// a string. The result is never null.
        /// </summary>
        private string UstawEMailToCC(bool _cc) {
            string mailToCC = string.Empty;

            string kluczMailTo = string.Empty;
            if (!_cc) {
                mailToCC = m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.AdresDO;
                kluczMailTo = ZarezerwowaneNazwyZmiennychDynamicznych.EMAIL_TO;
            }
            else {
                mailToCC = m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.AdresDW;
                kluczMailTo = ZarezerwowaneNazwyZmiennychDynamicznych.EMAIL_CC;
            }

            DynamicVariable to;
            if (string.IsNullOrEmpty(mailToCC) && ZmienneDynamiczne != null
                && ZmienneDynamiczne.TryGetValue(kluczMailTo, out to)) {
                mailToCC = Convert.ToString(to.Value);
            }

            return mailToCC ?? string.Empty;
        }

        /// <summary>
        /// Ustawia podstawowe elementy wiadomości na podstawie ustawień okna wydruków, modyfiakcji kaskadowej,
        /// zmiennych dynamicznych, itd.
        /// </summary>
        /// <param name="_emailMessage"></param>
        private void UstawEMaiMessage(EMailMessage _emailMessage) {

            string to = string.Empty;
            string cc = string.Empty;
            string bcc = string.Empty;
            string subject = string.Empty;
            string body = string.Empty;
            string bodyHTML = body;

            // A null To from the manager is turned into an empty string so that the comparisons
            // below can call ToUpper on it.
            string m_eMailManagerTo = this.m_EMailManager.To;
            if (m_eMailManagerTo == null) { m_eMailManagerTo = string.Empty; }
            //wyspecjalnienie dla e-Teczki
            if (string.IsNullOrEmpty(m_eMailManagerTo)) {
                m_eMailManagerTo = this.UstawEMailToCC(false);
                DynamicExpressionManager dmTo = new DynamicExpressionManager("{eEMail}", ZmienneDynamiczne,
                    dbSavePrintoutManager != null ? dbSavePrintoutManager.PrintoutCopyItem.OOTI : null);
                string eMailElektronicznejTeczkiDlaOOTI = dmTo.Compute();
                if (eMailElektronicznejTeczkiDlaOOTI.ToUpper() != m_eMailManagerTo.ToUpper()) {
                    if (string.IsNullOrEmpty(m_eMailManagerTo)) {
                        m_eMailManagerTo += eMailElektronicznejTeczkiDlaOOTI;
                    }
                    else {
                        m_eMailManagerTo = m_eMailManagerTo + "; " + eMailElektronicznejTeczkiDlaOOTI;
                    }
                }
            }

            // The collected To text is evaluated as an expression, then joined with ";" after the
            // device's AdresDO.
            DynamicExpressionManager dm = new DynamicExpressionManager(m_eMailManagerTo, ZmienneDynamiczne, dbSavePrintoutManager != null ? dbSavePrintoutManager.PrintoutCopyItem.OOTI : null);
            m_eMailManagerTo = dm.Compute();
            to = AddStrWithSep(m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.AdresDO, m_eMailManagerTo, ";");
            string m_eMailManagerCC = this.m_EMailManager.CC;
            // With no CC from the manager, the {eEMailDW} expression is used instead.
            if (string.IsNullOrEmpty(m_eMailManagerCC)) {
                m_eMailManagerCC = "{eEMailDW}";
            }

            DynamicExpressionManager dmCC = new DynamicExpressionManager(m_eMailManagerCC, ZmienneDynamiczne, dbSavePrintoutManager != null ? dbSavePrintoutManager.PrintoutCopyItem.OOTI : null);
            m_eMailManagerCC = dmCC.Compute();
            cc = AddStrWithSep(m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.AdresDW, m_eMailManagerCC, ";");
            // BCC is evaluated only when the manager has one. Because bcc starts empty, the result
            // is just the evaluated manager BCC.
            string m_eMailManagerBco = this.m_EMailManager.BCC;
            if (!string.IsNullOrEmpty(m_eMailManagerBco)) {
                DynamicExpressionManager dmBCO = new DynamicExpressionManager(m_eMailManagerBco, ZmienneDynamiczne, dbSavePrintoutManager != null ? dbSavePrintoutManager.PrintoutCopyItem.OOTI : null);
                m_eMailManagerBco = dmBCO.Compute();
            }

            bcc = this.AddStrWithSep(bcc, m_eMailManagerBco, ";");

            // The generic subject is used unless the manager has its own subject. In that case the
            // generic text is first stored as eNazwaWydruku so the manager's subject expression
            // can include it.
            subject = this.TematGenerycznyEMail();
            if (this.m_EMailManager.Subject != null && !string.IsNullOrEmpty(this.m_EMailManager.Subject)) {
                this.UstawZmiennaDynamiczna("eNazwaWydruku", subject, DynamicVariableValueType.Text,
                    DynamicVariableValueRange.Runtime);
                subject = this.m_EMailManager.Subject;
                DynamicExpressionManager dmSubject =
                    new DynamicExpressionManager(subject, ZmienneDynamiczne,
                        dbSavePrintoutManager != null ? dbSavePrintoutManager.PrintoutCopyItem.OOTI : null);
                subject = dmSubject.Compute();
            }

            // The literal " 00:00:00" is removed wherever it appears in the subject, the body and
            // the HTML body.
            subject = subject.Replace(" 00:00:00", String.Empty);

            body = m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Tresc;
            body = this.m_EMailManager.Body;
            DynamicExpressionManager dmBody = new DynamicExpressionManager(body, ZmienneDynamiczne,
                dbSavePrintoutManager != null ? dbSavePrintoutManager.PrintoutCopyItem.OOTI : null);
            body = dmBody.Compute();
            body = body.Replace(" 00:00:00", String.Empty);

            bodyHTML = this.m_EMailManager.BodyHTML;
            DynamicExpressionManager dmBodyHTML =
                new DynamicExpressionManager(bodyHTML, ZmienneDynamiczne,
                    dbSavePrintoutManager != null ? dbSavePrintoutManager.PrintoutCopyItem.OOTI : null);
            // The HTML body is evaluated with ComputeHtmlString rather than Compute.
            bodyHTML = dmBodyHTML.ComputeHtmlString(bodyHTML);
            bodyHTML = bodyHTML.Replace(" 00:00:00", String.Empty);

            _emailMessage.OOTI = dbSavePrintoutManager != null ? dbSavePrintoutManager.PrintoutCopyItem.OOTI : null;
            _emailMessage.To = to;
            _emailMessage.CC = cc;
            _emailMessage.BCC = bcc;
            _emailMessage.Subject = subject;
            _emailMessage.Body = body;
            _emailMessage.BodyHTML = bodyHTML;
            this.DodajZalacznikiDoEMailMessage(_emailMessage, m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki);
        }

        /// <summary>
        /// Waits for each attachment file through CzekajNaZamknietyPlik before adding it. The first
        /// file that is not ready throws, and attachments added before it stay on the message.
        /// </summary>
        private void DodajZalacznikiDoEMailMessage(EMailMessage _emailMessage, IList<ZalacznikEMailWydruku> _attachments) {
            // system za szybko wysyla maile (zapewnienie ze plik wynikowy bedzie gotowy)
            for (int i = 0; i < _attachments.Count; i++) {
                ZalacznikEMailWydruku attachment = _attachments[i];
                if (AnalizyWydrukiService.CzekajNaZamknietyPlik(attachment.Plik, 30, false) == false) {
                    //Nie udało się załączyć pliku {0} jako załącznika do E-mail'a.
                    throw new InvalidOperationException(
                        string.Format(Common.Logic.Properties.Wydruki_Resources.Nie_udało_się_załączyć_pliku_z_wydrukiem,
                            attachment));
                }

                _emailMessage.Attachments.Add(attachment.Plik);
            }
        }

        /// <summary>
        /// Builds "Wydruk [set / name]". Example: m_NazwaZestawu "Kadry" and m_Nazwa "Lista" give
        /// "Wydruk [Kadry / Lista]".
        /// </summary>
        private string TematGenerycznyEMail() {

            string temat = string.Empty;
            temat = this.m_NazwaZestawu + " / " + this.m_Nazwa;
            temat = "Wydruk [" + temat + "]";
            return temat;
        }

        /// <summary>
        /// Dodanie separatora przed drugi niepusty string
        /// </summary>
        /// <param name="_s1"></param>
        /// <param name="_s2"></param>
        /// <param name="_sep"></param>
        /// <returns></returns>
        private string AddStrWithSep(string _s1, string _s2, string _sep) {
            // Examples with ";": ("a", "b") gives "a;b"; ("", "b") gives "b"; ("a", null) gives
            // "a". When _s1 is empty, _s2 is returned as is, even if it is null.
            string ret = _s1;
            if (string.IsNullOrEmpty(ret)) {
                ret = _s2;
            }
            else if (!string.IsNullOrEmpty(_s2)) {
                ret = ret + _sep + _s2;
            }

            return ret;
        }

        /// <summary>
        /// Returns early when there are no attachments. The subject falls back to the generic
        /// title, and WyslijStaryEMail hands the mail over before any temporary attachments are
        /// registered for deletion.
        /// </summary>
        private void WyslijPrzygotowaneEMaile_DomyslnyKlientPoczty(
        ProcedureId communicationTemplateProcId = ProcedureId.Empty) {
            logInfo("Wysyłanie maili do domyślnego klienta poczty");

            if (m_Urzadzenie?.ParametryUrzadzenia?.ParametryEMaila?.Zalaczniki == null ||
                m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Count == 0) {
                return;
            }

            string mailTo = this.UstawEMailToCC(false);
            string mailCC = UstawEMailToCC(true);


            string temat = m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Temat;
            string tematGeneryczny = null;

            if (string.IsNullOrEmpty(temat)) {
                tematGeneryczny = TematGenerycznyEMail();
                temat = tematGeneryczny;
            }

            string tresc = m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Tresc;
            this.WyslijStaryEMail(mailTo, mailCC, temat, tresc);

            foreach (ZalacznikEMailWydruku zalacznikEMailWydruku in m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki) {
                // Temporary attachments that are also listed as database copies are not registered
                // for deletion, since that file is still needed for the copy.
                if (zalacznikEMailWydruku.Tymczasowy && !m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Pliki.Contains(zalacznikEMailWydruku.Plik)) {
                    WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(zalacznikEMailWydruku.Plik);
                }
            }
        }
    }
}
