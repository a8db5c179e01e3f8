/*
 * Reports whether a file on disk is a PDF carrying at least one digital signature, using the SBPDF
 * document classes. Init must run before any document is opened; it sets the license and
 * initializes the PDF and security units only once, tracked by a static flag. Any failure to open
 * or parse the file yields false rather than an exception.
 */
using System;

namespace MailClient
{
    public static class FileSignature
    {
        static private bool Initialized = false;

        static private void Init()
        {
            if (!Initialized)
            {
                SBUtils.__Global.SetLicenseKey("YOUR_SECUREBLACKBOX_LICENSE_KEY");
                SBPDF.__Global.Initialize();
                SBPDFSecurity.__Global.Initialize();
                Initialized = true;
            }
        }
        
        static public bool HasSignature(string path)
        {
            Init();
            bool res = false;

            try
            {
                SBPDF.TElPDFDocument doc = new SBPDF.TElPDFDocument();
                System.IO.FileStream inputFile = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);

                try
                {
                    doc.Open(inputFile);
                    try
                    {
                        // Encrypted documents report false; this return still passes through both
                        // finally blocks, so the document and the stream are closed.
                        if (doc.Encrypted)
                            return false; // we cannot do anything useful on the encrypted document

                        res = doc.SignatureCount > 0;
                    }
                    finally
                    {
                        doc.Close(false);
                    }
                }
                finally
                {
                    inputFile.Close();
                }
            }
            catch (Exception)
            {
                res = false;
            }
            return res;
        }
    }
}
