/*
 * Holds a printout, its executor and a print device, works out the left and top margins for
 * printing, and can push an exported file to a terminal client. For a DrukarkaInna device, margins
 * changed in the printer-settings dialog win over the printout's stored margins; for other devices
 * only the stored margins count, and -1 means no margin. Sending needs every check in
 * CheckSendFileToLocalMachineOnAsp to pass; the local export file is then deleted.
 */
namespace Optima.Common.Logic.Wydruki
{
    public class WykonywaczWydrukuDedykowanyBase
    {
        protected Wydruk m_Wydruk;
        protected WykonywaczWydruku m_WykonywaczWydruku;
        protected UrzadzenieWydruku m_Urzadzenie;

        public WykonywaczWydrukuDedykowanyBase()
        {
        }

        public WykonywaczWydrukuDedykowanyBase(Wydruk wydruk, WykonywaczWydruku _WykonywaczWydruku, UrzadzenieWydruku urzadzenie)
        {
            // Assigns through the virtual Printout property, so a derived setter override runs
            // during base construction.
            Printout = wydruk;
            m_WykonywaczWydruku = _WykonywaczWydruku;
            // Stored directly, without the Clone that the Urzadzenie setter applies.
            m_Urzadzenie = urzadzenie;
        }

        public virtual Wydruk Printout
        {
            get { return m_Wydruk; }
            set { m_Wydruk = value; }
        }

        public UrzadzenieWydruku Urzadzenie
        {
            get { return m_Urzadzenie; }
            // Keeps the result of Clone instead of the passed object; a null value throws
            // NullReferenceException.
            set { m_Urzadzenie = (UrzadzenieWydruku)value.Clone(); }
        }

        /// <summary>
        /// Needs m_Urzadzenie and m_Wydruk set. Example: DrukarkaInna with the dialog left-margin
        /// flag set and a dialog margin of 50 gives _ml = 50 whatever MarginesL holds; with the
        /// flag clear and MarginesL = -3, _ml = -1.
        /// </summary>
        protected void UstawMarginesy(System.Drawing.Printing.PrinterSettings _ps, out int _ml, out int _mg)
        {
            _ml = -1;
            _mg = -1;

            if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
            {
                if (m_Wydruk.PrinterSettingsDialog_ZmienionoMarginesL)
                    _ml = _ps.DefaultPageSettings.Margins.Left;
                else if (m_Wydruk.MarginesL >= 0)
                    _ml = m_Wydruk.MarginesL;
                else
                    _ml = -1;


                if (m_Wydruk.PrinterSettingsDialog_ZmienionoMarginesG)
                    _mg = _ps.DefaultPageSettings.Margins.Top;
                else if (m_Wydruk.MarginesG >= 0)
                    _mg = m_Wydruk.MarginesG;
                else
                    _mg = -1;
            }
            else
            {
                if (m_Wydruk.MarginesL >= 0)
                    _ml = m_Wydruk.MarginesL;
                else
                    _ml = -1;


                if (m_Wydruk.MarginesG >= 0)
                    _mg = m_Wydruk.MarginesG;
                else
                    _mg = -1;
            }

        }
        public bool SendFileToLocalMachineOnAsp(string plikDocelowy, string plikEksportu, bool nieWysylajPlikuWynikowegoNaKlienta)
        {
            // On a failed check nothing is sent or deleted, and the caller keeps the export file.
            if (!CheckSendFileToLocalMachineOnAsp(nieWysylajPlikuWynikowegoNaKlienta))
                return false;

            var rdpFile = new RDPFileLib.RDPFile();
            rdpFile.SaveFileToRemoteClient(plikDocelowy, plikEksportu);
            // Runs only after the transfer call returns, so if that call throws, the export file
            // remains.
            UsunPlik(plikEksportu);
            return true;
        }

        public bool CheckSendFileToLocalMachineOnAsp(bool nieWysylajPlikuWynikowegoNaKlienta)
        {
            if (nieWysylajPlikuWynikowegoNaKlienta)
                return false;
            // Sending is refused when terminal-client data use is switched off (value 0).
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0)
                return false;
            if (m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.PlikEksp)
                return false;
            if (m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.iBard24)
                return false;
            if (m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint)
                return false;
            if (!WydrukiNarzedziaLogic.GetUseDvc())
                return false;
            return true;

        }


        protected virtual string ObliczTymczasowyPlikDefinicji()
        {
            return Optima.Common.Helpers.FileHelper.GetSafeTempFileName(null);
        }


        protected void UsunPlik(string _fSpec)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(_fSpec);

            // A missing file is skipped without error.
            if (fi.Exists)
                fi.Delete();
        }
    }
}
