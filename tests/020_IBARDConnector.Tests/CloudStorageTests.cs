/*
 * Exercises CloudStorageService over HttpStandIn, which answers requests by their path, and
 * RSyncExecutor over RSyncStandIn, which records every request it gets in Received. Each test
 * makes its own server inside a using block, so nothing carries over between tests. Only the login
 * test signs on through the SSO factory; the other web tests connect with an existing session. The
 * RSync tests pass Execute a delegate that builds an uploader on the connection it is given, and
 * compare the server's log and stored files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using IBARDConnector.Exceptions;
using IBARDConnector.RSync;
using RSyncLib;
using RSyncLib.DataPackages;
using StandIns;
using Xunit;

namespace IBARDConnector.Tests
{
    /// <summary>
    /// The storage client against local stand-ins: the web services over HTTP and the RSync server
    /// over TCP, on 127.0.0.1.
    /// </summary>
    public class CloudStorageTests
    {
        private static HttpStandIn.Answer Envelope(string parameters, int code = 0)
        {
            // Builds the JSON envelope the service reads, with parameters inserted raw: code 301
            // gives message "m301", which the exception test expects, and "null" becomes a JSON
            // null.
            return new HttpStandIn.Answer("{\"code\":" + code + ",\"message\":\"m" + code + "\",\"params\":" + parameters + "}");
        }

        private static HttpStandIn StorageWebServices()
        {
            return new HttpStandIn(call =>
            {
                switch (call.Path)
                {
                    case "/ws/rid": return Envelope("{\"rid\":\"R-1\"}");
                    case "/ws/login": return Envelope("{\"sessionId\":\"S-1\"}");
                    case "/ws/files/5/children":
                        return Envelope("{\"parentName\":\"Docs\",\"parentId\":5,\"totalCount\":1," +
                                        "\"files\":[{\"fileId\":9,\"name\":\"report.pdf\",\"folder\":false,\"size\":3}]}");
                    // Folder 6 answers with code 301 and no parameters, so the listing turns that
                    // code into an exception.
                    case "/ws/files/6/children": return Envelope("null", 301);
                    case "/ws/shared/by-me/9": return Envelope("{\"fileShares\":{\"fileId\":9,\"link\":{\"sharedId\":4}}}");
                    // The sharedId 4 in the share answer above is the id in this path; its code
                    // 301 is what the unshare test expects to surface.
                    case "/ws/shared/by-me/by-link/4": return Envelope("null", 301);
                    case "/dl/files/9":
                        var file = new HttpStandIn.Answer(null) { Bytes = new byte[] { 1, 2, 3 } };
                        // The filename is quoted in the header, so the download test trims quotes
                        // from ElementName.
                        file.Headers["Content-Disposition"] = "attachment; filename=\"report.pdf\"";
                        return file;
                    // Any path not listed answers 404 with an empty object.
                    default: return new HttpStandIn.Answer("{}", 404);
                }
            });
        }

        private static CloudStorageService Service(HttpStandIn web, StandInSSOFactory sso = null)
        {
            // "ibard-tst" is the name the SSO calls in the login test are recorded with.
            return new CloudStorageService(sso ?? new StandInSSOFactory(web.Port, 1), "ibard-tst", IBARDService.IBARDEnvironment.Tst);
        }

        private static RSyncExecutor RSync(RSyncStandIn server, SessionSource sessions)
        {
            // An address list that points the executor at the local RSync server's port.
            List<AddresingService> address = StandInSSOFactory.Address("tcp", server.Port, "");
            return new RSyncExecutor(address, false, sessions, IBARDService.IBARDEnvironment.Tst);
        }

        [Fact]
        public void Login_takes_a_rid_signs_on_and_opens_a_session_with_the_ticket()
        {
            using (var web = StorageWebServices())
            {
                var sso = new StandInSSOFactory(web.Port, 1);
                Service(web, sso).Connect("jan", "secret".ToCharArray());

                // Order matters: the rid is fetched from the web services before the SSO login,
                // which receives it as R-1.
                Assert.Equal(new[] { "ga ibard-tst", "addresses ibard-tst", "login jan R-1" }, sso.Calls);
                HttpStandIn.Call login = web.Calls.Single(c => c.Path == "/ws/login");
                Assert.Equal("TGT-1", login.Query["tgt"]);
                Assert.Equal("R-1", login.Query["rid"]);
            }
        }

        [Fact]
        public void Files_of_a_folder_are_listed()
        {
            using (var web = StorageWebServices())
            {
                var service = Service(web);
                // Connects from an existing session, so no login request is sent.
                service.Connect(new SessionSource("none", "S-1"));

                var list = service.GetFiles(5, 0, 10);

                Assert.Equal("Docs", list.Parent);
                Assert.Equal("report.pdf", Assert.Single(list.Files).Name);
                Assert.Equal(9, list.Files[0].Id);
                // The last call is the listing, and the third argument of GetFiles is sent as its
                // limit.
                Assert.Equal("10", web.Calls.Last().Query["limit"]);
            }
        }

        [Fact]
        public void Service_code_in_the_answer_becomes_its_exception()
        {
            using (var web = StorageWebServices())
            {
                var service = Service(web);
                service.Connect(new SessionSource("none", "S-1"));

                var ex = Assert.Throws<ServiceSuspendedException>(() => service.GetFiles(6));
                Assert.Equal("m301", ex.Message);
            }
        }

        [Fact]
        public void Service_code_in_the_answer_to_an_unshare_becomes_its_exception()
        {
            using (var web = StorageWebServices())
            {
                var service = Service(web);
                service.Connect(new SessionSource("none", "S-1"));

                Assert.Throws<ServiceSuspendedException>(() => service.UnshareFileOutside(9));
                Assert.Equal("DELETE", web.Calls.Last().Method);
            }
        }

        [Fact]
        public void File_is_downloaded_with_its_name()
        {
            using (var web = StorageWebServices())
            {
                var service = Service(web);
                service.Connect(new SessionSource("none", "S-1"));

                var download = service.DownloadElement(9);

                Assert.Equal("report.pdf", download.ElementName.Trim('"'));
                var content = new MemoryStream();
                download.Stream.CopyTo(content);
                Assert.Equal(new byte[] { 1, 2, 3 }, content.ToArray());
            }
        }

        [Fact]
        public void New_file_is_uploaded_whole_and_gets_the_servers_id()
        {
            using (var server = new RSyncStandIn())
            {
                byte[] data = Encoding.ASCII.GetBytes("first version of the file");

                // Execute returns whatever the delegate returns, here the id the server gave the
                // new file, 100.
                long id = RSync(server, new SessionSource("S-1")).Execute(pos =>
                {
                    var uploader = new FileUploader(pos, "notes.txt", 5, new StreamSource(data));
                    uploader.UploadFile();
                    return uploader.FileId;
                });

                Assert.Null(server.Fault);
                Assert.Equal(100, id);
                Assert.Equal(data, server.Files[100]);
                // The log opens with a version line and a session line, then the add, then one
                // write of the whole file.
                Assert.Equal(new[] { "version 9", "session S-1", "add notes.txt to 5", "write " + data.Length }, server.Received);
            }
        }

        [Fact]
        public void Overwrite_sends_only_the_bytes_the_server_lacks()
        {
            using (var server = new RSyncStandIn())
            {
                server.Files[7] = Encoding.ASCII.GetBytes("AAAABBBBCCCCDDDD");
                // Two bytes, xy, are inserted after the first eight bytes of the stored sixteen.
                byte[] changed = Encoding.ASCII.GetBytes("AAAABBBBxyCCCCDDDD");

                RSync(server, new SessionSource("S-1")).Execute(pos =>
                    new FileOverwriter(pos, 7, new StreamSource(changed)).UploadFile());

                Assert.Null(server.Fault);
                Assert.Equal(changed, server.Files[7]);
                // Skip(2) drops the version and session lines. Read as four-byte blocks, blocks
                // 0-1 (AAAABBBB) are copied, the 2 inserted bytes are written, and blocks 2-3
                // (CCCCDDDD) are copied.
                Assert.Equal(new[] { "overwrite 7", "copy 0-1", "write 2", "copy 2-3" }, server.Received.Skip(2));
            }
        }

        [Fact]
        public void Refused_session_is_renewed_once_and_the_connection_retried()
        {
            using (var server = new RSyncStandIn())
            {
                // The first session id is refused; one renewal moves to the second, and the upload
                // then lands as file 100.
                var sessions = new SessionSource("S-old", "S-1");

                RSync(server, sessions).Execute(pos =>
                    new FileUploader(pos, "a.txt", 5, new StreamSource(new byte[] { 42 })).UploadFile());

                Assert.Equal(1, sessions.Renewals);
                Assert.Equal(new byte[] { 42 }, server.Files[100]);
            }
        }

        [Fact]
        public void Error_package_from_the_server_becomes_the_connector_exception()
        {
            using (var server = new RSyncStandIn())
            {
                // The task is answered with this error package, so its NotEnoughSpace code picks
                // the exception type, and its text, not "e-2", becomes the message.
                server.AnswerToTask = new ErrorPackage(ErrorPackages.ErrorCode.NotEnoughSpace, "e-2", "quota exceeded");

                var ex = Assert.Throws<NotEnoughSpaceException>(() => RSync(server, new SessionSource("S-1")).Execute(pos =>
                    new FileUploader(pos, "big.bin", 5, new StreamSource(new byte[10])).UploadFile()));

                Assert.Equal("quota exceeded", ex.Message);
            }
        }

        [Fact]
        public void File_source_releases_its_file_when_disposed()
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            var source = new StreamSource(path);
            // Read returns the number of bytes actually read: 3 from a 3-byte file, though 8 were
            // asked for.
            Assert.Equal(3, source.Read(new byte[8], 0, 8));

            source.Dispose();

            // Opening without sharing fails while the source still holds the file.
            using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            File.Delete(path);
        }
    }
}
