using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers;

namespace Optima.Common.Logic.Validation
{
    /// <summary>
    /// Sprawdzanie poprawności NIP: dziesięć cyfr (po usunięciu myślników i spacji) ze zgodną cyfrą kontrolną
    /// (wagi 6,5,7,2,3,4,5,6,7, suma modulo 11). Pusty tekst przechodzi (pole nieobowiązkowe).
    /// Klucz parametru konfiguracji "Sprawdzanie poprawności NIP" nie stoi nigdzie w kodzie, więc walidator
    /// sprawdza zawsze (jak przy IgnoreConfigSetting).
    /// </summary>
    public class NipValidator
    {
        private static readonly int[] Weights = { 6, 5, 7, 2, 3, 4, 5, 6, 7 };

        public NipValidator()
        {
        }

        public NipValidator(ConfigAccess configAccess)
        {
            ConfigAccess = configAccess;
        }

        public ConfigAccess ConfigAccess { get; private set; }

        /// <summary>Walidacja niezależnie od parametru "Sprawdzanie poprawności NIP" w konfiguracji.</summary>
        public bool IgnoreConfigSetting { get; set; }

        public bool Validate(string nip)
        {
            if (string.IsNullOrEmpty(nip))
                return true;
            if (!NipHelper.IsNipFormat(nip))
                return false;
            string value = StringHelper.RemoveHyphensAndWhitespace(nip);
            int sum = 0;
            for (int i = 0; i < 9; i++)
                sum += (value[i] - '0') * Weights[i];
            int check = sum % 11;
            return check != 10 && check == value[9] - '0';
        }
    }
}
