using System;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>Zapis hasla operatora do magazynu hasel sie nie powiodl.</summary>
    public class PasswordStoreSaveException : PasswordStoreException
    {
        public PasswordStoreSaveException(string userCode, Exception innerException)
            : base(string.Format("Nie udało się zapisać hasła operatora {0}.", userCode), userCode, innerException)
        {
        }
    }

    /// <summary>Odczyt hasla operatora z magazynu hasel sie nie powiodl.</summary>
    public class PasswordStoreLoadException : PasswordStoreException
    {
        public PasswordStoreLoadException(string userCode, Exception innerException)
            : base(string.Format("Nie udało się odczytać hasła operatora {0}.", userCode), userCode, innerException)
        {
        }
    }
}
