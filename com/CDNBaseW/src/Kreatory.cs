// The program's own COM library CDNBaseW, written from its .NET callers: the wizards that create, register, back up,
// restore and maintain company databases.
using System;
using System.Runtime.InteropServices;
using CDNBase;

namespace CDNBaseW
{
    /// <summary>What a backup takes.</summary>
    public enum BackupType
    {
        Config = 1
    }

    public interface IFirmWizards
    {
        int OperatorID { get; set; }

        /// <summary>The window the wizards' dialogs belong to.</summary>
        long ParentHWND { get; set; }

        void InitConfiguration(Application Application);
        IFirm CreateFirm(int Prosty);
        IFirm RegisterFirm();
        IFirm RestoreFirm(string Nazwa);
        void DeleteFirm(string Nazwa);
        void ReIndexFirm(string Nazwa);

        /// <summary>Backs up the companies a where clause on CDN.Bazy selects (empty: with BackupType.Config, the configuration).</summary>
        void BackupFirm(string Where, string Nip, string Hasp, object Typ);

        void ZarzadzaniePamiecia(string Nazwa);
        void AktualizacjaNazwSerw(string Nazwa);
    }

    public class FirmWizardsClass : IFirmWizards
    {
        private Application _application;

        public int OperatorID { get; set; }
        public long ParentHWND { get; set; }

        public void InitConfiguration(Application Application)
        {
            _application = Application;
        }

        public IFirm CreateFirm(int Prosty) => throw Brak("Tworzenie bazy firmowej");
        public IFirm RegisterFirm() => throw Brak("Rejestracja bazy firmowej");
        public IFirm RestoreFirm(string Nazwa) => throw Brak("Odtworzenie bazy firmowej " + Nazwa);
        public void DeleteFirm(string Nazwa) => throw Brak("Usunięcie bazy firmowej " + Nazwa);
        public void ReIndexFirm(string Nazwa) => throw Brak("Reindeksacja bazy firmowej " + Nazwa);
        public void BackupFirm(string Where, string Nip, string Hasp, object Typ) => throw Brak("Kopia bezpieczeństwa");
        public void ZarzadzaniePamiecia(string Nazwa) => throw Brak("Zarządzanie pamięcią bazy " + Nazwa);
        public void AktualizacjaNazwSerw(string Nazwa) => throw Brak("Aktualizacja nazwy serwera bazy " + Nazwa);

        private static COMException Brak(string operacja)
        {
            return new COMException(operacja + ": kreator programu, którego ta biblioteka nie zawiera.", unchecked((int)0x80004001));
        }
    }
}
