// The program's own COM library CDNR2R, written from its .NET callers: settling settlements against each other.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNR2R
{
    /// <summary>Settles one settlement (payment event) with another and undoes such settlements.</summary>
    public interface IRozliczenieR2R
    {
        void Rozlicz(int DstTyp, int DstID, int SrcTyp, int SrcID, string Waluta, decimal KwotaWal, decimal Kwota, decimal KwotaWal2,
            DateTime Data, int KRoID, int RoznicaKursowaID, int KompensataID, int Tryb, ref int PopBRK);

        void Usun(int BRKID, int Tryb);
        void UsunPowiazanieDoRozrachunku(int BRKID);
    }

    [ProgId("CDN.RozliczenieR2R")]
    public class RozliczenieR2R : IRozliczenieR2R
    {
        public void Rozlicz(int DstTyp, int DstID, int SrcTyp, int SrcID, string Waluta, decimal KwotaWal, decimal Kwota, decimal KwotaWal2,
            DateTime Data, int KRoID, int RoznicaKursowaID, int KompensataID, int Tryb, ref int PopBRK)
        {
            throw Silnik.Brak("Rozliczenie " + DstID + " z " + SrcID);
        }

        public void Usun(int BRKID, int Tryb)
        {
            throw Silnik.Brak("Usunięcie rozliczenia " + BRKID);
        }

        public void UsunPowiazanieDoRozrachunku(int BRKID)
        {
            throw Silnik.Brak("Usunięcie powiązania rozliczenia " + BRKID);
        }
    }
}
