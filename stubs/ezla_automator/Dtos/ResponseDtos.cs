// Stands in for ezla_automator.Dtos.ResponseDto: the eZLA report as ZusAbsenceService reads it (called members only).
using System;
using System.Collections.Generic;

namespace ezla_automator.Dtos.ResponseDto
{
    public class RaportEzlaDto
    {
        public DaneRaportuDto DaneRaportu { get; set; }
        public List<DokumentyEzlaDto> DokumentyEzla { get; set; }
    }

    public class DaneRaportuDto
    {
        public DateTime DataWygenerowania { get; set; }
    }

    public class DokumentyEzlaDto
    {
        public DaneUbezpieczonegoDto DaneUbezpieczonego { get; set; }
        public DaneDokumentuDto DaneDokumentu { get; set; }
    }

    public class DaneUbezpieczonegoDto
    {
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public IdentyfikatorDto Identyfikator { get; set; }
    }

    public class IdentyfikatorDto
    {
        /// <summary>PESEL or PASZPORT.</summary>
        public string Typ { get; set; }
        public string Wartosc { get; set; }
    }

    public class DaneDokumentuDto
    {
        public string CzyAnulowane { get; set; }
        public string Status { get; set; }
        public string Seria { get; set; }
        public string Numer { get; set; }
        public DateTime? DataWystawienia { get; set; }
        public OkresDto OkresZwolnienia { get; set; }
        public OkresDto OkresWSzpitalu { get; set; }
        public string KodChorobyA { get; set; }
        public string KodChorobyB { get; set; }
        public string KodChorobyC { get; set; }
        public string KodChorobyD { get; set; }
        public string KodChorobyE { get; set; }
        public string KodPokrewienstwaString { get; set; }
    }

    public class OkresDto
    {
        public DateTime DataOd { get; set; }
        public DateTime DataDo { get; set; }
    }
}
