/*
 * Signs a KSeF authentication XML on the remote desktop client. The XML is written to a local temp
 * file and copied to the client. It is signed there with the given certificate thumbprint, and the
 * result is copied back. Both local and remote temp files are then deleted, and the signed text is
 * returned as an already completed task.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Optima.Common.Helpers;
using Optima.Core.KSeF.Authentication;
using RDPFileLib;

namespace Optima.Common.Logic.Asp;

public class RdpKsefAuthorization : IKsefAuthenticationXmlSigner
{
    public Task<string> SignXml(XDocument xmlAuthXml, string certificateThumbprint)
    {
        var guid = Guid.NewGuid().ToString();
        // The "_s" suffix keeps the signed file's name distinct from the input file's name in the
        // same folders.
        var guid2 = guid + "_s";

        var tempDir = PathHelper.GetTempPathWithCreateIfDoesNotExist();
        var xml = Path.Combine(tempDir, guid);
        var signedXml = Path.Combine(tempDir, guid2);

        using (var xtw = new XmlTextWriter(xml, new UTF8Encoding(false))) // Plik bez BOM
        {
            xmlAuthXml.WriteTo(xtw);
            xtw.Close();
        }

        var r = new RDPFile();
        var tempPath = r.GetTempPath();
        // The "_remote" suffix is added to the names used in the client's temp folder.
        var remoteXml = Path.Combine(tempPath, guid) + "_remote";
        var remoteSignedXml = Path.Combine(tempPath, guid2) + "_remote";

        r.SaveFileToRemoteClient(remoteXml, xml);
        r.AuthorizeKSeF(remoteXml, remoteSignedXml, certificateThumbprint);
        r.UploadFileFromRemoteClient(remoteSignedXml, signedXml);
        r.DeleteFile(remoteXml);
        r.DeleteFile(remoteSignedXml);

        // The signed text is read before the local files are deleted.
        var signedResult = File.ReadAllText(signedXml);
        File.Delete(xml);
        File.Delete(signedXml);
        return Task.FromResult(signedResult);
    }
}
