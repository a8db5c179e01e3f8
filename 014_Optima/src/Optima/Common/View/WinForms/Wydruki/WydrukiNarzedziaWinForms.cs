/*
 * Turns a printout's settings into an UrzadzenieWydruku and asks the user, through WinForms
 * dialogs, for the printer, target file or folder the device needs. InicjalizujUrzadzenieWydruku
 * picks the device type, and for printer-to-PDF and export devices it calls
 * Urzadzenie_UstawPlikPDF or Urzadzenie_UstawPlikEksportu, which write the chosen paths into the
 * export parameters; a cancelled dialog makes it return null. When the application uses data from
 * a terminal client, file and folder choices go through RDPFile instead of local dialogs. A static
 * log4net MemoryAppender collects log lines between UstawLogiNarzedzi and PobierzLogiNarzedzi, and
 * the remaining methods are thin wrappers for editing, running and validating printouts.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.IBard24;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Settings.Global;
using RDPFileLib;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Wydruki
{
    public class WydrukiNarzedziaWinForms
    {
        /// <summary>
        /// Holds the printer dialog of the current DrukarkaInna call. It is replaced on each such
        /// call and read by InicjalizujDialogDrukarki, so it must be set before that method runs.
        /// </summary>
        private PrintDialog pdPrinting;

        public WydrukiNarzedziaWinForms()
        {
           
        }

        public UrzadzenieWydruku InicjalizujUrzadzenieWydruku(Wydruk w, bool mail, IDictionary<string, DynamicVariable> _zmienneDyn)
        {
            // Same as the four-argument overload with sms set to false.
            return InicjalizujUrzadzenieWydruku(w, mail, false, _zmienneDyn);
        }

        public UrzadzenieWydruku InicjalizujUrzadzenieWydruku(Wydruk w, bool mail, bool sms, IDictionary<string, DynamicVariable> _zmienneDyn)
        {
            UrzadzenieWydruku u = null;

            // The mail flag takes precedence over the printout's default device type, and the mail
            // device takes its export format from DomyslnyFormatEksportu.
            if (mail)
            {
                u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.EMail, new UrzadzenieWydrukuParametry(new UrzadzenieWydrukuParametryEMaila()));
                u.ParametryUrzadzenia.ParametryPlikuEksp.Format = w.DomyslnyFormatEksportu;
            }
            else
                switch (w.DomyslnyTypUrzadzenia)
                {
                    case UrzadzenieWydrukuTyp.Podglad:
                        u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.Podglad, new UrzadzenieWydrukuParametry(new UrzadzenieWydrukuParametryPodgladu()));
                        break;
                    case UrzadzenieWydrukuTyp.DrukarkaDomyslna:
                        {
                            UrzadzenieWydrukuParametryDrukarki p = new UrzadzenieWydrukuParametryDrukarki(w.DrukarkaDomyslna);
                            u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.DrukarkaDomyslna, new UrzadzenieWydrukuParametry(p));
                            // When the default printer's parameters report PDF, a target file must
                            // be chosen; cancelling returns null, so the caller gets no device.
                            if (p.PDF)
                            {
                                // wybierz plik PDF
                                DialogResult result = Urzadzenie_UstawPlikPDF(u, w);
                                if (result != DialogResult.OK) return null;
                            }

                            break;
                        }
                    case UrzadzenieWydrukuTyp.DrukarkaInna:

                        pdPrinting = new PrintDialog();
                        // The document must be attached before InicjalizujDialogDrukarki, which
                        // writes the orientation into pdPrinting.Document and would otherwise fail
                        // on null.
                        var doc = new System.Drawing.Printing.PrintDocument();
                        pdPrinting.Document = doc;
                        InicjalizujDialogDrukarki(w);
                        // If the dialog is not confirmed, u stays null and the method returns null
                        // at the end.
                        if (pdPrinting.ShowDialog() == DialogResult.OK)
                        {
                            // The chosen printer name is written back to the printout.
                            w.Drukarka = pdPrinting.PrinterSettings.PrinterName;
                            pdPrinting.PrinterSettings.DefaultPageSettings.Landscape = doc.DefaultPageSettings.Landscape;
                            UrzadzenieWydrukuParametryDrukarki p = new UrzadzenieWydrukuParametryDrukarki(pdPrinting.PrinterSettings);
                            UrzadzenieWydrukuParametry par = new UrzadzenieWydrukuParametry(p);
                            u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.DrukarkaInna, par);
                            pdPrinting.PrinterSettings.Collate = w.SortujKopie;
                            if (p.PDF)
                            {
                                // wybierz plik PDF
                                WydrukiNarzedziaWinForms wydWin = new WydrukiNarzedziaWinForms();
                                DialogResult result = wydWin.Urzadzenie_UstawPlikPDF(u, w);
                                if (result != DialogResult.OK) return null;
                            }
                        }
                        break;

                    case UrzadzenieWydrukuTyp.PlikEksp:
                        UrzadzenieWydrukuParametryPlikuEksp upexp = new UrzadzenieWydrukuParametryPlikuEksp();
                        u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.PlikEksp, new UrzadzenieWydrukuParametry(upexp));
                        // The format is set before Urzadzenie_UstawPlikEksportu, because that
                        // method derives the file extension and the dialog filter from
                        // upexp.Format.
                        upexp.Format = w.DomyslnyFormatEksportu;
                        WydrukiNarzedziaWinForms wydrWin = new WydrukiNarzedziaWinForms();
                        // No form is passed here, so the remembered export folder is neither read
                        // nor saved.
                        DialogResult res = Urzadzenie_UstawPlikEksportu(upexp, w, _zmienneDyn);
                        if (res != DialogResult.OK) return null;
                        u.ParametryUrzadzenia.ParametryPlikuEksp = upexp;
                        break;
                    case UrzadzenieWydrukuTyp.Uruchomienie:
                        u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.Uruchomienie, new UrzadzenieWydrukuParametry(new UrzadzenieWydrukuParametryWykonania()));
                        break;

                    // Any other default device type is treated as not configured and throws.
                    default:
                        throw new InvalidOperationException(Wydruki_Resources.Nie_określono_domyślnego_urządzenia_wydruku__funkcji_dodatkowej);
                }

            return u;

        }

        /// <summary>
        /// Copies the printout's printer, copy count, collation, orientation, margins and duplex
        /// into pdPrinting before the dialog is shown, and requires pdPrinting and its Document to
        /// be set. Negative margins keep the printer's own values (Margins are in hundredths of an
        /// inch), and Duplex.Default leaves the dialog's duplex untouched.
        /// </summary>
        private void InicjalizujDialogDrukarki(Wydruk a)
        {
            pdPrinting.PrinterSettings.PrinterName = a.Drukarka;
            pdPrinting.PrinterSettings.Copies = a.IloscKopii;
            pdPrinting.PrinterSettings.Collate = a.SortujKopie;

            //ustawiam orientacje dla strony i dokumentu
            pdPrinting.PrinterSettings.DefaultPageSettings.Landscape = a.Landscape;
            // Orientation goes to both the printer defaults and the document, because the caller
            // reads it back from the document after the dialog.
            pdPrinting.Document.DefaultPageSettings.Landscape = a.Landscape;

            //ustawiam margines
            if (a.MarginesL >= 0) pdPrinting.PrinterSettings.DefaultPageSettings.Margins.Left = a.MarginesL;
            if (a.MarginesG >= 0) pdPrinting.PrinterSettings.DefaultPageSettings.Margins.Top = a.MarginesG;

            //ustawiam duplex
            if (a.Duplex != Duplex.Default)
            {
                pdPrinting.PrinterSettings.Duplex = a.Duplex;
            }
        }

        /// <summary>
        /// Asks for a PDF target and, on OK, stores it in the device's export parameters with
        /// format PortableDocFormat and directory type Podany. Any other result leaves the
        /// parameters unchanged and is returned as is.
        /// </summary>
        public DialogResult Urzadzenie_UstawPlikPDF(UrzadzenieWydruku u, Wydruk w)
        {
            DialogResult result = DialogResult.Cancel;
            string ext = "PDF";

            // The suggested name is the sanitized printout name plus .PDF, so Faktura becomes
            // Faktura.PDF when it needs no changes.
            string pliknazwa = FileHelper.MakeValidFileName(w.Nazwa) + "." + ext;
            string plikpelny = pliknazwa;
            string filter = Wydruki_Resources.Pliki_PDF + " (*.PDF)|*.PDF|" + Wydruki_Resources.Wszystkie_pliki + " (*.*)|*.*";

            // Any non-zero UseDataFromTerminalClient switches to the RDPFile dialog, which returns
            // the chosen path through plikpelny.
            bool InstanceClient = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;

            if (!InstanceClient)
            {
                FileDialog fd = new SaveFileDialog();
                fd.FileName = pliknazwa;
                fd.Filter = filter;
                fd.AddExtension = true;
                fd.CheckFileExists = false;
                fd.CheckPathExists = true;
                fd.RestoreDirectory = true;
                result = fd.ShowDialog();
                if (result == DialogResult.OK) plikpelny = fd.FileName;
            }
            else
            {
                RDPFile rdp = new RDPFile();
                result = rdp.ShowSaveFileDialog(ref plikpelny, filter);
            }

            if (result == DialogResult.OK)
            {
                UrzadzenieWydrukuParametryPlikuEksp p = u.ParametryUrzadzenia.ParametryPlikuEksp;
                p.Plik = plikpelny;
                // A path such as C:\Out\Faktura.PDF splits into Katalog C:\Out and NazwaPliku
                // Faktura.PDF.
                p.Katalog = Path.GetDirectoryName(plikpelny);
                p.NazwaPliku = Path.GetFileName(plikpelny);
                p.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Podany;
                p.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
                u.ParametryUrzadzenia.ParametryPlikuEksp = p;
            }
            return result;
        }

        /// <summary>
        /// Ustawienie pliku eksportu do załadowania w parametrach urządzenia
        /// </summary>
        /// <param name="upexp"></param>
        /// <param name="w"></param>
        /// <param name="_zmienneDyn"></param>
        /// <param name="v">Formatka dla przechowania ścieżki katalogu pliku w ustawieniach globalnych. Dla wydruków dataserwisowych parametr nie istotny i nie ustawiany</param>
        /// <returns></returns>
        public DialogResult Urzadzenie_UstawPlikEksportu(UrzadzenieWydrukuParametryPlikuEksp upexp, Wydruk w, IDictionary<string, DynamicVariable> _zmienneDyn, OpForm v = null)
        {
            // Cancel is the result unless a dialog, or one of the iBard24 and BIPoint branches,
            // sets another.
            DialogResult result = DialogResult.Cancel;
            string ext = UrzadzenieWydruku.RozszerzeniePlikEksportu(upexp.Format);

            // The base name comes from the printout and its dynamic variables. With extension csv,
            // the first filter entry matches *.csv and is followed by the all-files entry.
            string pliknazwa = new UrzadzenieWydruku().ObliczNazwePlikuEksportu(w, _zmienneDyn, "");
            pliknazwa = pliknazwa + "." + ext;
            string plikpelny = pliknazwa;
            string filter = Wydruki_Resources.Pliki + " " + ext + " (*." + ext + ")|*." + ext + "|" + Wydruki_Resources.Wszystkie_pliki + " (*.*)|*.*";

            // There are three ways to pick a target: a local or terminal-client dialog, the
            // iBard24 picker, or the configured BIPoint path. If both iBard24 and BIPoint are set,
            // the iBard24 branch runs.
            if (!upexp.iBard24 && !upexp.BIPoint)
            {
                bool InstanceClient = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;

                if (!InstanceClient)
                {
                    // When Kaskadowy is set and LaczPDF is not, a folder is chosen instead of a
                    // single file, here and in every branch below.
                    if (w.Kaskadowy && !w.LaczPDF)
                    {
                        FolderBrowserDialog fd = new FolderBrowserDialog();

                        // When a form is given, the dialog starts in the folder remembered in the
                        // operator's global settings, and the new choice is saved back on OK.
                        if (v != null)
                        {
                            var path = v.Context.GlobalSettings.Operator[GlobalSettingId.PrintoutsExportFolderDialogPath].ToString();

                            if (!string.IsNullOrEmpty(path))
                                fd.SelectedPath = path;
                        }

                        result = fd.ShowDialog();

                        if (result == DialogResult.OK)
                        {
                            plikpelny = fd.SelectedPath;
                            // A confirmed folder that does not exist raises an
                            // InvalidOperationException instead of returning OK.
                            if (!Directory.Exists(plikpelny)) throw new InvalidOperationException(string.Format(Wydruki_Resources.FolderNieIstnieje, plikpelny));

                            if (v != null)
                                v.Context.GlobalSettings.Operator[GlobalSettingId.PrintoutsExportFolderDialogPath] = plikpelny;
                        }
                    }
                    else
                    {
                        FileDialog fd = new SaveFileDialog();
                        fd.FileName = pliknazwa;
                        fd.Filter = filter;
                        fd.AddExtension = true;
                        fd.CheckFileExists = false;
                        fd.CheckPathExists = true;
                        fd.RestoreDirectory = true;
                        result = fd.ShowDialog();
                        if (result == DialogResult.OK) plikpelny = fd.FileName;
                    }
                }
                else
                {
                    RDPFile rdp = new RDPFile();

                    if (w.Kaskadowy && !w.LaczPDF)
                    {
                        result = rdp.FolderBrowserDialog(ref plikpelny);

                        if (result == DialogResult.OK && v != null)
                            v.Context.GlobalSettings.Operator[GlobalSettingId.PrintoutsExportFolderDialogPath] = plikpelny;
                    }
                    else
                        result = rdp.ShowSaveFileDialog(ref plikpelny, filter);
                }

                // Folder mode sets only Katalog, while file mode also fills Plik and NazwaPliku
                // from the full path.
                if (result == DialogResult.OK)
                {
                    if (w.Kaskadowy && !w.LaczPDF)
                    {
                        upexp.Katalog = plikpelny;
                        upexp.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Podany;
                    }
                    else
                    {
                        upexp.Plik = plikpelny;
                        upexp.Katalog = Path.GetDirectoryName(plikpelny);
                        upexp.NazwaPliku = Path.GetFileName(plikpelny);
                        upexp.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Podany;
                    }
                }
            }
            else if (upexp.iBard24)
            {
                string path = string.Empty;

                // An empty path from the picker returns Cancel at once, without touching upexp.
                if (w.Kaskadowy && !w.LaczPDF)
                {
                    path = new IBard24FileLookup().GetSelectedPath(v, pliknazwa, FilePickerMode.ChooseDirectory);
                    if (string.IsNullOrEmpty(path)) return DialogResult.Cancel;
                    result = DialogResult.OK;
                }
                else
                {
                    path = new IBard24FileLookup().GetSelectedPath(v, pliknazwa, FilePickerMode.SaveFile);
                    if (string.IsNullOrEmpty(path)) return DialogResult.Cancel;
                    // The export itself goes to a new unique temporary file, and the picked
                    // iBard24 path is kept separately in PlikIBard24.
                    plikpelny = FileHelper.UniqueTmpFileName(ext, false);
                    result = DialogResult.OK;
                }



                if (result == DialogResult.OK)
                {
                    if (w.Kaskadowy && !w.LaczPDF)
                    {
                        // In folder mode the files are written to the temporary folder, which is
                        // created if missing, and the iBard24 folder is kept in KatalogIBARD24.
                        upexp.KatalogIBARD24 = path;
                        upexp.Katalog = PathHelper.GetTempPathWithCreateIfDoesNotExist(); //Folder tymczasowy
                        upexp.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Podany;
                    }
                    else
                    {
                        upexp.PlikIBard24 = path;
                        upexp.Plik = plikpelny;
                        upexp.Katalog = Path.GetDirectoryName(plikpelny);
                        upexp.NazwaPliku = Path.GetFileName(plikpelny);
                        upexp.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Podany;
                    }
                }
            }
            else if (upexp.BIPoint)
            {
                // BIPoint needs no dialog: the target comes from configuration, and a missing or
                // empty value throws OptimaMessageException. Otherwise the directory type becomes
                // Tymczasowy.
                var path = OptimaContext.Instance.ConfigAccess.GetValue("BIPointPrintoutCopyIBardPath");

                if (String.IsNullOrEmpty(path))
                    throw new OptimaMessageException(OptimaMessageId.BIPointFacadeIBardPathNotFound);
                else
                    upexp.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Tymczasowy;

                upexp.PlikIBard24 = path;

                result = DialogResult.OK;
            }

            return result;
        }


        // Lines the printout tools write to log4net during one test run (EdycjaWydrukuView.RunPrintout): UstawLogiNarzedzi starts
        // collecting them, PobierzLogiNarzedzi stops and hands them on. Written from the call site; declared nowhere.
        private static log4net.Appender.MemoryAppender s_LogiNarzedzi;

        /// <summary>
        /// Starts capturing. An appender left by an earlier call is removed first so lines are not
        /// collected twice, and the new MemoryAppender is activated before it is attached to the
        /// root of the repository for the Wydruk assembly.
        /// </summary>
        public static void UstawLogiNarzedzi()
        {
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(Wydruk).Assembly);
            if (s_LogiNarzedzi != null)
                hierarchy.Root.RemoveAppender(s_LogiNarzedzi);
            s_LogiNarzedzi = new log4net.Appender.MemoryAppender();
            s_LogiNarzedzi.ActivateOptions();
            hierarchy.Root.AddAppender(s_LogiNarzedzi);
        }

        /// <summary>
        /// Stops capturing and returns the rendered message text of each captured event. The field
        /// is then cleared, so a second call, or a call without UstawLogiNarzedzi first, returns an
        /// empty list.
        /// </summary>
        public IList<string> PobierzLogiNarzedzi()
        {
            var lines = new List<string>();
            if (s_LogiNarzedzi == null)
                return lines;
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(Wydruk).Assembly);
            hierarchy.Root.RemoveAppender(s_LogiNarzedzi);
            foreach (log4net.Core.LoggingEvent e in s_LogiNarzedzi.GetEvents())
                lines.Add(e.RenderedMessage);
            s_LogiNarzedzi = null;
            return lines;
        }

        /// <summary>
        /// Otwiera edytor definicji wydruku (EdycjaWydrukuView.EditDefinition, inside the "Edycja definicji wydruku" wait; the
        /// caller reads Definicja back afterwards). Written from its caller; declared nowhere.
        /// </summary>
        public void WczytajWydruk(Wydruk w)
        {
            // A new empty list and a new PrintViewCOMImplementation are passed on each call,
            // together with the printout's own dynamic variables.
            w.EdytujDefinicje(w.ZmienneDynamiczneWydruku, new List<object>(), new PrintViewCOMImplementation(), null);
        }

        /// <summary>
        /// Wykonuje wydruk na urządzeniu przygotowanym przez InicjalizujUrzadzenieWydruku (EdycjaWydrukuView: test run
        /// to the screen). Written from its caller; declared nowhere.
        /// </summary>
        public object WydrukujDodatkowo(object urzadzenie, Wydruk w)
        {
            // The device is cast back to UrzadzenieWydruku, so an object of any other type throws
            // InvalidCastException.
            return w.Wykonaj((UrzadzenieWydruku)urzadzenie);
        }

        /// <summary>
        /// Validacja wzorca nazwy pliku wynikowego wydruku.
        /// Kontrola zawartości bogatej w żądane znaki
        /// </summary>
        /// <param name="_control"></param>
        /// <param name="e"></param>
        public void WalidujWzorzecNazwyPlikuWynikowegoWydruku(OpTextBox _control, System.ComponentModel.CancelEventArgs e)
        {
            // A failed check cancels validation, which keeps focus on the control, and shows the
            // forbidden characters with a critical icon. A passing check clears every error
            // message on the control, not only this one, and sets the None icon.
            if (!WydrukiNarzedziaLogic.WalidujWzorzecNazwyPlikuWynikowegoWydruku(_control.Text))
            {
                e.Cancel = true;
                _control.AppendErrorMessage(string.Format(Wydruki_Resources.Nazwa_pliku_nie_może_zawierać_żadnego_z_następujących_znaków_0, @"\/:*?”<>|"));
                _control.ErrorIcon = DXErrorProvider.GetErrorIconInternal(ErrorType.Critical); ;
            }
            else
            {
                e.Cancel = false;
                _control.RemoveAllErrorMessages();
                _control.ErrorIcon = DXErrorProvider.GetErrorIconInternal(ErrorType.None); ;
            }
        }
    }
}
