/*
 * Signs KSeF XML documents with an XAdES enveloped signature. Locally it uses a certificate from
 * the current user's store; when the session takes its data from a terminal client, it instead
 * moves the file through an RDP file object that performs the signing. All fields are static, so
 * the thumbprint, auth identifier type, certificate helper object, output directory and last
 * signed XML are shared by every instance. Set Cert, and Directory for the terminal path, before
 * calling SignDocXML. The signed text is handed back through _singXMLDocument.
 */
using Microsoft.Xades;
using System.ServiceModel;
using System;
using System.Xml.Linq;
using System.Xml;
using System.Security.Cryptography.Xml;

namespace Optima.Common.Logic.KSeF
{
    public class KSeFServiceCIV
    {
        /// <summary>
        /// Thumbprint of the certificate to sign with. On the terminal path, an empty value makes
        /// SignDocXMLASP ask the user to pick a certificate.
        /// </summary>
        private static string _thumbPrint;
        /// <summary>
        /// Set to "1" or "0" by whichever signing path ran last. AuthIdenType returns it.
        /// </summary>
        private static string _authIdentifierType;
        /// <summary>
        /// Its runtime type must expose a static SelectCertificate method. GetCertificate and
        /// SelectThumbPrint call it through reflection to let the user pick a certificate, so it
        /// must be set before either needs it.
        /// </summary>
        private static object _cert;
        /// <summary>
        /// Reset to empty at the start of SignDocXML and SignDocXMLEx and filled by the signing
        /// step. Both methods return their result through this field.
        /// </summary>
        private static string _singXMLDocument;
        /// <summary>
        /// When false, a missing certificate raises an ApplicationException with the text
        /// "IgnoreException" instead of the localized resource message.
        /// </summary>
        private static bool _showCertificateNotSelectedMessage = true;
        /// <summary>
        /// Local folder where the terminal path writes its temporary to-sign and signed files.
        /// </summary>
        private static string _directory;

        /// <summary>
        /// Writes to the shared static field, so creating an instance changes the thumbprint used
        /// by every other instance.
        /// </summary>
        public KSeFServiceCIV(string KSeFThumbPrint, object cert = null)
        {
            _thumbPrint = KSeFThumbPrint;
        }
        #region properties

        /// <summary>ICDNData.COM.ICDNCert wskazujący na certyfikat</summary>
        public object Cert
        {
            get
            {
                return _cert;
            }
            set
            {
                _cert = value;
            }
        }
        public string Directory
        {
            get
            {
                return _directory;
            }
            set
            {
                _directory = value;
            }
        }
        #endregion

        /// <summary>
        /// After clearing, the next terminal signing prompts for a certificate. The next local
        /// signing finds nothing in the store for the empty thumbprint and falls back to
        /// SelectCertificate.
        /// </summary>
        public void ThumbPrintClean()
        {
            _thumbPrint = string.Empty;
        }

        public string ThumbPrint()
        {
            return _thumbPrint;
        }

        public static string SignDocXML(XDocument document)
        {
            _singXMLDocument = string.Empty;
           
            // Terminal-client sessions sign through the RDP file transfer path. All others sign
            // locally against the current user's certificate store.
            if (OptimaContext.Instance.OptimaAccess.UseDataFromTerminalClient)
            {
                SignDocXMLASP(document, _directory);
            }
            else
            {
                // SignedXml works on XmlDocument, so the LINQ to XML document is loaded through
                // its reader.
                XmlDocument doc = new XmlDocument();
                using (var xn = document.CreateReader())
                {
                    doc.Load(xn);
                }

                // Document which is loaded by doc is missing XmlDeclaration, so it is added as the first node.
                var declaration = document.Declaration;
                if (declaration != null)
                {
                    var xmlDeclaration = doc.CreateXmlDeclaration(declaration.Version, declaration.Encoding, declaration.Standalone);
                    doc.InsertBefore(xmlDeclaration, doc.FirstChild);
                }
                SignXadesXmlFileKSeF(doc);
            }
            return _singXMLDocument;
        }

        public static void SignDocXMLASP(XDocument document, string directory)
        {
            // Both names come from XMLFileName with the same timestamp format but different type
            // words. They therefore differ even when created in the same second.
            var toSignPath = XMLFileName("ToSigned", directory);
            var signedPath = XMLFileName("Signed", directory);
            // Writes UTF-8 without a byte order mark.
            using (var writer = new XmlTextWriter(toSignPath, new System.Text.UTF8Encoding(false)))
            {
                document.WriteTo(writer);
                writer.Close();
            }

            // With no thumbprint the user is asked to choose. If the choice is still empty,
            // signing stops with an exception.
            if (_thumbPrint == string.Empty)
                _thumbPrint = SelectThumbPrint();

            if (_thumbPrint == string.Empty)
            {
                if (_showCertificateNotSelectedMessage)
                    throw new ApplicationException(Optima.Common.Logic.Properties.Resources.UzytkownikNieWybralCertyfikatu);
                else
                    throw new ApplicationException("IgnoreException");
            }

            var thumbPrint = _thumbPrint;
            var authIdenType = string.Empty;
            RDPFileLib.RDPFile file = new RDPFileLib.RDPFile();

            string remoteTempPath = file.GetTempPath();
            // Ensures a trailing separator before file names are appended; for example "C:\Temp"
            // becomes "C:\Temp\".
            if (remoteTempPath[remoteTempPath.Length - 1] != '/' && remoteTempPath[remoteTempPath.Length - 1] != '\\')
                remoteTempPath += "\\";

            string toSinge = remoteTempPath + System.IO.Path.GetFileName(toSignPath);
            string signed = remoteTempPath + System.IO.Path.GetFileName(signedPath);

            //Usunięcie ewentualnie istniejących plików
            if (file.FileExist(toSinge))
                file.DeleteFile(toSinge);

            if (file.FileExist(signed))
                file.DeleteFile(signed);

            //0. Wgranie pliku XML na serwer za pośrednictwem RDP 
            file.SaveFileToRemoteClient(toSinge, toSignPath);

            //1. Podpisanie na serwerze
            file.SignXadesXmlKSeF(toSinge, signed, ref thumbPrint, ref authIdenType);

            //2. pobranie z serwera podpisanego pliku XML
            file.UploadFileFromRemoteClient(signed, signedPath);

            //Usunięcie tymczasowych plików
            if (file.FileExist(toSinge))
                file.DeleteFile(toSinge);

            if (file.FileExist(signed))
                file.DeleteFile(signed);

            // The thumbprint and auth type were passed by ref, so the remote signing can report
            // the certificate it actually used. Both are stored back into the shared fields.
            _thumbPrint = thumbPrint;
            _authIdentifierType = authIdenType;
            // Reads the signed text into the shared result, then deletes both local temporary
            // files.
            _singXMLDocument = System.IO.File.ReadAllText(signedPath);
            System.IO.File.Delete(toSignPath);
            System.IO.File.Delete(signedPath);
        }


        /// <summary>
        /// Builds "&lt;timestamp&gt;_KSeF_&lt;typ&gt;.xml" in the given folder, with the timestamp
        /// formatted as yyyy_MM_dd_HH_mm_ss.
        /// </summary>
        public static string XMLFileName(string typ, string directory)
        {
            string path = string.Empty;
            string file = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            file += "_KSeF_" + typ + ".xml";
            path = System.IO.Path.Combine(directory, file);
            return path;
        }

        /// <summary>
        /// Same as the local branch of SignDocXML, but it always signs locally, whatever the
        /// terminal-client setting.
        /// </summary>
        public static string SignDocXMLEx(XDocument document)
        {
            _singXMLDocument = string.Empty;

            // Initializing a XmlDocument from a XDoc not with XslTransform sice XmlDocument cannot be sign anymore after that
            XmlDocument doc = new XmlDocument();
            using (var xn = document.CreateReader())
            {
                doc.Load(xn);
            }

            // Document which is loaded by doc is missing XmlDeclaration, so it is added as the first node.
            var declaration = document.Declaration;
            if (declaration != null)
            {
                var xmlDeclaration = doc.CreateXmlDeclaration(declaration.Version, declaration.Encoding, declaration.Standalone);
                doc.InsertBefore(xmlDeclaration, doc.FirstChild);
            }
            SignXadesXmlFileKSeF(doc);
            return _singXMLDocument;
        }

        public string AuthIdenType()
        {
            return _authIdentifierType;
        }

        public static void SetShowCertificateNotSelectedMessage(bool _value)
        {
            _showCertificateNotSelectedMessage = _value;
        }
        /// <summary>
        /// Signs Xml file which is sent to KSeF Servers and stores the signed content
        /// </summary>
        public static void SignXadesXmlFileKSeF(XmlDocument document)
        {
            // Looks up the certificate by the stored thumbprint. If it isn't found, GetCertificate
            // falls back to user selection.
            var cert = GetCertificate(_thumbPrint);

            if (cert == null)
            {
                if (_showCertificateNotSelectedMessage)
                    throw new ApplicationException(Optima.Common.Logic.Properties.Resources.UzytkownikNieWybralCertyfikatu);
                else
                    throw new ApplicationException("IgnoreException");
            }

            // Replaces the stored thumbprint with that of the certificate actually found, which
            // may have come from user selection.
            _thumbPrint = cert.Thumbprint;
            if (cert != null)
            {
                // A subject containing either marker gives auth identifier type "1"; any other
                // subject gives "0".
                if (cert.Subject.Contains("PESEL") || cert.Subject.Contains("PNOPL"))
                    _authIdentifierType = "1";
                else
                    _authIdentifierType = "0";
            }
            else
                _authIdentifierType = "0";

            // Create SignedXML
            XadesSignedXml signedXml = new XadesSignedXml(document);
            // Each call gives fresh GUID-based Ids to the Signature, SignedInfo, Reference and
            // KeyInfo elements.
            signedXml.Signature.Id = String.Format("Signature_{0}", Guid.NewGuid());
            signedXml.SigningKey = cert.PrivateKey;

            // CanonicalizationMethod
            signedXml.SignedInfo.Id = "SignedInfo_" + Guid.NewGuid().ToString();
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;

            // Reference
            Reference reference = new Reference("");
            // An empty URI references the whole document. The enveloped transform leaves the
            // signature element out of the digest, which is needed because the signature is later
            // appended inside the root element it signs.
            reference.Id = "Reference_" + Guid.NewGuid().ToString();
            reference.Type = "http://www.w3.org/2000/09/xmldsig#enveloped-signature";
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);


            // We need to make a KeyInfo
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.Id = "KeyInfo_" + Guid.NewGuid().ToString();

            // Add the certificate to the key info object
            KeyInfoX509Data keyInfoData = new KeyInfoX509Data(cert);
            // KeyInfo carries the certificate itself, its issuer name with serial number, and its
            // subject name.
            keyInfoData.AddIssuerSerial(cert.IssuerName.Name, cert.SerialNumber);
            keyInfoData.AddSubjectName(cert.SubjectName.Name);

            keyInfo.AddClause(keyInfoData);
            signedXml.KeyInfo = keyInfo;

            try
            {
                // RSA-SHA256 is tried first. If the key's provider throws a
                // CryptographicException, the signature is computed again with RSA-SHA1.
                signedXml.SignedInfo.SignatureMethod = System.Security.Cryptography.Xml.SignedXml.XmlDsigRSASHA256Url;
                signedXml.ComputeSignature();
            }
            catch(System.Security.Cryptography.CryptographicException)
            {
                signedXml.SignedInfo.SignatureMethod = System.Security.Cryptography.Xml.SignedXml.XmlDsigRSASHA1Url;
                signedXml.ComputeSignature();
            }

            // The signature element is imported so it belongs to the target document, then added
            // as the last child of the root.
            System.Xml.XmlElement xmlDigitalSignature = signedXml.GetXml();
            //Add XML signature as node of the document
            document.DocumentElement.AppendChild(document.ImportNode(xmlDigitalSignature, true));
            _singXMLDocument = document.OuterXml;
        }

        /// <summary>
        /// Searches CurrentUser\My by thumbprint, including expired certificates (validOnly is
        /// false). If none match, it asks through SelectCertificate and searches again, returning
        /// null if still nothing matches. The store is closed in every case.
        /// </summary>
        private static System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate(string certThumpPrint)
        {  // get cert from store base on cert thumbprint
            System.Security.Cryptography.X509Certificates.StoreLocation storeLocation = System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser;
            System.Security.Cryptography.X509Certificates.X509Store signCertStore = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My, storeLocation);
            try
            {
                signCertStore.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
                var sCertCollection = signCertStore.Certificates.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByThumbprint, certThumpPrint, false);
                if (sCertCollection.Count == 0)
                {
                    var methodInvoker = _cert.GetType().GetMethod("SelectCertificate");
                    if (methodInvoker != null)
                    {
                        // Invoked as a static method with no arguments. A non-null result is taken
                        // as a thumbprint string.
                        object result = methodInvoker.Invoke(null, null);
                        if (result != null)
                        {
                            sCertCollection = signCertStore.Certificates.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByThumbprint, Convert.ToString(result), false);
                            if (sCertCollection.Count > 0)
                            {
                                return sCertCollection[0];
                            }
                        }
                    }
                    return null;
                }
                else
                {
                    return sCertCollection[0];
                }
            }
            finally
            {
                signCertStore.Close();
            }
        }

        /// <summary>
        /// Returns an empty string when the method is missing or returns null. Callers treat empty
        /// as "no certificate chosen".
        /// </summary>
        private static string SelectThumbPrint()
        {  // let the user select a certificate and return its thumbprint

            var methodInvoker = _cert.GetType().GetMethod("SelectCertificate");
            if (methodInvoker != null)
            {
                object result = methodInvoker.Invoke(null, null);
                if (result != null)
                {
                    return Convert.ToString(result);
                }
            }

            return string.Empty;
        }
    }
}
