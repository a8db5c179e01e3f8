// Stands in for SecureBlackbox's SBCustomCertStorage and SBWinCertStorage units: certificate stores in memory and
// over the system stores (X509Store of the current user).
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using SBUtils;
using SBX509;

namespace SBCustomCertStorage
{
    public abstract class TElCustomCertStorage : IDisposable
    {
        public abstract int Count { get; }

        public abstract TElX509Certificate get_Certificates(int index);

        public IList<TElX509Certificate> Certificates
        {
            get
            {
                List<TElX509Certificate> list = new List<TElX509Certificate>();
                for (int i = 0; i < Count; i++)
                    list.Add(get_Certificates(i));
                return list;
            }
        }

        public virtual void Dispose()
        {
        }
    }

    public class TElMemoryCertStorage : TElCustomCertStorage
    {
        private readonly List<TElX509Certificate> m_Certificates = new List<TElX509Certificate>();

        public override int Count
        {
            get { return m_Certificates.Count; }
        }

        public override TElX509Certificate get_Certificates(int index)
        {
            return m_Certificates[index];
        }

        public void Clear()
        {
            m_Certificates.Clear();
        }

        /// <summary>Adds the certificate (with its private key when copyPrivateKey).</summary>
        public int Add(TElX509Certificate certificate, bool copyPrivateKey)
        {
            X509Certificate2 source = certificate.Certificate;
            if (source != null && !copyPrivateKey && source.HasPrivateKey)
                certificate = new TElX509Certificate(new X509Certificate2(source.RawData));
            m_Certificates.Add(certificate);
            return m_Certificates.Count - 1;
        }
    }
}

namespace SBWinCertStorage
{
    using SBCustomCertStorage;

    /// <summary>The certificates of the current user's system stores named in SystemStores ("MY", "ROOT" ...).</summary>
    public class TElWinCertStorage : TElCustomCertStorage
    {
        private readonly TElStringList m_SystemStores = new TElStringList();

        public TElStringList SystemStores
        {
            get { return m_SystemStores; }
        }

        private List<X509Certificate2> Load()
        {
            List<X509Certificate2> result = new List<X509Certificate2>();
            for (int i = 0; i < m_SystemStores.Count; i++)
            {
                // This stub always reads the current user's stores, unlike SecureBlackbox's
                // TElWinCertStorage, which can also open local-machine stores through its access
                // type setting.
                X509Store store = new X509Store(m_SystemStores[i], StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                try
                {
                    foreach (X509Certificate2 certificate in store.Certificates)
                        result.Add(certificate);
                }
                finally
                {
                    store.Close();
                }
            }
            return result;
        }

        public override int Count
        {
            get { return Load().Count; }
        }

        public override TElX509Certificate get_Certificates(int index)
        {
            return new TElX509Certificate(Load()[index]);
        }
    }
}
