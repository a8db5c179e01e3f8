/*
 * Holds four integer posting settings that are read from configuration once, when the object is
 * constructed. The properties only get or set these cached copies and never write back to
 * configuration, so an existing instance does not see later configuration changes.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;

namespace Optima.Common.View.Ksiegowania
{
    /// <summary>
    /// Parametry konfiguracji ksiegowania.
    /// </summary>
    internal class KsiegowanieKonfiguracja
    {
        /// <summary>
        /// Each backing field mirrors the configuration key of the same name and is filled only by
        /// the constructor or by its setter.
        /// </summary>
        private int _dataKsiegowania;
        private int _ksiegowaniaZbiorcze;
        private int _ksiegowaniaZbiorczeED;
        private int _ksiegowaniaZbiorczeRKMW;

        /// <summary>
        /// Data ksiegowania.
        /// </summary>
        public int DataKsiegowania
        {
            get
            {
                return _dataKsiegowania;
            }
            set
            {
                _dataKsiegowania = value;
            }
        }

        /// <summary>
        /// Ksiegowania zbiorcze.
        /// </summary>
        public int KsiegowaniaZbiorcze
        {
            get
            {
                return _ksiegowaniaZbiorcze;
            }
            set
            {
                _ksiegowaniaZbiorcze = value;
            }
        }

        /// <summary>
        /// Ksiegowania zbiorcze ED.
        /// </summary>
        public int KsiegowaniaZbiorczeED
        {
            get
            {
                return _ksiegowaniaZbiorczeED;
            }
            set
            {
                _ksiegowaniaZbiorczeED = value;
            }
        }

        /// <summary>
        /// Ksiegowania zbiorcze RKMW.
        /// </summary>
        public int KsiegowaniaZbiorczeRKMW
        {
            get
            {
                return _ksiegowaniaZbiorczeRKMW;
            }
            set
            {
                _ksiegowaniaZbiorczeRKMW = value;
            }
        }

        /// <summary>
        /// Czy dokumenty danego typu ksiegowac zbiorczo.
        /// </summary>
        /// <param name="typDokumentu">Typ dokumentu.</param>
        public bool CzyKsiegowanieZbiorcze(KsiegujHelper.TypDokumentu typDokumentu)
        {
            return false;
        }

        /// <summary>
        /// Konstruktor, odczytuje parametry z konfiguracji.
        /// </summary>
        public KsiegowanieKonfiguracja()
        {
            // Each value is read with GetIntValue under its own key through the global
            // OptimaContext instance, not an injected context, so constructing this class needs
            // that instance to be set up.
            _dataKsiegowania = OptimaContext.Instance.ConfigAccess.GetIntValue("DataKsiegowania");
            _ksiegowaniaZbiorcze = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorcze");
            _ksiegowaniaZbiorczeED = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeED");
            _ksiegowaniaZbiorczeRKMW = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeRKMW");
        }
    }
}
