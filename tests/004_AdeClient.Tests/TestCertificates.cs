using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace AdeClient.Tests
{
    /// <summary>
    /// The test division's certificate (issued by a test root CA, which the fixture puts among the current user's
    /// trusted roots while the tests run) and a self-signed one no root vouches for. Made with openssl (see README).
    /// </summary>
    public sealed class TestCertificates : IDisposable
    {
        private static string Path(string name) => System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(TestCertificates).Assembly.CodeBase).LocalPath), "Certificates", name);

        /// <summary>The division's certificate with its key, as SelectDivision keeps it (PFX, empty password).</summary>
        public byte[] DivisionPfx { get; } = File.ReadAllBytes(Path("division.pfx"));
        public X509Certificate2 Division => new X509Certificate2(DivisionPfx, "", X509KeyStorageFlags.Exportable);
        public X509Certificate2 Untrusted { get; } = new X509Certificate2(File.ReadAllBytes(Path("untrusted.pfx")), "", X509KeyStorageFlags.Exportable);
        private readonly X509Certificate2 root = new X509Certificate2(File.ReadAllBytes(Path("root.cer")));

        public TestCertificates()
        {
            var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(root);
            store.Close();
        }

        public void Dispose()
        {
            var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(root);
            store.Close();
        }
    }

    [CollectionDefinition("certificates")]
    public class CertificatesCollection : ICollectionFixture<TestCertificates>
    {
    }
}
