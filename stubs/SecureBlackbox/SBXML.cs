// Stands in for SecureBlackbox's XML signing units (SBXMLCore, SBXMLDefs, SBXMLSec, SBXMLSig, SBXMLAdESIntf): the types
// 012's FileDigitalSign sets up. Signing stands behind SBUtils.__Global.SetLicenseKey, which this stand-in refuses, and no
// XML signing engine is here: the operations throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using SBCustomCertStorage;
using SBX509;

namespace SBXMLCore
{
    public class TElXMLDOMDocument : IDisposable
    {
        public void SaveToFile(string path)
        {
            throw new NotSupportedException("No XML signing engine in this build.");
        }

        public void Dispose()
        {
        }
    }
}

namespace SBXMLDefs
{
}

namespace SBXMLSig
{
}

namespace SBXMLAdESIntf
{
    public class TElXAdESSigner : IDisposable
    {
        public TElCustomCertStorage SigningCertificates { get; set; }

        public int XAdESVersion { get; set; }

        public void Generate(int form)
        {
            throw new NotSupportedException("No XML signing engine in this build.");
        }

        public void Dispose()
        {
        }
    }
}

namespace SBXMLSec
{
    public class TElXMLReference : IDisposable
    {
        public int DigestMethod { get; set; }

        public string URI { get; set; }

        public Stream URIStream { get; set; }

        public void Dispose()
        {
        }
    }

    public class TElXMLReferenceList : List<TElXMLReference>
    {
    }

    public class TElXMLKeyInfoX509Data : IDisposable
    {
        /// <summary>
        /// The ownCertificate flag is ignored here and Certificate is a plain property. In
        /// SecureBlackbox that flag decides whether the key data takes ownership of the certificate
        /// it is given.
        /// </summary>
        public TElXMLKeyInfoX509Data(bool ownCertificate)
        {
        }

        public TElX509Certificate Certificate { get; set; }

        public void Dispose()
        {
        }
    }

    public class TElXMLSigner : IDisposable
    {
        private readonly TElXMLReferenceList m_References = new TElXMLReferenceList();

        public TElXMLSigner(object owner)
        {
        }

        public SBXMLAdESIntf.TElXAdESSigner XAdESProcessor { get; set; }

        public int SignatureType { get; set; }

        public int CanonicalizationMethod { get; set; }

        public int SignatureMethodType { get; set; }

        public int SignatureMethod { get; set; }

        public TElXMLReferenceList References
        {
            get { return m_References; }
        }

        public TElXMLKeyInfoX509Data KeyData { get; set; }

        public void UpdateReferencesDigest()
        {
            throw new NotSupportedException("No XML signing engine in this build.");
        }

        public void GenerateSignature()
        {
            throw new NotSupportedException("No XML signing engine in this build.");
        }

        public SBXMLCore.TElXMLDOMDocument SaveDetached()
        {
            throw new NotSupportedException("No XML signing engine in this build.");
        }

        public void Dispose()
        {
        }
    }
}
