/*
 * Runs client-side actions for a remote-desktop session in two ways. The file, dialog, process and
 * PKCS#7 signing methods call .NET and Windows Forms APIs directly on this machine. PDF and XAdES
 * signing, bank component calls, and account and VAT status queries instead forward a request name
 * and string arguments to the server in the channel field and return its string reply.
 * FindCertificate is shared by certificate selection and PKCS#7 signing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DVCCommunicationServer;

namespace RDPFileLib
{
    /// <summary>
    /// Files, dialogs, processes and signing on the client PC of a remote-desktop session. Paths called "remote" are
    /// paths on the client. In a local session the client is this machine: files are copied locally, dialogs and
    /// processes run here and PKCS#7 signing uses the current user's certificate store. Work only the client plug-in
    /// does (bank components, VAT checks, PDF and XAdES signing) goes through the virtual channel.
    /// </summary>
    public class RDPFile
    {
        /// <summary>
        /// Created with the object and used by every forwarded call; each request is a method name
        /// followed by string arguments, and one string comes back.
        /// </summary>
        private readonly DVCServer channel = new DVCServer();

        #region files

        /// <summary>Copies a file of this machine to the client.</summary>
        public void SaveFileToRemoteClient(string remoteFileName, string localFileName)
        {
            // Arguments are passed swapped because CopyFile takes the source first, while this
            // method takes the destination first.
            CopyFile(localFileName, remoteFileName);
        }

        /// <summary>Copies a file of the client to this machine.</summary>
        public void UploadFileFromRemoteClient(string remoteFileName, string localFileName)
        {
            // Here the remote name is the source and the local name the destination.
            CopyFile(remoteFileName, localFileName);
        }

        /// <summary>Copies a file to the client's temp folder under a new name, returned in remoteFileName.</summary>
        public void SaveTempFileToRemoteClient(out string remoteFileName, string localFileName)
        {
            // Keeps the base name and extension but inserts a 32-hex-digit Guid, so report.pdf
            // becomes report_<guid>.pdf in the temp folder and repeated calls do not overwrite
            // each other.
            remoteFileName = Path.Combine(GetTempPath(), Path.GetFileNameWithoutExtension(localFileName) + "_" + Guid.NewGuid().ToString("N") + Path.GetExtension(localFileName));
            CopyFile(localFileName, remoteFileName);
        }

        public void CopyFile(string sourceFileName, string destFileName)
        {
            // Comparing full paths case-insensitively skips copying a file onto itself, which
            // File.Copy would reject; for example, C:\Tmp\a.txt and c:\tmp\A.TXT count as the same
            // file.
            if (string.Equals(Path.GetFullPath(sourceFileName), Path.GetFullPath(destFileName), StringComparison.OrdinalIgnoreCase))
                return;
            // Overwrite is true, so an existing destination is replaced.
            File.Copy(sourceFileName, destFileName, true);
        }

        public bool FileExist(string fileName)
        {
            return File.Exists(fileName);
        }

        public bool DirectoryExist(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>A missing file (or an empty name) is no error.</summary>
        public void DeleteFile(string fileName)
        {
            // File.Exists returns false for null, empty or inaccessible paths, so in those cases
            // nothing is done.
            if (File.Exists(fileName))
                File.Delete(fileName);
        }

        public void CreateDirectory(string path)
        {
            // Directory.CreateDirectory also creates missing parent folders and does nothing if
            // the folder already exists.
            Directory.CreateDirectory(path);
        }

        public string GetTempPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>Expands %variables% with the client's environment.</summary>
        public string ExpandEnvironmentVariables(string name)
        {
            return Environment.ExpandEnvironmentVariables(name);
        }

        public void SetFileReadOnly(string fileName, bool readOnly)
        {
            FileAttributes attributes = File.GetAttributes(fileName);
            // Only the ReadOnly bit is set or cleared; all other attributes are kept.
            File.SetAttributes(fileName, readOnly ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly);
        }

        public bool FileIsReadOnly(string fileName)
        {
            return (File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        #endregion

        #region dialogs

        public DialogResult ShowSaveFileDialog(ref string fileName, string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = filter;
                dialog.FileName = fileName;
                DialogResult result = dialog.ShowDialog();
                // fileName changes only on OK; on Cancel the caller's value stays.
                if (result == DialogResult.OK)
                    fileName = dialog.FileName;
                return result;
            }
        }

        public DialogResult ShowOpenFileDialog(out string fileName, string filter, string initPath)
        {
            return ShowOpenFileDialogWithTitle(out fileName, filter, initPath, null);
        }

        public DialogResult ShowOpenFileDialogWithTitle(out string fileName, string filter, string initPath, string title)
        {
            // Set before the dialog is shown, so the result is empty for any outcome other than
            // OK.
            fileName = string.Empty;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                dialog.InitialDirectory = initPath;
                // A null or empty title leaves the dialog's default title.
                if (!string.IsNullOrEmpty(title))
                    dialog.Title = title;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                    fileName = dialog.FileName;
                return result;
            }
        }

        public DialogResult FolderBrowserDialog(ref string path)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = path;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                    path = dialog.SelectedPath;
                return result;
            }
        }

        /// <summary>
        /// Lets the user pick a certificate of the client's personal store; parameters holds "title|header".
        /// </summary>
        public void CertificateSelectWithParams(string parameters, out string thumbprint, out string selected)
        {
            // Null parameters give one empty title; a string without '|' is used whole as the
            // title with an empty header, and any parts after the second are ignored.
            string[] texts = (parameters ?? string.Empty).Split('|');
            // An empty thumbprint makes FindCertificate show the selection dialog, and the chosen
            // certificate's thumbprint is written back into it.
            thumbprint = string.Empty;
            X509Certificate2 certificate = FindCertificate(ref thumbprint, texts[0], texts.Length > 1 ? texts[1] : string.Empty);
            selected = certificate.Subject;
        }

        #endregion

        #region processes

        /// <summary>Opens a file (or URL) with the application the client associates with it.</summary>
        public void ExecuteFile(string fileName)
        {
            // UseShellExecute lets Windows pick the associated application, so a document or URL
            // opens as if it were double-clicked.
            Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
        }

        /// <summary>Opens a file with the given program.</summary>
        public void ExecuteFile(string fileName, string program)
        {
            // The file name is quoted so that a path with spaces reaches the program as one
            // argument; without shell execute, program must be an executable.
            Process.Start(new ProcessStartInfo(program, "\"" + fileName + "\"") { UseShellExecute = false });
        }

        public void StartProcess(string fileName, string arguments)
        {
            Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = true });
        }

        #endregion

        #region signing

        /// <summary>
        /// Detached PKCS#7 (CMS) signature of data, SHA-256, with the signing time and the certificate chain, made with
        /// the certificate of the given thumbprint (an empty thumbprint lets the user pick one).
        /// </summary>
        public byte[] SignPkcs7(byte[] data, string thumbprint)
        {
            X509Certificate2 certificate = FindCertificate(ref thumbprint, null, null);
            // Passing true makes the signature detached: the content is not embedded, so a
            // verifier needs data separately.
            SignedCms cms = new SignedCms(new ContentInfo(data), true);
            CmsSigner signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, certificate);
            signer.DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1"); // SHA-256
            // WholeChain embeds the signer's certificate and its issuers as far as the chain can
            // be built.
            signer.IncludeOption = X509IncludeOption.WholeChain;
            signer.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.UtcNow));
            cms.ComputeSignature(signer);
            return cms.Encode();
        }

        public void SignXadesXmlKSeF(string fileToSign, string signedFile, ref string thumbprint, ref string authIdentifierType)
        {
            channel.Request("SignXadesXmlKSeF", fileToSign, signedFile, thumbprint);
        }

        public void AuthorizeKSeF(string fileToSign, string signedFile, string thumbprint)
        {
            channel.Request("AuthorizeKSeF", fileToSign, signedFile, thumbprint);
        }

        public void SignPdfPassword(string pdfFile, string password, ref int certificateId, out string message)
        {
            // certificateId is sent as its decimal string, and the reply becomes message.
            message = channel.Request("SignPdfPassword", pdfFile, password, certificateId.ToString());
        }

        public void SignPdfThumbprintPassword(string pdfFile, string password, ref string thumbprint, out string name)
        {
            name = channel.Request("SignPdfThumbprintPassword", pdfFile, password, thumbprint);
        }

        public void SignPdfOnRemoteClientPassword(ref int certificateId, string pdfFile, string password, out string message)
        {
            message = channel.Request("SignPdfOnRemoteClientPassword", pdfFile, password, certificateId.ToString());
        }

        public void SignPdfThumbprintOnRemoteClient(string pdfFile, ref string thumbprint, out string name)
        {
            name = channel.Request("SignPdfThumbprintOnRemoteClient", pdfFile, thumbprint);
        }

        public void SignDetachedFile(string fileName, ref string thumbprint, out string name)
        {
            name = channel.Request("SignDetachedFile", fileName, thumbprint);
        }

        public bool HasSignature(string pdfFile)
        {
            // A reply of "1" means signed; any other reply counts as false.
            return channel.Request("HasSignature", pdfFile) == "1";
        }

        private static X509Certificate2 FindCertificate(ref string thumbprint, string title, string header)
        {
            // Only the current user's personal store is searched.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2Collection found;
                // With no thumbprint, the user chooses one of the currently valid certificates in
                // a single-selection dialog that shows title and header.
                if (string.IsNullOrWhiteSpace(thumbprint))
                    found = X509Certificate2UI.SelectFromCollection(store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false),
                        title, header, X509SelectionFlag.SingleSelection);
                else
                    found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                // The thumbprint search passes false for validOnly, so expired certificates match
                // too; an empty result, whether from no match or a cancelled dialog, throws.
                if (found.Count == 0)
                    throw new CryptographicException("No certificate " + thumbprint + " in the personal store.");
                // The thumbprint is written back so that a caller who passed an empty one learns
                // which certificate was picked.
                thumbprint = found[0].Thumbprint;
                return found[0];
            }
            finally
            {
                // The store is closed in finally, including when no certificate is found.
                store.Close();
            }
        }

        #endregion

        #region client plug-in: bank components and VAT checks

        public void cdcDomesticTransfer(out string responseFile, string requestFile)
        {
            // The reply string is returned as the response file name.
            responseFile = channel.Request("cdcDomesticTransfer", requestFile);
        }

        public void cdcForeignTransfer(out string responseFile, string requestFile)
        {
            responseFile = channel.Request("cdcForeignTransfer", requestFile);
        }

        public void cdcSEPATransfer(out string responseFile, string requestFile)
        {
            responseFile = channel.Request("cdcSEPATransfer", requestFile);
        }

        public void cdcGetPaymentStatusReport(out string responseFile, string requestFile)
        {
            responseFile = channel.Request("cdcGetPaymentStatusReport", requestFile);
        }

        public void cdcGetStatement(out string responseFile, string requestFile)
        {
            responseFile = channel.Request("cdcGetStatement", requestFile);
        }

        public void cdcGetAccountReport(out string responseFile, string requestFile)
        {
            responseFile = channel.Request("cdcGetAccountReport", requestFile);
        }

        public void cdcGetAccountBalance(out string responseFile, string requestFile)
        {
            responseFile = channel.Request("cdcGetAccountBalance", requestFile);
        }

        public void bnkServiceSavePaymentsToXml(out string outFile, string inFile)
        {
            outFile = channel.Request("bnkServiceSavePaymentsToXml", inFile);
        }

        /// <summary>Returns "status;requestId".</summary>
        public string KontrahentGetAccountNumberStatus(string nip, string accountNumber, string date)
        {
            return channel.Request("KontrahentGetAccountNumberStatus", nip, accountNumber, date);
        }

        /// <summary>Returns "status;requestId" and writes the account numbers, ';'-separated, to resultFile.</summary>
        public string KontrahentGetAccountsNumbers(string nip, string date, string resultFile)
        {
            return channel.Request("KontrahentGetAccountsNumbers", nip, date, resultFile);
        }

        public void VatStatusFindManyBasedOnNip(IEnumerable<string> nips, DateTime date, out string xmlSerializedResult)
        {
            // The identifiers are joined with ';' and the date is formatted as yyyy-MM-dd; for
            // example, items 111 and 222 become "111;222", and an empty list sends an empty
            // string.
            xmlSerializedResult = channel.Request("VatStatusFindManyBasedOnNip", string.Join(";", nips), date.ToString("yyyy-MM-dd"));
        }

        public void VatStatusFindManyBasedOnBankAccount(IEnumerable<string> accountNumbers, DateTime date, out string xmlSerializedResult)
        {
            // Uses the same encoding as the NIP variant: account numbers joined with ';' and a
            // yyyy-MM-dd date.
            xmlSerializedResult = channel.Request("VatStatusFindManyBasedOnBankAccount", string.Join(";", accountNumbers), date.ToString("yyyy-MM-dd"));
        }

        #endregion
    }
}
