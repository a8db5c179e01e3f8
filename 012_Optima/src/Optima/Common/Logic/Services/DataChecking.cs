/*
 * For one employee, computes the starting year and payout ids that bound which past payouts a
 * payroll list considers, and exposes them as read-only properties to COM clients. CheckData
 * resets all five outputs and then runs a chain of SQL counts through SqlUtils. The look-back
 * defaults to two years and is widened to three, four, six or twenty years, depending on card-type
 * components, unsettled scheduled payouts, algorithm 11 and 12 components, the list's
 * MiesiecyWstecz and sick-leave cases. The payroll list passed to the constructor supplies the
 * period and the declaration month that anchor every window.
 */
using CDNBase;
using CDNWypb;
using Optima.Common.DataAccess.Querying;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through IDataChecking,
    /// registered under the given ProgId and Guid.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Optima.DataChecking")]
    [Guid("6601D177-9305-4451-877A-CFE9243AAF4E")]
    [ComDefaultInterface(typeof(IDataChecking))]
    [ClassInterface(ClassInterfaceType.None)]
    public class DataChecking : IDataChecking
    {
        /// <summary>
        /// Payroll list whose Okres and MiesiacDeklaracji anchor every date window; they are read
        /// again on each CheckData call.
        /// </summary>
        IListaPlac ListaPlac;
        SqlUtils _sqlUtils;

        /// <summary>
        /// The outputs all have private setters, so only CheckData and the check it runs change
        /// them. They keep the last run's values until the next call.
        /// </summary>
        int iniFiltrWyplatRok;
        public int FiltrWyplatRok
        {
            get
            {
                return iniFiltrWyplatRok;
            }
            private set
            {
                iniFiltrWyplatRok = value;
            }
        }

        int iniFiltrWyplatId;
        public int FiltrWyplatId
        {
            get
            {
                return iniFiltrWyplatId;
            }
            private set
            {
                iniFiltrWyplatId = value;
            }
        }

        int iniFiltrWyplatIdUrl;
        public int FiltrWyplatIdUrl
        {
            get
            {
                return iniFiltrWyplatIdUrl;
            }
            private set
            {
                iniFiltrWyplatIdUrl = value;
            }
        }

        bool iniSplataHarmonogramu;
        public bool SplataHarmonogramu
        {
            get
            {
                return iniSplataHarmonogramu;
            }
            private set
            {
                iniSplataHarmonogramu = value;
            }
        }

        bool iniAlgorytm11_12;
        public bool Algorytm11_12
        {
            get
            {
                return iniAlgorytm11_12;
            }
            private set
            {
                iniAlgorytm11_12 = value;
            }
        }

        public DataChecking(IListaPlac _listaplac)
        {
            ListaPlac = _listaplac;
            // SqlUtils is taken from the OptimaContext singleton once, at construction, and reused
            // for every query.
            _sqlUtils = OptimaContext.Instance.Data.SqlUtils;
        }
        /// <summary>
        /// Because the outputs are reset first, an early COMException leaves zeros and false for
        /// anything not yet computed, not values from a previous employee.
        /// </summary>
        public void CheckData(int _iPracownikID)
        {
            //Ustawiam dane startowe
            FiltrWyplatRok = 0;
            FiltrWyplatId = 0;
            FiltrWyplatIdUrl = 0;
            SplataHarmonogramu = false;
            Algorytm11_12 = false;
            CheckComo(_iPracownikID);
        }

        void CheckComo(int iPracownikId)
        {
            // Only COMException is caught by the outer handler; any other exception reaches the
            // CheckData caller. In both cases, outputs set before the failure are kept.
            try
            {
                string strID = iPracownikId.ToString();
                bool karnety = false;
                string sql = string.Empty;

                //rozszerzenie zakresu filtra wyplat dla wariantu wyplat karnetowych
                sql = "SELECT max(WPS_WpsId) " +
                      "FROM CDN.WypSkladniki " +
                      "JOIN CDN.TypWyplata ON WPS_TwpId = TWP_TwpId " +
                      "WHERE wps_archiwalny = 0 and (TWP_Standardowy = 800 or TWP_Standardowy = 802 or TWP_Standardowy = 810 or TWP_Standardowy = 820 or TWP_Umowa = 3) AND WPS_SplaconoAll = 0 AND WPS_PraId = " + strID;

                // Any positive max id counts as an unpaid card-type component and raises the
                // look-back from two years to four.
                if (_sqlUtils.GetSqlInt(sql) > 0)
                {
                    karnety = true;
                }
                //Ustawiam rok na 2 lata wstecz
                int iLataWstecz = 2;
                if (karnety)
                {
                    iLataWstecz = 4;
                }

                //rozszerzenie zakresu filtra wyplat dla wariantu wyplat z harmonogramu na MYO
                karnety = false;
                var okresDo = ListaPlac.Okres.Do;
                var harmMc = ListaPlac.MiesiacDeklaracji.Miesiac;
                var harmRok = ListaPlac.MiesiacDeklaracji.Rok;

                sql = "SELECT max(WPS_WpsId) " +
                    "FROM CDN.WypSkladniki " +
                    "JOIN CDN.TypWyplata ON WPS_TwpId = TWP_TwpId " +
                    "WHERE wps_archiwalny = 0 and TWP_Standardowy = 880 AND WPS_SplaconoAll = 0 AND WPS_PraId = " + strID;

                // The second query runs only if some unsettled component of standard type 880
                // exists. It checks whether one of those components comes from a schedule entry
                // for the list's declaration year and month. A match sets SplataHarmonogramu and a
                // twenty-year look-back.
                if (_sqlUtils.GetSqlInt(sql) > 0)
                {
                    //czy pracownik ma wypłatę z harmonogramu nierozliczoną?
                    sql = "select isnull(count(wps_wpsid), 0) from cdn.wypskladniki " +
                        "join cdn.Dodatki on DOD_DodId = WPS_ZrodloId " +
                        "join cdn.typwyplata on wps_twpid = twp_twpid " +
                        "join cdn.Harmonogram on DOD_DodId = HRM_DodId " +
                        "join cdn.HarmonogramLista on HRL_HrmId = HRM_HrmId " +
                        $"where WPS_PraId = {strID} and WPS_RodzajZrodla = 4 and TWP_Standardowy = 880 and WPS_SplaconoAll = 0 " +
                        $"and HRL_Rok = {harmRok} and HRL_Miesiac = {harmMc}";

                    if (_sqlUtils.GetSqlInt(sql) > 0)
                    {
                        karnety = true;
                        SplataHarmonogramu = true;
                    }
                }
                if (karnety)
                {
                    //wypłaty z harmonogramu na MYO
                    iLataWstecz = 20;
                }

                //rozszerzenie zakresu filtra wyplat dla algorytmu 11 i 12
                sql = "SELECT MAX(TWP_TwpId) FROM CDN.TypWyplata join cdn.dodatkihist on TWP_TwpId = doh_twpid " +
                        "join cdn.dodatki on DOD_DodId = doh_dodid WHERE TWP_AlgAlgorytm in (11, 12) and TWP_AlgWzorzec like '%WypOkres(2%' " +
                    "AND DOD_PraId = " + strID;
                // karnety is reused as a per-stage flag and cleared before each stage, so a match
                // in an earlier stage does not carry into this one.
                karnety = false;
                if (_sqlUtils.GetSqlInt(sql) > 0)
                {
                    karnety = true;
                    Algorytm11_12 = true;
                }

                // This case also gives twenty, so a scheduled payout and an algorithm 11 or 12
                // component both produce the same widest window.
                if (karnety)
                {
                    //wypłaty z algorytmu 11 i 12 w zależności od opcji firmy
                    iLataWstecz = 20;
                }

                //System ustawień
                if (iLataWstecz < 3 && ListaPlac.MiesiecyWstecz > 0)
                    iLataWstecz = 3;

                // At this point the look-back is 2, 3, 4 or 20; the MiesiecyWstecz rule above only
                // lifts 2 to 3. The sick-leave chain runs for 2, 3 and 4 and can only raise the
                // value to 6.
                if (iLataWstecz < 6)
                {
                    //sprawdzam zwolnienia lekarskie z poddanies się leczeniu
                    var okresOd = ListaPlac.Okres.Od;
                    // Counts type-8 absences that overlap the list period inclusively: they start
                    // on or before its end and end on or after its start.
                    string sql1 = "declare @LplOd datetime, @LplDo datetime; set @LplOd = convert(datetime, '" + okresOd.ToShortDateString() + "', 120); set @LplDo = convert(datetime, '" + okresDo.ToShortDateString() + "', 120);"
                        + "select count(pnb_pnbid) from cdn.PracNieobec join cdn.TypNieobec on pnb_tnbid = tnb_tnbid and tnb_typ = 8 where PNB_PraId = " + strID + " and (PNB_OkresOd <= @LplDo and PNB_OkresDo >= @LplOd);";
                    // Each nested query has its own empty catch. A failure at any level therefore
                    // skips the widening to six and keeps the current look-back.
                    try
                    {
                        if (_sqlUtils.GetSqlInt(sql1) > 0)
                        {
                            // The window runs from three months before the period start to the day
                            // before it, because subtracting 1 from a datetime in SQL Server
                            // removes one day. For a period starting on the 1st of April, that is
                            // 1 January to 31 March. The query counts additions included in
                            // sickness pay whose history entry ends inside that window and before
                            // the fixed far-future date.
                            string sql2 = $"declare @LplOd datetime, @LplDo datetime; set @LplOd = dateadd(mm, -3, convert(datetime, '{okresOd.ToShortDateString()}', 120)); set @LplDo = dateadd(mm, 0, convert(datetime, '{okresOd.ToShortDateString()}', 120)) - 1; "
                            + "select count(DOD_DodId) from cdn.Dodatki join cdn.DodatkiHist on DOD_DodId = DOH_DodId where DOD_PraId = " + strID + " and DOD_WliczChorWOkresie > 0 and (DOH_WaznyDo >= @LplOd and DOH_WaznyDo <= @LplDo) and DOH_WaznyDo < convert(datetime, '2999-12-30', 120);";
                            try
                            {
                                if (_sqlUtils.GetSqlInt(sql2) > 0)
                                {
                                    //skoro są takie dodatki w okresie od 3 mies wstecz do okresu wypłaty to sprawdzam L4
                                    string sql3 = $"declare @LplOd datetime, @LplDo datetime; set @LplOd = dateadd(mm, -3, convert(datetime, '{okresOd.ToShortDateString()}', 120)); set @LplDo = dateadd(mm, 0, convert(datetime, '{okresOd.ToShortDateString()}', 120)) - 1;"
                                        + "select count(pnb_pnbid) from cdn.PracNieobec join cdn.TypNieobec on pnb_tnbid = tnb_tnbid and tnb_typ = 8 where PNB_PraId = " + strID + " and (PNB_OkresOd < @LplDo and PNB_OkresDo > @LplOd)";
                                    try
                                    {
                                        // Here the overlap test is strict at both ends, unlike the
                                        // inclusive test in the first sick-leave query.
                                        if (_sqlUtils.GetSqlInt(sql3) > 0)
                                        {
                                            //pracownik ma dodatki w okresie + zwolnienie
                                            iLataWstecz = 6;
                                        }
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                        }
                    }
                    catch { }
                }

                //Ustawiam rok startowy dla filtra
                FiltrWyplatRok = okresDo.Year - iLataWstecz;

                // The start year is the period-end year minus the look-back: a period ending in
                // year Y with a four-year look-back gives Y-4. FiltrWyplatId becomes the smallest
                // WPS_WpeId whose data date falls in that year or later.
                sql = "SELECT min(wps_wpeid) FROM cdn.WypSkladniki WHERE WPS_PraId = " + strID + " and year(WPS_DataDanych) >= " + FiltrWyplatRok;

                int wypId = _sqlUtils.GetSqlInt(sql);
                // A non-positive result leaves FiltrWyplatId at the 0 set by CheckData.
                if (wypId > 0)
                {
                    FiltrWyplatId = wypId;
                }

                //Id wyplaty od 20 lat wstecz dla url
                int iLatUrl = -20;

                // The offset is applied to the month number, so the target is the calendar month
                // twenty months before the declaration month.
                int mc = harmMc + iLatUrl;
                int rok = harmRok;

                while (mc < 1)
                {
                    // Adds 12 until the month is valid, e.g. month 5 gives -15, then -3, then 9.
                    mc = 12 + mc;
                    // Each wrap back by twelve months also moves one year back, so starting from
                    // month 5 the loop ends at month 9 two years earlier.
                    rok -= 1;
                }

                // Unlike the FiltrWyplatId query, this one looks only at non-archived components
                // and at a single year and month, not at every year from a given year on.
                sql = "SELECT min(wps_wpeid) FROM cdn.WypSkladniki WHERE WPS_PraId = " + strID + " and wps_archiwalny = 0 and year(WPS_DataDanych) = " + rok + " and month(WPS_DataDanych) = " + mc;

                int wypUrlId = _sqlUtils.GetSqlInt(sql);
                if (wypUrlId > 0) {
                    FiltrWyplatIdUrl = wypUrlId;
                }
            }
            catch (COMException)
            {
            }
        }
    }
}
