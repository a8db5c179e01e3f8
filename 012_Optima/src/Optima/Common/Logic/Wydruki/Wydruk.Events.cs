using System;
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Members the other parts of Wydruk declare through their interfaces or call (PropertyChanged,
    /// Clone, the event-argument classes the printout screens subscribe with) that no part holds.
    /// </summary>
    public partial class Wydruk
    {
        /// <summary>
        /// Password of a password-protected PDF: the printed object's printout password, which
        /// WydrFormat puts among the dynamic variables as HasloPracownika. Without it the password
        /// already set (PdfPassword) stays.
        /// </summary>
        private void DeterminePdfPassword(IDictionary<string, DynamicVariable> zmienneDynamiczne)
        {
            DynamicVariable haslo;
            if (zmienneDynamiczne.TryGetValue("HASLOPRACOWNIKA", out haslo) && !string.IsNullOrEmpty(Convert.ToString(haslo.Value)))
                pdfPassword = Convert.ToString(haslo.Value);
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChangedHandler += value; }
            remove { propertyChangedHandler -= value; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            propertyChangedHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Okno parametrów dynamicznych przed wykonaniem. Podwydruk kaskadowy bez własnego
        /// odbiorcy korzysta z odbiorcy wydruku nadrzędnego (m_UstawParametryWydrukuEvent_Nadwydruk).
        /// </summary>
        public event EventHandler<ParametryWydrukuEventArgs> UstawParametryWydrukuEvent
        {
            add { vrsAbortHandler += value; }
            remove { vrsAbortHandler -= value; }
        }

        protected void OnUstawParametryWydruku(ParametryWydrukuEventArgs e)
        {
            EventHandler<ParametryWydrukuEventArgs> handler = vrsAbortHandler ?? m_UstawParametryWydrukuEvent_Nadwydruk;
            handler?.Invoke(this, e);
        }

        /// <summary>Okno wiadomości e-mail wydruku.</summary>
        public event EventHandler<ParametryEMailWydrukuEventArgs> UstawParametryEMailWydrukuEvent
        {
            add { wysylanieEMAILHandler += value; }
            remove { wysylanieEMAILHandler -= value; }
        }

        protected void OnUstawParametryEMailWydruku(ParametryEMailWydrukuEventArgs e)
        {
            wysylanieEMAILHandler?.Invoke(this, e);
        }

        /// <summary>Wybór certyfikatu do podpisu (podwydruk kaskadowy przejmuje go od nadrzędnego).</summary>
        public EventHandler<SelectCertificateEventArgs> SelectCertificateHandler
        {
            get { return selectCertificateHandler; }
            set { selectCertificateHandler = value; }
        }

        /// <summary>Informacja o plikach PDF zaszyfrowanych hasłem użytkownika.</summary>
        public EventHandler<ShowFilesEncryptedWithUserPasswordEventArgs> ShowFilesEncryptedWithUserPasswordHandler
        {
            get { return showFilesEncryptedWithUserPasswordHandler; }
            set { showFilesEncryptedWithUserPasswordHandler = value; }
        }

        /// <summary>Wiąże wydruk z menadżerem wywołań okna, z którego jest wykonywany (listy wyboru parametrów dynamicznych).</summary>
        public void AttatchManager(ICallManager manager)
        {
            m_CallManager = manager;
        }

        /// <summary>Przekazuje odbiorcy (ShowFilesEncryptedWithUserPasswordHandler) listę plików zaszyfrowanych hasłem użytkownika.</summary>
        public void RaiseShowFilesEncryptedWithUserPassword(ShowFilesEncryptedWithUserPasswordEventArgs e)
        {
            showFilesEncryptedWithUserPasswordHandler?.Invoke(this, e);
        }

        /// <summary>Wywoływany po zakończeniu wydruku (PDF z hasłem: podwydruk przejmuje go od nadrzędnego).</summary>
        public EventHandler FinishedHandler { get; set; }

        /// <summary>
        /// Podwydruk kaskadowy wydruku zapisującego PDF z hasłem: eksporty tego podwydruku do
        /// zwykłego PDF też dostają format PDF z hasłem, by cały wynik był chroniony tak samo.
        /// </summary>
        private void AssignPdfWithPasswordFormatIfNeeded(UrzadzenieWydrukuParametry parametry)
        {
            if (parametry == null || m_Nadwydruk == null || !m_Nadwydruk.Urzadzenie.ParametryUrzadzenia.HasPdfWithPasswordFormat())
                return;
            if (parametry.ParametryPlikuEksp != null && parametry.ParametryPlikuEksp.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormat)
                parametry.ParametryPlikuEksp.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword;
            if (parametry.ParametryZapisuKopiiDoBazy != null && parametry.ParametryZapisuKopiiDoBazy.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormat)
                parametry.ParametryZapisuKopiiDoBazy.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword;
            if (parametry.ParametryUdostepnianiaDoEPracownika != null && parametry.ParametryUdostepnianiaDoEPracownika.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormat)
                parametry.ParametryUdostepnianiaDoEPracownika.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword;
        }

        /// <summary>Płytka kopia wydruku; urządzenie jest kopiowane osobno.</summary>
        public Wydruk Clone()
        {
            var k = (Wydruk)MemberwiseClone();
            k.m_Urzadzenie = m_Urzadzenie == null ? null : (UrzadzenieWydruku)m_Urzadzenie.Clone();
            return k;
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Parametry wydruku pokazywane użytkownikowi przed wykonaniem (UstawParametryWydrukuEvent);
        /// Wynik false oznacza rezygnację z wydruku.
        /// </summary>
        public class ParametryWydrukuEventArgs : EventArgs
        {
            public ParametryWydrukuEventArgs(Wydruk wydruk, IDictionary<string, DynamicParameter> parametryDynamiczne,
                IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
            {
                Wydruk = wydruk;
                ParametryDynamiczne = parametryDynamiczne;
                ZmienneDynamiczne = zmienneDynamiczne;
                Zaznaczenia = zaznaczenia;
                Wynik = true;
            }

            public Wydruk Wydruk { get; private set; }
            public IDictionary<string, DynamicParameter> ParametryDynamiczne { get; private set; }
            public IDictionary<string, DynamicVariable> ZmienneDynamiczne { get; private set; }
            public IList<object> Zaznaczenia { get; private set; }
            public bool Wynik { get; set; }
            public bool Cancel { get; set; }
        }

        /// <summary>Ustawienia wiadomości e-mail pokazywane użytkownikowi (okno wiadomości).</summary>
        public class ParametryEMailWydrukuEventArgs : EventArgs
        {
            public ParametryEMailWydrukuEventArgs(EMailManager eMailManager)
            {
                EMailManager = eMailManager;
            }

            public EMailManager EMailManager { get; private set; }
        }

        /// <summary>Informacja dla widoku o plikach zaszyfrowanych hasłem użytkownika.</summary>
        public class ShowFilesEncryptedWithUserPasswordEventArgs : EventArgs
        {
            public ShowFilesEncryptedWithUserPasswordEventArgs(ICollection<string> pliki)
            {
                Pliki = pliki;
            }

            /// <summary>Pliki wynikowe zaszyfrowane hasłem podanym przez użytkownika.</summary>
            public ICollection<string> Pliki { get; private set; }
        }

        /// <summary>Prośba do widoku o wybór certyfikatu do podpisu wydruku.</summary>
        public class SelectCertificateEventArgs : EventArgs
        {
        }
    }
}
