/*
 * Signs files and checks PDF signatures with the SecureBlackbox library, or delegates to RDPFile
 * when the application takes data from a terminal client. The public Sign and SignLocal overloads
 * choose a path by export format: PDF formats go through SelectCertificate and then SignPDF, and
 * the detached format produces an XAdES file beside the original. Between calls a certificate is
 * identified either by its index in the SecureBlackbox view of the current user's MY store or by
 * its thumbprint, returned through ref parameters so later calls can skip the selection dialog.
 * SelectCertificate, SignPDF, SignDetached and the signature check call SecureBlackboxInitLicence
 * before creating library objects. Failed signing surfaces as an exception, while the HasSignature
 * checks turn any error into false.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using SBPDF;
using SBX509;
using SBPDFSecurity;
using SBUtils;
using SBWinCertStorage;
using SBCustomCertStorage;
using SBXMLSec;
using SBXMLCore;
using SBXMLAdESIntf;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Properties;
using RDPFileLib;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Specialized File component which computes digital signature using secureBlackBox
    /// </summary>
    public class FileDigitalSign
    {
        #region Jedna klasa

        /// <summary>
        /// Method signs the PDF file in the given path using secureBlackBox component.
        /// </summary>
        public static bool Sign(string pdfToSign,ref int IdCertyfikatu,
            UrzadzenieWydrukuFormatEksportu format, string encryptionUserPassword = null)
        {

            // Any non-zero UseDataFromTerminalClient sends PDF signing to RDPFile instead of the
            // local certificate store.
            bool remoteClient = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;

            // Only the two PDF formats are handled here; any other format, including DetachedSign,
            // falls through and returns false.
            switch (format)
            {
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword:
                    if (remoteClient)
                    {
                        string message;
                        // The remote call may update IdCertyfikatu through ref; message is not
                        // examined, and true is returned once the call completes without throwing.
                        new RDPFile().SignPdfPassword(pdfToSign, encryptionUserPassword, ref IdCertyfikatu, out message);
                        return true;
                    }
                    TElX509Certificate cert;
                    // An index above -1 is reused as is; otherwise the picker is shown and the
                    // chosen index is written back, so the caller can repeat the signature without
                    // a dialog.
                    cert = SelectCertificate(ref IdCertyfikatu);
                    // SignPDF returns true or throws, so false from this method means only an
                    // unsupported format.
                    return SignPDF(pdfToSign, cert, encryptionUserPassword);
            }

            return false;
        }


        /// <summary>
        /// Overload that discards the certificate name returned by the full thumbprint-based Sign.
        /// </summary>
        public static bool Sign(string pdfToSign, ref string OdciskPalca,
           UrzadzenieWydrukuFormatEksportu format, string encryptionUserPassword = null)
        {
            string Nazwa;
            return Sign(pdfToSign, ref OdciskPalca, out Nazwa,
                format, encryptionUserPassword);

        }

        /// <summary>
        /// Nazwa is set to empty first so it is assigned on every path; on local selection it
        /// receives the issuer name of the chosen certificate.
        /// </summary>
        public static bool Sign(string pdfToSign, ref string OdciskPalca,
            out string Nazwa, UrzadzenieWydrukuFormatEksportu format, string encryptionUserPassword = null)
        {
            Nazwa = "";

            bool remoteClient = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;

            switch (format)
            {
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword:
                    if (remoteClient)
                    {
                        // The remote call fills OdciskPalca and Nazwa itself; true is returned
                        // once it completes.
                        new RDPFile().SignPdfThumbprintPassword(pdfToSign, encryptionUserPassword, ref OdciskPalca, out Nazwa);
                        return true;
                    }
                    TElX509Certificate cert;
                    cert = SelectCertificate(ref OdciskPalca, out Nazwa);
                    return SignPDF(pdfToSign, cert, encryptionUserPassword);

                // The detached case uses the local certificate store even when remoteClient is
                // true.
                case UrzadzenieWydrukuFormatEksportu.DetachedSign:
                    TElX509Certificate certX;
                    certX = SelectCertificate(ref OdciskPalca, out Nazwa);
                    // SignDetached writes fileName plus ".XAdES" next to the file and returns true
                    // or throws.
                    return SignDetached(pdfToSign, certX);
            }

            return false;
        }


        /// <summary>
        /// Same flow as the index-based Sign, but the terminal-client path calls
        /// SignPdfOnRemoteClientPassword, with the index as its first argument.
        /// </summary>
        public static bool SignLocal(string pdfToSign, ref int IdCertyfikatu,
            UrzadzenieWydrukuFormatEksportu format, string encryptionUserPassword = null)
        {

            bool remoteClient = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;

            switch (format)
            {
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword:
                    if (remoteClient)
                    {
                        string message;
                        new RDPFile().SignPdfOnRemoteClientPassword(ref IdCertyfikatu, pdfToSign, encryptionUserPassword, out message);
                        return true;
                    }
                    TElX509Certificate cert;
                    cert = SelectCertificate(ref IdCertyfikatu);
                    return SignPDF(pdfToSign, cert, encryptionUserPassword);
            }

            return false;
        }


        /// <summary>
        /// Overload that drops Nazwa from the thumbprint-based SignLocal.
        /// </summary>
        public static bool SignLocal(string pdfToSign, ref string OdciskPalca,
           UrzadzenieWydrukuFormatEksportu format, string encryptionUserPassword = null)
        {
            string Nazwa;
            return SignLocal(pdfToSign, ref OdciskPalca, out Nazwa,
                format, encryptionUserPassword);

        }

        public static bool SignLocal(string pdfToSign, ref string OdciskPalca,
            out string Nazwa, UrzadzenieWydrukuFormatEksportu format , string encryptionUserPassword = null)
        {
            Nazwa = "";

            bool remoteClient = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;

            switch (format)
            {
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword:
                    if (remoteClient)
                    {
                        // Unlike the remote PDF call in Sign, this one receives no
                        // encryptionUserPassword.
                        new RDPFile().SignPdfThumbprintOnRemoteClient(pdfToSign, ref OdciskPalca, out Nazwa);
                        return true;
                    }
                    TElX509Certificate cert;
                    cert = SelectCertificate(ref OdciskPalca, out Nazwa);
                    return SignPDF(pdfToSign, cert, encryptionUserPassword);

                case UrzadzenieWydrukuFormatEksportu.DetachedSign:
                    // Detached signing here always goes through RDPFile, whether or not
                    // remoteClient is set, and returns true once the call completes.
                    new RDPFile().SignDetachedFile(pdfToSign, ref OdciskPalca, out Nazwa);
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Called before library objects are created so the one-time licence and PDF setup in
        /// SecureBlackboxPDFInitHelper has run.
        /// </summary>
        private static void SecureBlackboxInitLicence()
        {
            SecureBlackboxPDFInitHelper.Init();
        }

        /// <summary>
        /// Sprawdza czy podany dokument PDF jest podpisany
        /// </summary>
        /// <param name="content">zawartość pliku</param>
        public static bool HasSignature(byte[] content)
        {

            bool result = false;
            try
            {
                // The bytes are copied into a seekable stream; Position is reset to 0 so the
                // parser reads from the start rather than from the end left by Write.
                using (var fileStream = new MemoryStream())
                {
                    fileStream.Write(content, 0, content.Length);
                    fileStream.Position = 0;
                    result = LoadFileAndCheckIfSigned(fileStream);
                }
            }
            catch
            {
                // Any failure, including null content, reports the document as unsigned.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The check runs on the terminal client against a path in its own file system; nothing is
        /// parsed locally.
        /// </summary>
        public static bool HasSignatureOnRemoteClient(string remoteClientPath)
        {
            return new RDPFile().HasSignature(remoteClientPath);
        }

        /// <summary>
        /// Sprawdza czy podany dokument PDF jest podpisany
        /// </summary>
        /// <param name="path">ścieżka do pliku w Windows ;/</param>
        public static bool HasSignature(string path)
        {

            bool result = false;
            try
            {
                // Opening requests ReadWrite access, so a read-only or locked file throws here and
                // the result is false.
                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                {
                    result = LoadFileAndCheckIfSigned(fileStream);
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Reports whether the stream holds at least one signature; an encrypted document counts as
        /// unsigned. The stream is closed here in every case, so callers cannot reuse it
        /// afterwards.
        /// </summary>
        private static bool LoadFileAndCheckIfSigned(Stream fileStream)
        {
            SecureBlackboxInitLicence();

            bool result = false;
            try
            {
                TElPDFDocument pdfDoc = new TElPDFDocument();
                try
                {
                    pdfDoc.Open(fileStream);
                    try
                    {
                        // Returning inside this try still runs both finally blocks, so the
                        // document and stream are closed.
                        if (pdfDoc.Encrypted)
                            return false;
                        result = (pdfDoc.SignatureCount > 0);
                    }
                    finally
                    {
                        // false closes the document without writing changes back to the stream.
                        pdfDoc.Close(false);
                    }
                }
                finally
                {
                    fileStream.Close();
                }
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns a SecureBlackbox certificate from the current user's MY store. An index above -1
        /// is used directly as a position in that store; otherwise the user picks from time-valid
        /// certificates in the Windows dialog, the SecureBlackbox entry with the same raw bytes is
        /// located, its position is written to IdCertyfikatu, and it must be able to sign and have
        /// a private key.
        /// </summary>
        private static TElX509Certificate SelectCertificate(ref int IdCertyfikatu)
        {
            SecureBlackboxInitLicence();
            TElX509Certificate m_Cert = null;

            TElWinCertStorage store = new TElWinCertStorage();

            // The store list is replaced inside BeginUpdate/EndUpdate so it holds only the system
            // store MY; the finally makes EndUpdate run even if Clear or Add throws.
            store.SystemStores.BeginUpdate();
            try
            {
                store.SystemStores.Clear();
                store.SystemStores.Add("MY");
            }
            finally
            {
                store.SystemStores.EndUpdate();
            }


            if (IdCertyfikatu > -1)
            {
                // The index refers to the order of store.Certificates, the same order the matching
                // loop below uses when it writes IdCertyfikatu.
                m_Cert = store.Certificates[IdCertyfikatu];
                return m_Cert;
            }

            X509Store myStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            myStore.Open(OpenFlags.OpenExistingOnly);


            X509Certificate2 certificate;
            // Only certificates valid at the current time are offered; although MultiSelection is
            // allowed, only the first chosen certificate is used, and choosing none throws.
            X509Certificate2Collection selectedCertificate = X509Certificate2UI.SelectFromCollection(
                        myStore.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false),
                        Wydruki_Resources.Wybierz_certyfikat_z_listy,
                        Wydruki_Resources.Wybierz_certyfikat_do_podpisania_wydruku,
                        X509SelectionFlag.MultiSelection, new IntPtr(0));



            if (selectedCertificate.Count > 0)
            {
                certificate = selectedCertificate[0];
            }
            else
            {
                throw new InvalidOperationException(Wydruki_Resources.Nie_wybrano_certyfikatu);
            }

            bool valid = true;
            // The .NET certificate is matched to its SecureBlackbox counterpart by comparing
            // encoded bytes, lengths first and then byte by byte; for example a 1200-byte
            // certificate is compared only with entries that are also 1200 bytes long, and the
            // first full match is taken.
            for (int i = 0; i < store.Count; i++)
            {
                valid = true;
                byte[] BufCert = store.Certificates[i].CertificateBinary;
                if (BufCert.Length == certificate.RawData.Length)
                {
                    for (int j = 0; j < certificate.RawData.Length; j++)
                    {
                        if (certificate.RawData[j] != BufCert[j])
                        {
                            valid = false;
                            break;
                        }
                    }

                    if (true == valid)
                    {
                        m_Cert = store.Certificates[i];
                        IdCertyfikatu = i;
                        break;
                    }
                }
            }

            if (false == valid)
            {
                throw new InvalidOperationException(string.Format(Wydruki_Resources.Nie_można_załadować_certyfikatu,
                    certificate.IssuerName.Name));
            }

            // A matched certificate is rejected if the library cannot sign with it or finds no
            // private key for it.
            if ((false == m_Cert.CanSign) || (false == m_Cert.PrivateKeyExists))
            {
                throw new InvalidOperationException(Wydruki_Resources.Nieprawidłowy_certyfikat_podpisu);
            }

            return m_Cert;
        }

        /// <summary>
        /// Thumbprint variant of the selection: an empty or whitespace OdciskPalca opens the
        /// picker, otherwise the certificate with that thumbprint is looked up. On a match its
        /// thumbprint and issuer distinguished name are returned through OdciskPalca and Nazwa.
        /// </summary>
        private static TElX509Certificate SelectCertificate(ref string OdciskPalca, out string Nazwa)
        {
            Nazwa = "";

            SecureBlackboxInitLicence();
            TElX509Certificate m_Cert = null;

            TElWinCertStorage store = new TElWinCertStorage();

            store.SystemStores.BeginUpdate();
            try
            {
                store.SystemStores.Clear();
                store.SystemStores.Add("MY");
            }
            finally
            {
                store.SystemStores.EndUpdate();
            }

            X509Store myStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            myStore.Open(OpenFlags.OpenExistingOnly);


            X509Certificate2 certificate;
            X509Certificate2Collection availableCertificates = myStore.Certificates;
            if (string.IsNullOrWhiteSpace(OdciskPalca))
            {
                X509Certificate2Collection selectedCertificate = X509Certificate2UI.SelectFromCollection(
                            availableCertificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false),
                            Wydruki_Resources.Wybierz_certyfikat_z_listy,
                            Wydruki_Resources.Wybierz_certyfikat_do_podpisania_wydruku,
                            X509SelectionFlag.MultiSelection, new IntPtr(0));

                if (selectedCertificate.Count > 0)
                {
                    certificate = selectedCertificate[0];
                }
                else
                {
                    throw new InvalidOperationException(Wydruki_Resources.Nie_wybrano_certyfikatu);
                }
            }
            else
            {
                // The lookup searches all certificates in the store, not only the time-valid ones
                // shown in the dialog.
                var findByThumbprint = availableCertificates.Find(X509FindType.FindByThumbprint, OdciskPalca, false);
                if (findByThumbprint.Count > 0)
                {
                    certificate = findByThumbprint[0];
                }
                else
                {
                    throw new InvalidOperationException(
                        string.Format(Wydruki_Resources.Nie_znaleziono_certyfikatu_o_odcisku_palca, OdciskPalca));
                }
            }

            bool valid = true;
            for (int i = 0; i < store.Count; i++)
            {
                valid = true;
                byte[] BufCert = store.Certificates[i].CertificateBinary;
                if (BufCert.Length == certificate.RawData.Length)
                {
                    for (int j = 0; j < certificate.RawData.Length; j++)
                    {
                        if (certificate.RawData[j] != BufCert[j])
                        {
                            valid = false;
                            break;
                        }
                    }

                    if (true == valid)
                    {
                        m_Cert = store.Certificates[i];
                        // Writing back certificate.Thumbprint lets a caller that started with an
                        // empty value reuse the choice on the next call.
                        OdciskPalca = certificate.Thumbprint;
                        Nazwa = certificate.IssuerName.Name;
                        break;
                    }
                }
            }

            if (false == valid)
            {
                throw new InvalidOperationException(Wydruki_Resources.Nie_można_załadować_certyfikatu +
                    certificate.IssuerName.Name);
            }

            if ((false == m_Cert.CanSign) || (false == m_Cert.PrivateKeyExists))
            {
                throw new InvalidOperationException(Wydruki_Resources.Nieprawidłowy_certyfikat_podpisu);
            }

            return m_Cert;
        }

        /// <summary>
        /// Adds one public-key signature to the PDF at a_File and saves it in place. An encrypted
        /// file is first decrypted with encryptionUserPassword, or rejected if none is given. The
        /// method returns true or throws: any exception inside is caught, its message kept in
        /// bufort, and rethrown as InvalidOperationException with the resource text in front.
        /// </summary>
        private static bool SignPDF(string a_File, TElX509Certificate a_Cert, string encryptionUserPassword)
        {
            string Author = "";
            string Reason = "";
            int typePodpisu = 0;

            SecureBlackboxInitLicence();
            bool m_Result = false;
            String bufort = "";

            TElPDFDocument m_Doc = new TElPDFDocument();
            TElPDFPublicKeySecurityHandler m_PKHandler = new TElPDFPublicKeySecurityHandler();
            TElMemoryCertStorage m_CertStorage = new TElMemoryCertStorage();

            m_Doc.DecryptionMode = 2;
            bool pdfOpened = false;
            try
            {
                using (var fileStream = new FileStream(a_File, FileMode.Open, FileAccess.ReadWrite))
                {
                    m_Doc.Open(fileStream);

                    try
                    {
                        if (m_Doc.Encrypted)
                        {
                            // A null or empty password throws here, and the outer catch turns that
                            // into the general signing failure.
                            if (false == string.IsNullOrEmpty(encryptionUserPassword))
                            {
                                var passwordSecurityHandler = new TElPDFPasswordSecurityHandler();
                                m_Doc.EncryptionHandler = passwordSecurityHandler;
                                passwordSecurityHandler.UserPassword = encryptionUserPassword;
                                passwordSecurityHandler.StreamEncryptionAlgorithm = 28679;
                                m_Doc.Decrypt();
                            }
                            else
                            {
                                throw new InvalidOperationException(
                                    Wydruki_Resources.Dokument_jest_zaszyfrowany_i_nie_może_być_podpisany);
                            }
                        }

                        int nIndex = m_Doc.AddSignature();
                        TElPDFSignature m_Signature = m_Doc.Signatures[nIndex];

                        m_Signature.Handler = m_PKHandler;
                        m_Signature.AuthorName = Author;
                        m_Signature.SigningTime = DateTime.Now.ToUniversalTime();
                        m_Signature.Reason = Reason;

                        // typePodpisu is 0 at this point, so the signature is invisible; Author
                        // and Reason are likewise empty strings.
                        switch (typePodpisu)
                        {
                            case 0:
                                m_Signature.Invisible = true;
                                break;
                            case 1:
                                // sygnatura wizualna
                                m_Signature.Invisible = false;
                                break;
                            case 2:
                                // sygnatura w postaci tekstu
                                m_Signature.Invisible = false;
                                m_Signature.SignatureType = 2;
                                break;
                        }

                        // The chosen certificate is placed in a fresh in-memory storage that the
                        // public-key handler signs with.
                        m_CertStorage.Clear();
                        m_CertStorage.Add(a_Cert, true);

                        m_PKHandler.CertStorage = m_CertStorage;
                        m_PKHandler.HashAlgorithm = 28932;
                        m_PKHandler.SignatureType = (TSBPDFPublicKeySignatureType)1;

                        m_PKHandler.CustomName = "Adobe.PPKMS";

                        m_Result = true;
                    }
                    finally
                    {
                        // m_Result is true only if every setup step above ran, so the document is
                        // saved with the signature only then; after an exception it closes with
                        // false, without saving.
                        m_Doc.Close(m_Result);
                    }
                }
            }
            catch (Exception e)
            {
                bufort = e.Message;
                m_Result = false;
            }

            if (!m_Result)
            {
                throw new InvalidOperationException(Wydruki_Resources.Podpisywanie_pliku_PDF_z_wydrukiem_nie_powiodło_się + " " + bufort);
            }
            return m_Result;
        }

        /// <summary>
        /// Creates a file with detached XAdES signature of the original file.
        /// Selects key which should be used to sign the file.
        /// </summary>
        /// <returns>Returns true if the file was successfully signed, false otherwise</returns>
        public static bool SignDetached(string fileName, TElX509Certificate Cert)
        {
            bool result = false;

            SecureBlackboxInitLicence();

            // Create the XAdES engine and the certificate store for keys
            TElXAdESSigner m_XAdESWriter = new TElXAdESSigner();
            TElMemoryCertStorage m_CertStorage = new TElMemoryCertStorage();

            // Create the XmlSigner that manages signing
            TElXMLSigner signer = new TElXMLSigner(null);

            // create the X509Data KeyInfo that will be included in the signature
            // (for self-contained signatures)
            TElXMLKeyInfoX509Data x509 = new TElXMLKeyInfoX509Data(false);

            // The file is opened before the try, so a failure to open it escapes as the original
            // exception rather than OptimaMessageException; this stream is the data the reference
            // digest is computed from.
            FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read);
            TElXMLDOMDocument doc = new TElXMLDOMDocument();
            TElXMLReference m_ref = new TElXMLReference();

            try
            {
                m_CertStorage.Clear();
                m_CertStorage.Add(Cert, true);
                m_XAdESWriter.SigningCertificates = m_CertStorage;
                m_XAdESWriter.XAdESVersion = 4;
                m_XAdESWriter.Generate(3);
                signer.XAdESProcessor = m_XAdESWriter;
                signer.SignatureType = 1;
                signer.CanonicalizationMethod = 1;

                signer.SignatureMethodType = 0;

                // set the preferred hash function for signature
                signer.SignatureMethod = 2;

                m_ref.DigestMethod = 1;
                // The reference URI is only the file name, so the signature names the signed file
                // relative to its folder, where the .XAdES output is also written.
                m_ref.URI = Path.GetFileName(fileName);
                m_ref.URIStream = fs;

                signer.References.Add(m_ref);
                x509.Certificate = Cert;

                signer.KeyData = x509;

                // update the hashes in Message Digest elements
                // (so the whole signature was generated on the actual data)
                signer.UpdateReferencesDigest();

                // generate the signature
                signer.GenerateSignature();

                // create a new XML document that will hold the signature
                doc = signer.SaveDetached();

                // save the signature to disc
                string fileOuptut = fileName + ".XAdES";
                // An existing signature file with the same name is deleted first, so repeated
                // signing replaces it.
                if (File.Exists(fileOuptut))
                    File.Delete(fileOuptut);

                doc.SaveToFile(fileOuptut);
                result = true;
            }
            catch (Exception xcp)
            {
                result = false;
                // Every failure inside the try is wrapped in OptimaMessageException, so the method
                // never returns false: it returns true or throws.
                throw new OptimaMessageException(OptimaMessageId.WydrukiPodpisPlikuNieInialicowano, xcp);
            }
            finally
            {
                // The library objects and the file stream are disposed whether signing succeeded
                // or not.
                signer.Dispose();
                fs.Dispose();
                x509.Dispose();
                doc.Dispose();
                m_ref.Dispose();
                m_XAdESWriter.Dispose();
                m_CertStorage.Dispose();
            }

            return result;
        }

        /// <summary>
        /// method removes the signature with the given index from the pdf document
        /// </summary>
        /// <param name="filePath">path of file that will be modified (removed counterSignature) document must be already signed, else expection will be thrown</param>
        /// <param name="index">index of counterSignature witch should be removed</param>
        public static void RemoveSignature(string filePath, int index)
        {
            // Opens the file read-write, removes the signature at index, and Close(true) saves the
            // change back into the same file.
            using (TElPDFDocument doc = new TElPDFDocument())
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite))
            {
                doc.Open(fileStream);
                doc.RemoveSignature(index, 0);
                doc.Close(true);
            }
        }
        #endregion Jedna klasa
    }
}
