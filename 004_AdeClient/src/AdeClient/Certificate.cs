/*
 * COM-visible wrapper around one X509Certificate2 that loads, selects, shows, exports and enrolls
 * certificates. A certificate comes from a base64 DER or PEM string, a base64 PKCS#12 blob, a
 * store picker dialog, or the enrollment flow. Enrollment goes through enroll.dll: generateRequest
 * or generateRenewRequest creates a random request id and a request string. acceptResponse must
 * later be called on the same instance so that the same requestID is sent; it picks the issued
 * certificate from the "optima" store and then empties that store. Other helpers compare
 * distinguished names, list or remove store certificates, and save a partner certificate to
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Runtime.InteropServices;


namespace AdeClient
{
    [Guid("E27D6B41-BF51-4c89-BEBC-C1A02CD9C498")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Certificate: ICertificate
    {
        /// <summary>
        /// Set by generateRequest or generateRenewRequest and passed back to enroll.dll by
        /// acceptResponse; it stays empty until a request is made.
        /// </summary>
        private string requestID;

        /// <summary>
        /// These entry points write their result into the caller's StringBuilder, which every
        /// caller here allocates with a capacity of 100000 characters.
        /// </summary>
        [DllImport("enroll.dll", CharSet = CharSet.Unicode, EntryPoint = "newRequest_retval")]
        static extern void newRequest_retval(string name, string uuid, StringBuilder enrollment);

        [DllImport("enroll.dll", CharSet = CharSet.Unicode, EntryPoint = "renewRequest_retval")]
        static extern void renewRequest_retval(string thumbprint, string store, string uuid, StringBuilder enrollment);

        [DllImport("enroll.dll", CharSet = CharSet.Unicode, EntryPoint = "acceptCertificate_retval")]
        static extern void acceptCertificate_retval(string pkcs7, string store, string uuid, StringBuilder serial);

        /// <summary>
        /// Used only by clearStore, to delete a system store after it has been emptied.
        /// </summary>
        [DllImport("CRYPT32", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CertOpenStore(IntPtr storeProvider, Int32 encodingType, IntPtr hcryptProv, Int32 flags, String pvPara);

        public X509Certificate2 certificate;

        public Certificate()
        {
            requestID = "";
        }

        public Certificate(X509Certificate2 cert)
        {
            requestID = "";
            certificate = cert;
        }

        public Certificate(String data)
        {
            requestID = "";
            if (data == null || data == "")
                throw new ArgumentException("Expected base64 encoded certificate");

            // Strips the PEM armor lines so that the base64 body can be decoded;
            // Convert.FromBase64String skips any line breaks left inside.
            data = data.Replace("-----BEGIN CERTIFICATE-----", "");
            data = data.Replace("-----END CERTIFICATE-----", "");

            certificate = new X509Certificate2(Convert.FromBase64String(data));
            
        }

        public Certificate(String data, String password)
        {
            requestID = "";

            if (    data == null
                ||  data == "")
                throw new ArgumentException("Expected base64 encoded PKCS#12 file");

            // The key is imported as exportable and persisted; see importPFX.
            importPFX(Convert.FromBase64String(data), password);
        }

        /// <summary>
        /// Splits both names at commas and compares them as sorted lists, so component order does
        /// not matter but the counts must match. For example, "O=B,CN=A" equals "CN=A,O=B". Each
        /// pair is trimmed before it is compared.
        /// </summary>
        public Boolean compareX500(String DN1, String DN2)
        {
            List<String> DN1l = new List<String>( DN1.Split(",".ToCharArray() ));
            List<String> DN2l = new List<String>( DN2.Split(",".ToCharArray() ));

            DN1l.Sort();
            DN2l.Sort();

            if ( DN1l.Count != DN2l.Count ) return false;
            for ( int i = 0; i < DN1l.Count; i++)
            {
                Diagnostics2.Log.TraceComparison(DN1l[i] + DN2l[i]);
                if (DN1l[i].Trim() != DN2l[i].Trim() ) return false;
            }


            return true;
        }

        public String SerialNumber
        {
            get
            {
                return certificate.SerialNumber;
            }
        }

        public String Subject
        {
            get
            {
                return certificate.Subject;
            }
        }

        public void Select()
        {
            X509Store st = new  X509Store(StoreName.My, StoreLocation.CurrentUser);
            st.Open(OpenFlags.ReadOnly);
            // If the user cancels, the collection is empty and indexing [0] throws;
            // SelectWithParentWindow reports that case as AdeClientException instead.
            certificate =  X509Certificate2UI.SelectFromCollection(st.Certificates, 
                "Wybierz certyfikat", "Dostępne certyfikaty", X509SelectionFlag.SingleSelection)[0];
        

            st.Close();
        }
        
        public void SelectWithParentWindow(IntPtr parent)
        {
 
            X509Store st = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            st.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection sel = X509Certificate2UI.SelectFromCollection(st.Certificates,
                "Wybierz certyfikat", "Dostępne certyfikaty", X509SelectionFlag.SingleSelection, parent);

            // A cancelled dialog yields an empty collection, which is reported here.
            if (sel.Count != 1)
                throw new AdeClientException("Nie wybrano certyfikatu");

            certificate = sel[0];

            st.Close();
        }

        public void DisplayWithParentWindow(IntPtr parent)
        {
            if (certificate == null)
                throw new AdeClientException("Nieprawidłowy certyfikat");
            
            X509Certificate2UI.DisplayCertificate(this.certificate, parent);
        }
        
        /// <summary>
        /// Builds the id from a fixed prefix followed by 16 random hex digits, using a generator
        /// seeded from the current tick count.
        /// </summary>
        private String generateRequestId()
        {
            Random r = new Random((int)DateTime.Now.Ticks);
            String UUID_template = "CDNOptima-";
            String UUID_chars = "0123456789ABCDEF";
            
            for (int i = 0; i < 16; i++)
                UUID_template += UUID_chars[r.Next(16)];

            return UUID_template;
        }

        public String generateRequest(String dn)
        {
            // Each call replaces requestID, so acceptResponse always sends the id of the latest
            // request.
            StringBuilder result = new StringBuilder(100000);
            requestID = generateRequestId();
            newRequest_retval(dn, requestID, result);
            return result.ToString();
        }

        public string generateRenewRequest(ICertificate cert)
        {
            // Musimy dodać certyfikat do magazynu
            X509Store store = new X509Store("optima");
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert.Certificate);
            store.Close();

            StringBuilder result = new StringBuilder(100000);
            requestID = generateRequestId();
            // The renewal call receives the thumbprint and the "optima" store name, so the
            // certificate has to be in that store while the call runs; it is removed again below.
            renewRequest_retval(cert.Certificate.Thumbprint, "optima", requestID, result);

            string cs = result.ToString();

            // Usuwamy certyfikat z magazynu
            store = new X509Store("optima");
            store.Open(OpenFlags.ReadWrite);
            store.Remove(cert.Certificate);
            store.Close();

            return cs;
        }

        public void acceptResponse(String pkcs7)
        {
            StringBuilder result = new StringBuilder(100000);
            acceptCertificate_retval(pkcs7, "optima", requestID, result);
            // The result buffer holds the thumbprint that is looked for among the certificates in
            // the "optima" store.
            String Thumbprint = result.ToString();

            X509Store store = new X509Store("optima");
            store.Open(OpenFlags.ReadOnly);
            certificate = null;
            foreach (X509Certificate2 c in store.Certificates)
            {
                if (c.Thumbprint == Thumbprint)
                {
                    certificate = c;
                }
            }
            store.Close();

            // The store is emptied and deleted only after the matching certificate object has been
            // taken from it; when no match was found, the exception is thrown after this cleanup.
            clearStore("optima");

            if (certificate == null)
                throw new Exception("acceptResponse failed");
        }

        X509Certificate2 ICertificate.Certificate {
            set {
                this.certificate = value;
            }
            get {
                return this.certificate;
            }
        }

        /// <summary>
        /// Wraps every certificate in the named current-user store in a new Certificate; the
        /// resulting array replaces whatever the caller passed in.
        /// </summary>
        public void listCertificates(string storename, ref ICertificate[] certificates)
        {
            List<Certificate> certs = new List<Certificate>();
            X509Store store = new X509Store(storename);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 c in store.Certificates)
            {
                certs.Add(new Certificate(c));
            }
            certificates = certs.ToArray();
        }

        /// <summary>
        /// Parses the E component of the subject as a number; for example, "CN=x, E=12345" gives
        /// 12345. A non-numeric E throws FormatException, and a missing one throws the exception
        /// below.
        /// </summary>
        public long Id 
        {
            get 
            {
                foreach (String f in this.Subject.Split(",".ToCharArray()))
                {
                    String[] p = f.Trim().Split("=".ToCharArray());
                    if (p[0] == "E") return long.Parse(p[1]);
                }
                throw new Exception("Certificate Id is unknown");
            }
        }

        /// <summary>
        /// Joins the lines of a PEM certificate, skipping any line that contains ---, and strips
        /// line breaks. It then stores the DER bytes, re-encoded as base64, under the partner
        /// certificate key. Decoding first means invalid input throws before the configuration
        /// changes.
        /// </summary>
        public void installCertificate(string[] certificate)
        {
            String out_cert = "";
            foreach ( String f in certificate )
                if (!f.Contains("---")) out_cert += f;
            out_cert = out_cert.Replace("\n", "");
            out_cert = out_cert.Replace("\r", "");

            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(out_cert));

            Config conf = new Config();
            conf.SetValue("Communication.PartnerCert:Company", Convert.ToBase64String(cert.RawData));
        }
        
        #region PFX Manipulation

        public void exportPFX(ref byte[] pfx, string password)
        {
            pfx = certificate.Export(X509ContentType.Pfx, password);
        }

        public void importPFX(byte[] pfx, string password)
        {
            certificate = new X509Certificate2();
            // Exportable lets exportPFX and the PFX property write the private key out again;
            // PersistKeySet keeps the key in its container after the object is released.
            certificate.Import(pfx, password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
        }

        /// <summary>
        /// Round-trips the certificate as PKCS#12 protected by an empty password.
        /// </summary>
        public Byte[] PFX
        {
            get
            {
                Byte[] r = null;
                exportPFX(ref r, "");
                return r;
            }
            set
            {
                importPFX(value, "");
            }
        }

        /// <summary>
        /// Removes every certificate from the named current-user store, then calls CertOpenStore
        /// with the delete flag to remove the store itself.
        /// </summary>
        public void clearStore(string store)
        {
            X509Store st = new X509Store(store);
            st.Open(OpenFlags.ReadWrite);
            st.RemoveRange(st.Certificates);
            st.Close();
            CertOpenStore((IntPtr)10, // CERT_STORE_PROV_SYSTEM = 10 <wincrypt.h>
                1, // X509_ASN_ENCODING = 1 <wincrypt.h>
                IntPtr.Zero,
                (1 << 16) | 0x10,  // CERT_SYSTEM_STORE_CURRENT_USER | CERT_STORE_DELETE_FLAG <wincrypt.h>
                store);
 
        #endregion

        }

        public void removeCertificate(ICertificate cert, String store)
        {
            X509Store st = new X509Store(store);
            // OpenExistingOnly makes Open throw when the named store does not exist, instead of
            // creating the store.
            st.Open(OpenFlags.ReadWrite | OpenFlags.OpenExistingOnly);
            st.Remove(cert.Certificate);
            st.Close();
        }
    }
}
