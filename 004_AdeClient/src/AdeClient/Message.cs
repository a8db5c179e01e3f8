/*
 * Builds and reads encrypted accounting messages. For sending, AccountingData stores raw data in a
 * SignedAccountingData, and the XML getter writes a Message element holding the signed,
 * zip-compressed data, statistics and payable documents. It then encrypts the AccountingData
 * element for every encryption certificate. For receiving, the XML setter loads the text into
 * innerXml and drops the parsed objects. The AccountingData and Statistics getters then rebuild
 * them lazily, decrypting with the SignatureCertificate's private key. SignatureCertificate must
 * therefore be set before XML is read and before received data is decrypted.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using Accounting;
using Serialization;

namespace AdeClient
{
  [ClassInterface(ClassInterfaceType.None), Guid("7D815F02-0B65-4a3c-8112-AD2CA51AFB9D"), ComVisible(true)]
  public class Message : IMessage
  {
    private int nDestinationDivision;
    private int nDestinationAccount;
    /// <summary>
    /// This is null after the XML setter, meaning the data must still be decrypted from innerXml.
    /// </summary>
    private SignedAccountingData accData;
    private IMessageStatistics statistics;
    private IPayableDocs payableDocs;
    /// <summary>
    /// innerXml holds received text, while outerXml caches the plaintext document built for sending
    /// before encryption.
    /// </summary>
    private XmlDocument innerXml = null;
    private XmlDocument outerXml = null;
    private ICertificate nSigningCert;
    private ICertificate[] nEncryptionCerts;
    private int nDestination;
    private DestinationTypeEnum nDestinationType;

    public void WriteXml(System.Xml.XmlNode node)
    {
      // The Message element can be written to a document or appended under any element of one.
      XmlElement _element = ((node.NodeType == XmlNodeType.Document ? (XmlDocument)node : node.OwnerDocument)).CreateElement("Message");

      node.AppendChild(_element);

      // The signing certificate is applied just before writing, so a null SignatureCertificate
      // throws here.
      accData.SetSigningCertificate(this.SignatureCertificate.Certificate);
      accData.WriteXml(_element);
      Statistics.WriteXml(_element);
      payableDocs.WriteXML(_element);
    }

    public IMessageStatistics Statistics
    {
      get
      {
        // Statistics are null only after the XML setter. They are read from
        // /Message/StatisticalData, which Encrypt leaves unencrypted, so no decryption is needed.
        if (statistics == null)
        {
          statistics = new MessageStatistics();

          XmlNode _node = innerXml.SelectSingleNode("Message");
          statistics.ReadXml(_node.SelectSingleNode("StatisticalData"));
        }

        return statistics;
      }
      set
      {
        statistics = value;
        outerXml = null;
      }
    }

    public IPayableDocs Payment
    {
      set { payableDocs = value; }
    }


    public int DestinationDivision
    {
      get { return nDestinationDivision; }
      set { nDestinationDivision = value; }
    }

    public int DestinationAccount
    {
      get { return nDestinationAccount; }
      set { nDestinationAccount = value; }
    }

    public Message()
    {
      // -1 marks destinations that have not been set.
      nDestinationDivision = -1;
      nDestinationAccount = -1;
      nDestination = -1;
      accData = new SignedAccountingData();
      statistics = new MessageStatistics();
      payableDocs = new PayableDocs();
    }

    void EnsureAccountingData()
    {
      // Decryption replaces the EncryptedData element in innerXml with the plain AccountingData
      // element, which is then parsed. Because accData becomes non-null, this happens only once
      // per received text.
      if (accData == null)
      {
        XMLDecryptDecrypt(innerXml);

        accData = new SignedAccountingData();
        accData.ReadXml(innerXml.SelectSingleNode("/Message/AccountingData"));
      }
    }

    public string AccountingData
    {
      get
      {
        EnsureAccountingData();
        return accData.GetRawData();
      }
      set
      {
        EnsureAccountingData();
        // A received message is decrypted and parsed first, and its data is then overwritten.
        accData.SetRawData(value);
        outerXml = null;
      }
    }

    void EnsureOuterXml()
    {
      if (outerXml == null)
      {
        EnsureAccountingData();
        outerXml = new XmlDocument();
        accData.SetCompressionType(CompressionType.Zip);
        WriteXml(outerXml);
      }
    }

    public string XML
    {
      get
      {
        EnsureOuterXml();
        // Each read encrypts the cached document again with a new random AES key, so two reads
        // give different ciphertext.
        return Encrypt("AccountingData");
      }
      set
      {
        // Loading new text drops every object parsed from earlier text and the cached outgoing
        // document.
        innerXml = new XmlDocument();
        innerXml.LoadXml(value);
        accData = null;
        statistics = null;
        outerXml = null;
      }
    }

    //-----------------------------
    // Decrypt Document Element
    //-----------------------------

    private void XMLDecryptDecrypt(XmlDocument Doc)
    {
      if (Doc == null)
        throw new ArgumentNullException("Doc");

      // Create a new EncryptedXml instance.
      EncryptedXml exml = new EncryptedXml(Doc);

      // Added the nodes to the EncryptedXml instance.
      XmlNamespaceManager nsMgr = new XmlNamespaceManager(Doc.NameTable);

      nsMgr.AddNamespace("enc", EncryptedXml.XmlEncNamespaceUrl);
      nsMgr.AddNamespace("sig", SignedXml.XmlDsigNamespaceUrl);

      //Create the EncryptedData Element from Doc
      EncryptedData _eData = new EncryptedData();
      // The encrypted element must sit directly under the Message root.
      XmlElement _docElement = (XmlElement)Doc.SelectSingleNode("/Message/enc:EncryptedData", nsMgr);
      _eData.LoadXml(_docElement);

      //get a decryption key from KeyInfo element
      byte[] _rgbKey = null;

      // The code looks for an encrypted key whose certificate has the same Subject as the signing
      // certificate. It unwraps that key with the RSA private key using PKCS#1 v1.5 (false means
      // no OAEP). If several keys match, the last one wins; if none match, _rgbKey stays null.
      foreach (KeyInfoClause _clause in _eData.KeyInfo)
      {
        if (_clause.GetType() == typeof(KeyInfoEncryptedKey))
        {
          EncryptedKey _ekey = ((KeyInfoEncryptedKey)_clause).EncryptedKey;

          foreach (KeyInfoClause _clause2 in _ekey.KeyInfo)
          {
            if (_clause2.GetType() == typeof(KeyInfoX509Data))
            {
              foreach (object obj in ((KeyInfoX509Data)_clause2).Certificates)
              {
                if (obj.GetType() == typeof(X509Certificate2) &&
                  ((X509Certificate2)obj).Subject == nSigningCert.Certificate.Subject)
                {
                  try
                  {
                    _rgbKey = EncryptedXml.DecryptKey(_ekey.CipherData.CipherValue, nSigningCert.Certificate.GetRSAPrivateKey(), false);
                  }
                  catch (CryptographicException)
                  {
                    // A key that cannot be unwrapped is reported to the user as
                    // AdeClientException.
                    throw new AdeClientException("Wiadomość została zaszyfrowana innym kluczem niż aktualnie posiadany. Usuń oczekujące paczki i wyślij je ponownie.");
                  }
                }
              }
            }
          }


        }
      }

      // Only AES-256 content encryption is accepted. The check runs after the key search.
      if (_eData.EncryptionMethod.KeyAlgorithm != EncryptedXml.XmlEncAES256Url)
        throw new Exception("WrongEncryptionMethod");

      //create Rijndael mtd
      RijndaelManaged _mtd = new RijndaelManaged();

      _mtd.Key = _rgbKey;

      //then decrypt Document
      byte[] docData = exml.DecryptData(_eData, _mtd);
      // The decrypted bytes replace the EncryptedData element in Doc itself.
      exml.ReplaceData(_docElement, docData);
    }

    //-----------------------------
    // Encrypt Document Element
    //-----------------------------

    private string Encrypt(String ElementToEncrypt)
    {
      if (outerXml == null)
        throw new ArgumentNullException("Doc");

      if (ElementToEncrypt == null)
        throw new ArgumentNullException("ElementToEncrypt");

      if (nEncryptionCerts == null || nEncryptionCerts.Length == 0)
        throw new ArgumentNullException("encryptionCertificates");

      // Encryption works on a clone, so the cached outerXml stays plaintext for later reads.
      XmlDocument _doc = (XmlDocument)outerXml.Clone();

      // The first element with this tag anywhere in the document is encrypted.
      XmlElement _element = _doc.GetElementsByTagName(ElementToEncrypt)[0] as XmlElement;

      if (_element == null)
        throw new XmlException("The specified element was not found");

      RijndaelManaged _mtd = new RijndaelManaged();

      // Setting a 256-bit key size generates a fresh random key for this call.
      _mtd.KeySize = 256;

      EncryptedXml _xml = new EncryptedXml();

      EncryptedData _eData = new EncryptedData();
      // False encrypts the whole element and not just its content, which matches the
      // XmlEncElementUrl type set below.
      _eData.CipherData.CipherValue = _xml.EncryptData(_element, _mtd, false);

      _eData.EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url);
      _eData.Type = EncryptedXml.XmlEncElementUrl;

      // Each recipient certificate gets its own wrapped copy of the same AES key, so any one of
      // them can decrypt.
      foreach (ICertificate certificate in nEncryptionCerts)
      {
        AddEncryptionCert(_eData, certificate.Certificate, _mtd);
      }
      
      EncryptedXml.ReplaceElement(_element, _eData, false);
    
      return _doc.OuterXml;
    }

    private void AddEncryptionCert(EncryptedData eData, X509Certificate2 certificate, SymmetricAlgorithm symmetricAlgorithm)
    {
      EncryptedKey _encKey = new EncryptedKey();

      // PKCS#1 v1.5 key transport matches the false flag passed to DecryptKey when receiving.
      _encKey.EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncRSA15Url);

      //Podpinanie informacji o certyfikacie
      KeyInfoX509Data _keyInfo = new KeyInfoX509Data(certificate, X509IncludeOption.EndCertOnly);

      _encKey.KeyInfo.AddClause(_keyInfo);

      //podpinanie zaszyfrowanego klucza szyfrowania
      _encKey.CipherData.CipherValue = EncryptedXml.EncryptKey(symmetricAlgorithm.Key, (RSA)certificate.PublicKey.Key, false);


      eData.KeyInfo.AddClause(new KeyInfoEncryptedKey(_encKey));
    }

    public ICertificate SignatureCertificate
    {
      get { return nSigningCert; }
      set { nSigningCert = value; }
    }

    public ICertificate[] EncryptionCertificates
    {
      get { return nEncryptionCerts; }
      set { nEncryptionCerts = value; }
    }

    public int Destination
    {
      get { return nDestination; }
      set { nDestination = value; }
    }

    public DestinationTypeEnum DestinationType
    {
      get { return nDestinationType; }
      set { nDestinationType = value; }
    }

    public string DestinationAddress
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    public void ShowDocument()
    {
    }
  }
}
