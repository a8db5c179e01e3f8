/*
 * Signs an exported printout file with a certificate chosen by thumbprint, logging before and
 * after signing. When the device is an e-folder (eTeczka), the caller passes no thumbprint and
 * eTeczkiNarzedzia.PodpisThumbprint is set, it starts from that configured thumbprint; otherwise
 * it starts from certThumb and writes the final thumbprint back to the caller.
 */
using log4net;
using System;

namespace Optima.Common.Logic.Wydruki
{
    public class PrintoutSigner
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(PrintoutSigner));
        private readonly Wydruk printout;

        public PrintoutSigner(Wydruk printout)
        {
            this.printout = printout;
        }

        public void Sign(string filePath, UrzadzenieWydrukuTyp urzadzenieWydrukuTyp, UrzadzenieWydrukuFormatEksportu format, ref string certThumb, string password = null)
        {
            Helpers.PrintoutCertificateSelectionHelper thumbHelper;
            // The else branch runs only when all three hold: the device type is eTeczka, certThumb
            // is null and PodpisThumbprint is not empty.
            if (urzadzenieWydrukuTyp != UrzadzenieWydrukuTyp.eTeczka || certThumb != null ||
                eTeczki.eTeczkiNarzedzia.PodpisThumbprint == String.Empty)
            {
                thumbHelper = new Helpers.PrintoutCertificateSelectionHelper(printout);
                certThumb = thumbHelper.EnsureThumbprintChosen(certThumb);

                Logger.Info(String.Format("Podpisywanie pliku {0} z m_OdciskCertyfikatu = {1}", filePath, certThumb));
                FileDigitalSign.Sign(filePath, ref certThumb, format, password);
                Logger.Info(String.Format("Podpisano; m_OdciskCertyfikatu = {0}", certThumb));
            }
            else
            {
                string thumbPrint = eTeczki.eTeczkiNarzedzia.PodpisThumbprint;
                Logger.Info(String.Format("Podpisywanie pliku {0} z eTeczki.eTeczkiNarzedzia.PodpisThumbprint = {1}", filePath, thumbPrint));
                thumbHelper = new Helpers.PrintoutCertificateSelectionHelper(printout);
                // The result stays in the local thumbPrint, so the caller's certThumb remains null
                // after this branch.
                thumbPrint = thumbHelper.EnsureThumbprintChosen(thumbPrint);
                FileDigitalSign.Sign(filePath, ref thumbPrint, format, password);
                Logger.Info(String.Format("Podpisano; thumbPrint = {0}", thumbPrint));
            }
        }


    }
}
