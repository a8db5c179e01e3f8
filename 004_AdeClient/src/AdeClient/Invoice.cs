/*
 * Builds and reads an XML-signed e-invoice. Setting AccountingData loads a file as base64, or
 * stores the text itself when it cannot be opened as a file. The XML getter lazily signs that
 * content with the signing certificate and caches the result. When signed XML is supplied instead,
 * the AccountingData and SignatureCertificate getters call ReadSignedDocument, which checks the
 * certificate chain, the signature and the reference list. It keeps the certificate only if all
 * three pass. Any setter that changes content or certificate clears the cached XML so it is
 * rebuilt. ShowDocument renders the data to a temporary HTML file with an embedded XSL transform.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;

namespace AdeClient
{
  [ClassInterface(ClassInterfaceType.None), Guid("C8058D30-F8AA-4a09-995C-CE31B49059B0"), ComVisible(true)]
  public class Invoice : IMessage
  {
    /// <summary>
    /// CreateSignedDocument writes these statistics into the signed document. The getter is
    /// unsupported, so they can only be replaced.
    /// </summary>
    private IMessageStatistics m_statistics;

    private string nAccountingData;
    /// <summary>
    /// Null means the signed form must be rebuilt on the next XML read.
    /// </summary>
    private string nXML = null;
    private X509Certificate2 nSigningCert;
    private int nDestination;
    private string nDestinationAddress;
    private DestinationTypeEnum nDestinationType;

    public IPayableDocs Payment
    {
      set { throw new NotSupportedException(); }
    }

    public IMessageStatistics Statistics
    {
      get { throw new NotSupportedException(); }
      set
      {
        m_statistics = value;
        nXML = null;
      }
    }

    public string AccountingData
    {
      get
      {
        // This is null only after the XML setter ran. ReadSignedDocument then stores the whole
        // signed XML text here, so the getter returns that text rather than the original content.
        if (nAccountingData == null)
          ReadSignedDocument();

        return nAccountingData;
      }
      set
      {
        try
        {
          // The value is first tried as a file path, and the file's bytes become base64, so a
          // 3-byte file gives 4 characters. Any failure to open or read it, such as a missing
          // file, falls through to the catch, which keeps the value as literal content.
          using (FileStream _main = new FileStream(value, FileMode.Open, FileAccess.Read))
          {
            byte[] _bytes = new byte[_main.Length];
            _main.Read(_bytes, 0, (int)_main.Length);
            this.nAccountingData = Convert.ToBase64String(_bytes);
          }
        }
        catch
        {
          this.nAccountingData = value;
        }

        // The content changed, so the cached signed XML is dropped.
        nXML = null;
      }
    }

    public string XML
    {
      get
      {
        if (nXML == null)
        {
          nXML = CreateSignedDocument().OuterXml;
        }

        return nXML;
      }
      set
      {
        // Accounting data is cleared so the getters know they must parse and verify this XML.
        nXML = value;
        nAccountingData = null;
      }
    }

    //Create Document
    private XmlDocument CreateSignedDocument()
    {
      // Signing needs a certificate with a private key, so XML cannot be read until
      // SignatureCertificate is set.
      if (nSigningCert == null)
      {
        throw new ArgumentNullException("signingCert == null");
      }


      bool isBase64 = false;

      XmlDocument _document = new XmlDocument();

      try
      {
        // Content that is not XML, such as the base64 produced by the file-path setter, makes
        // LoadXml throw. A file that held XML is base64-encoded at that point too, so it also
        // takes the base64 route.
        _document.LoadXml(nAccountingData);
      }
      catch (XmlException)
      {
        // An empty root is used so the signature and statistics still have a parent element.
        _document.LoadXml("<Document/>");
        isBase64 = true;
      }

      List<Reference> refs = new List<Reference>();

      // Each Document/Invoice gets an id built from its Invoice-Header/GUID text, so GUID abc
      // gives id Invoice-abc and reference #Invoice-abc. An invoice without that GUID node makes
      // SelectSingleNode return null and the access throws.
      foreach (XmlNode node in _document.SelectNodes("Document/Invoice"))
      {
        XmlAttribute _attr = _document.CreateAttribute("id");
        _attr.Value = "Invoice-" + node.SelectSingleNode("Invoice-Header/GUID").InnerText;

        node.Attributes.Append(_attr);

        refs.Add(new Reference("#" + _attr.Value));
      }

      // Base64 content is signed as a detached reference over the decoded bytes, named
      // faktura.pdf. The bytes themselves are not embedded in the document.
      if (isBase64)
      {
        Stream _pdfStream = null;

        try
        {
          _pdfStream = new MemoryStream(Convert.FromBase64String(nAccountingData));
        }
        catch { }

        // The stream stays null only when the text was not valid base64.
        if (_pdfStream == null)
        {
          throw new AdeClientException("Nie można załadować zewnętrznej referencji.");
        }

        Reference _pdfRef = new Reference(_pdfStream);

        _pdfRef.Uri = "faktura.pdf";
        refs.Add(_pdfRef);
      }

      SignedXml _signed = new SignedXml(_document);
      _signed.SigningKey = nSigningCert.PrivateKey;

      foreach (Reference _ref in refs)
      {
        _signed.AddReference(_ref);
      }

      KeyInfo _keyInfo = new KeyInfo();
      _keyInfo.AddClause(new KeyInfoX509Data(nSigningCert));
      _signed.KeyInfo = _keyInfo;

      _signed.ComputeSignature();

      XmlElement _signature = _signed.GetXml();

      // The signature goes inside the root element, and the statistics are written after the
      // signature was computed.
      _document.DocumentElement.AppendChild(_document.ImportNode(_signature, true));

      m_statistics.WriteXml(_document.DocumentElement);

      return _document;
    }

    private void ReadSignedDocument()
    {
      XmlDocument _document = new XmlDocument();
      // The first Signature element found anywhere in the document is the one verified.
      _document.LoadXml(nXML);

      SignedXml _signed = new SignedXml(_document);
      XmlNodeList _list = _document.GetElementsByTagName("Signature");

      _signed.LoadXml((XmlElement)_list[0]);

      string _keyInfo1 = _signed.Signature.KeyInfo.GetXml().FirstChild.Name;
      string _keyInfo2 = _signed.Signature.KeyInfo.GetXml().InnerText;

      // The verification certificate is built from the ASCII bytes of the KeyInfo element's text
      // content.
      X509Certificate2 _verCert = new X509Certificate2(System.Text.Encoding.ASCII.GetBytes(_keyInfo2));

      X509Chain _certChain = new X509Chain();

      _certChain.ChainPolicy = new X509ChainPolicy();
      // The chain is built without revocation lookups.
      _certChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;

      bool _verChain = _certChain.Build(_verCert);

      bool _verSignature;
      try
      {
        // Passing true checks only the signature value against this certificate, since the chain
        // is judged separately above. A CryptographicException counts as a failed check.
        _verSignature = _signed.CheckSignature(_verCert, true);
      }
      catch (System.Security.Cryptography.CryptographicException)
      {
        _verSignature = false;
      }

      // This rebuilds the reference URIs that CreateSignedDocument would produce: one #id per
      // invoice in document order, or faktura.pdf when there are no invoices.
      List<string> _r1 = new List<string>();
      foreach(XmlNode _n in _document.SelectNodes("Document/Invoice"))
      {
         _r1.Add("#" + _n.Attributes["id"].Value);
      }
      if (_r1.Count == 0)
      {
        _r1.Add("faktura.pdf");
      }

      List<string> _r2 = new List<string>();
      foreach (Reference _r in _signed.Signature.SignedInfo.References)
      {
        _r2.Add(_r.Uri);
      }

      // Lists must match in count and order. For example, expected [#Invoice-a, #Invoice-b]
      // against signed [#Invoice-b, #Invoice-a] fails.
      bool _verResults = _r1.Count == _r2.Count;
      for(int i = 0; (_r1.Count == _r2.Count && i < _r2.Count); i++)
      {
        if(_r1[i] != _r2[i])
        {
          _verResults = false;
        }
      }

      // The certificate is kept only when the chain, signature and references all pass. Otherwise
      // it is null, and SignatureCertificate wraps that null.
      if(_verChain == true && _verSignature == true && _verResults == true)
      {
        nSigningCert = _verCert;
      }
      else
      {
        nSigningCert = null;
      }

      // Setting the accounting data marks this XML as verified, so later getter calls skip
      // ReadSignedDocument.
      nAccountingData = nXML;
    }

    //Signature certificate
    public ICertificate SignatureCertificate
    {
      get
      {
        // Verification runs only for XML that was set and has not yet been checked.
        if (nXML != null && nAccountingData == null)
        {
          ReadSignedDocument();
        }
        return new Certificate(nSigningCert);
      }
      set
      {
        // A new certificate invalidates the cached signature.
        nSigningCert = value.Certificate;
        nXML = null;
      }
    }

    public ICertificate[] EncryptionCertificates
    {
      get { throw new NotSupportedException(); }
      // Assigned certificates are ignored, and the getter is unsupported.
      set { }
    }

    public int Destination
    {
      get { return nDestination; }
      set { nDestination = value; }
    }

    public string DestinationAddress
    {
      get { return nDestinationAddress; }
      set { nDestinationAddress = value; }
    }

    public DestinationTypeEnum DestinationType
    {
      get { return nDestinationType; }
      set { nDestinationType = value; }
    }

    //Wyświetlanie faktury
    public void ShowDocument()
    {
      Stream _transformStream = null;
      XmlTextReader _xslReader = null;
      XPathDocument _xmlDoc = null;
      XmlTextWriter _xmlWriter = null;

      // A random file name in the user's temp folder keeps repeated views from colliding.
      string _fileTemp = Path.GetTempPath() + Path.GetRandomFileName() + ".html";

      _transformStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdeClient.Resources.e-faktura.xsl");

      if (_transformStream == null)
      {
        throw new Exception("Błąd dostępu do transformaty");
      }

      XmlTextReader _docReader = new XmlTextReader(new StringReader(AccountingData));
      // With no resolver, the reader resolves no external entities or DTDs in the accounting data.
      _docReader.XmlResolver = null;

      _xslReader = new XmlTextReader(new StreamReader(_transformStream));
      _xmlDoc = new XPathDocument(_docReader);
      _xmlWriter = new XmlTextWriter(_fileTemp, System.Text.Encoding.UTF8);

      XslTransform _transform = new XslTransform();
      _transform.Load(_xslReader, null);

      _transform.Transform(_xmlDoc, null, _xmlWriter);
      // The writer is closed before the file is opened, so the HTML is fully written.
      _xmlWriter.Close();

      // The file is opened on a separate thread, so ShowDocument returns without waiting for it to
      // open.
      Thread _t = new Thread(new ParameterizedThreadStart(showResults));
      _t.Start(_fileTemp);
    }

    public static void showResults(Object sFileTemp)
    {
      // The file URI is passed to the shell, which opens it with the program associated with .html
      // files.
      Process.Start("file:\\" + sFileTemp.ToString());
    }

    //Konstruktor
    public Invoice()
    {
      // A new invoice has empty content, fresh statistics and no signing certificate.
      m_statistics = new MessageStatistics();
      nAccountingData = "";
    }
  }
}
