using System;
using System.IO;
using System.Threading;
using RDPFileLib;
using Xunit;

namespace RDPFileLib.Tests
{
    /// <summary>RDPFile in a local session: the client is this machine.</summary>
    public class RDPFileTests : IDisposable
    {
        private readonly string work = Path.Combine(Path.GetTempPath(), "rdpfile-" + Guid.NewGuid().ToString("N"));

        public RDPFileTests()
        {
            Directory.CreateDirectory(work);
        }

        public void Dispose()
        {
            Directory.Delete(work, true);
        }

        [Fact]
        public void File_sent_to_the_client_temp_folder_is_run_there_with_the_given_program()
        {
            // as WykonywaczWydrukuDedykowany_XML does: send the result to the client, then open it with Program_Run
            string marker = Path.Combine(work, "ran.txt");
            string localFile = Path.Combine(work, "report.sh");
            File.WriteAllText(localFile, "echo printed > '" + marker + "'\n");

            var rdp = new RDPFile();
            string clientFile = Path.Combine(rdp.GetTempPath(), Guid.NewGuid().ToString("N") + ".sh");
            try
            {
                rdp.SaveFileToRemoteClient(clientFile, localFile);
                Assert.True(rdp.FileExist(clientFile));
                rdp.ExecuteFile(clientFile, "/bin/sh");

                for (int i = 0; i < 100 && !File.Exists(marker); i++)
                    Thread.Sleep(100);
                Assert.Equal("printed", File.ReadAllText(marker).Trim());
            }
            finally
            {
                rdp.DeleteFile(clientFile);
            }
        }

        [Fact]
        public void Temp_copy_on_the_client_gets_a_new_name_and_comes_back_unchanged()
        {
            // as CDCService and SavePaymentsToXml do: request to the client's temp folder, answer back
            string request = Path.Combine(work, "request.xml");
            File.WriteAllText(request, "<Operation/>");
            var rdp = new RDPFile();

            string onClient;
            rdp.SaveTempFileToRemoteClient(out onClient, request);
            string back = Path.Combine(work, "back.xml");
            rdp.UploadFileFromRemoteClient(onClient, back);
            rdp.DeleteFile(onClient);

            Assert.NotEqual(request, onClient);
            Assert.Equal(Path.GetFullPath(rdp.GetTempPath()), Path.GetFullPath(Path.GetDirectoryName(onClient) + Path.DirectorySeparatorChar));
            Assert.Equal("<Operation/>", File.ReadAllText(back));
            Assert.False(rdp.FileExist(onClient));
        }

        [Fact]
        public void Deleting_a_file_the_client_does_not_have_is_no_error()
        {
            // CDCService deletes an answer file that may not exist yet (or an empty name) after a failed call
            var rdp = new RDPFile();
            rdp.DeleteFile(Path.Combine(work, "missing.xml"));
            rdp.DeleteFile(string.Empty);
        }
    }
}
