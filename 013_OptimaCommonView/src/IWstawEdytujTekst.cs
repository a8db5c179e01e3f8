/*
 * ZaznaczonyTekst receives a String and two ints; TekstWyjsciowy, PozycjaKursora,
 * DlugoscZaznaczenia and PoczatekZaznaczenia are read back.
 */
using System;

namespace Optima.Common.View
{
    public interface IWstawEdytujTekst
    {
        void ZaznaczonyTekst(String Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia);
        String TekstWyjsciowy { get;}
        int PozycjaKursora { get; }
        int DlugoscZaznaczenia { get; }
        int PoczatekZaznaczenia { get; }
    }
}
