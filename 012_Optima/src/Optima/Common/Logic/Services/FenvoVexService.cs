/*
 * Marks holiday dates as free days in selected work calendars, and provides helpers that find,
 * create or copy day records in calendars, work plans and work-time records through the calendar
 * COM objects. WstawSeryjnieSwieta stores the year, the replace flag and the calendar keys in
 * fields. It then opens a session for each key, loads the calendar and calls WstawSwieta, which
 * reads the holiday collection, turns matching entries into free days and passes the collected
 * dates to UpdateWorkHours, which resets their hours and zone. WstawSwieta reads those fields
 * rather than taking arguments, so they must be set before it runs, and two bulk runs on one
 * instance would overwrite each other's settings. The other public methods are standalone checks
 * and copy routines for callers outside this class. Most lookups treat a COMException that maps to
 * OP_RECORD_NOT_EXIST as a missing day and any other COM failure as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.InteropServices;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using OP_KALBLib;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Properties;
using CDNPrac;
using Optima.Common;
using CDNBase;
using Optima.Common.Messages;

namespace Optima.Common.Logic.Services
{
    using Resources = Optima.Common.Logic.Properties.Resources;
    /// <summary>
    /// Derives from BaseModuleService, whose context supplies session creation and the log manager.
    /// The HRM check flag is the only state that lasts beyond one call; the other fields hold the
    /// settings of the latest bulk run.
    /// </summary>
    public class FenvoVexService : BaseModuleService
    {
        /// <summary>
        /// Backing value for pominSprawdzanieDokumentowZHRM. It is set from outside and reset to
        /// false by ClearCacheOnLogout.
        /// </summary>
        private bool _pominSprawdzanieDokumentów_ZHRM;
        /// <summary>
        /// Keyed by date. WstawSwieta empties it, or creates it, at the start of every call.
        /// </summary>
        private Dictionary<DateTime, int> _ZawiasyNaPoczatkuKoncuTygodnia;
        /// <summary>
        /// _Rok, _zamieniajZdefiniowaneDni and _KalendarzeKeys are the run settings that
        /// WstawSeryjnieSwieta copies in and WstawSwieta reads. They keep the last run's values
        /// until the next run replaces them.
        /// </summary>
        private int _Rok;
        private bool _zamieniajZdefiniowaneDni;
        private object[] _KalendarzeKeys;

        #region Properties

        /// <summary>
        /// Public access to the HRM check flag. In this class it is changed only by its setter and
        /// by ClearCacheOnLogout.
        /// </summary>
        public bool pominSprawdzanieDokumentowZHRM
        {
            get { return _pominSprawdzanieDokumentów_ZHRM; }
            set { _pominSprawdzanieDokumentów_ZHRM = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Internal, so only code in this assembly can create the service. The context passed to
        /// the base supplies OptimaAccess and LogManager, which are used below.
        /// </summary>
        internal FenvoVexService(OptimaContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Returns every zone in the zone collection, sorted by name, mapped to its name.
        /// </summary>
        public IDictionary<OP_KALBLib.IStrefa, string> ZonesObj(CDNBase.IAdoSession session)
        {
            var wynik = new Dictionary<OP_KALBLib.IStrefa, string>();

            // The collection is created by class id and cast through CDNBase.ICollection to
            // IEnumerable so LINQ can run on it. OfType skips any item that does not implement
            // IStrefa instead of throwing.
            var strefy = from strefa in ((IEnumerable)(CDNBase.ICollection)session.CreateObject("{8CBD80C5-498E-43BA-83C9-8FB11D722001}", null)).OfType<OP_KALBLib.IStrefa>()
                         orderby strefa.Nazwa
                         select strefa;
            foreach (OP_KALBLib.IStrefa strefa in strefy)
            {
                // Indexer assignment is used instead of Add, so a repeated key replaces its entry
                // rather than throwing. An empty collection gives an empty dictionary.
                wynik[strefa] = strefa.Nazwa;
            }
            return wynik;
        }

        #region Wstawianie świąt w panelu Kalendarze

        /// <summary>
        /// Inserts holidays for year _rok into each calendar whose key is in the array. When
        /// czyWyswietlacLog is true, the work runs under a progress window. When it is false, the
        /// same steps run silently and per-calendar COM errors are dropped.
        /// </summary>
        public void WstawSeryjnieSwieta(object[] _KalendarzeKeys, int _rok, bool _zamieniajZdefiniowaneDni, bool czyWyswietlacLog = true)
        {
            // These fields must be filled before any call to WstawSwieta, because it takes the
            // year and the replace flag from them and not from arguments.
            this._Rok = _rok;
            this._zamieniajZdefiniowaneDni = _zamieniajZdefiniowaneDni;
            this._KalendarzeKeys = _KalendarzeKeys;

            if (czyWyswietlacLog)
            {
                // Outer session, separate from the per-calendar sessions. It is saved only after
                // the loop and kept alive until the progress window has been opened.
                var wynik = context.OptimaAccess.CreateSession();
                var serwisCzasuPracy = wynik.CreateObject<OP_KALBLib.ISerwisCzasuPracy>("OPKAL.SerwisCzasuPracy");
                var aktywnosc = context.LogManager.StartProgressEvents();
                // The loop runs inside the callback given to Advise. The work-time service sends
                // its progress to the same sink p, and the finally block unhooks it whether the
                // loop finishes or throws.
                aktywnosc.Advise(p =>
                {
                    serwisCzasuPracy.AdviseProgress(p);
                    try
                    {
                        aktywnosc.WillAction(Resources.FenvoVexService_Seryjne_wstawianie_swiat);
                        OP_KALBLib.IKalendarzObj kalendarz;
                        // Each key is unboxed to int, so the array must hold boxed ints. A boxed
                        // long or a string throws InvalidCastException, which is not caught and
                        // ends the run.
                        foreach (int rec in _KalendarzeKeys)
                        {
                            // Each calendar gets its own session, and only that session is saved
                            // after success. A calendar that fails therefore never has its changes
                            // saved together with another calendar's.
                            var session = (CDNBase.ISession)context.OptimaAccess.CreateSession();
                            // The calendar is found with a Kal_KalId filter built from the key;
                            // for example, key 7 gives "Kal_KalId = 7". If the result is null, the
                            // code skips straight to ActionCompleted for that key.
                            kalendarz = (OP_KALBLib.IKalendarzObj)session.CreateObject("{2A08B387-BD88-40E1-B9F5-9E9584F44AF4}", string.Format("Kal_KalId = {0}", rec));
                            if (kalendarz != null)
                            {
                                // Adds one progress line per calendar, showing its acronym and the
                                // target year.
                                aktywnosc.WillAction(string.Format("{0} : {1} {2}", kalendarz.Akronim, Resources.FenvoVexService_Wstawiono_swieta_na_rok, _rok));
                                try
                                {
                                    var ok = 1;
                                    // WstawSwieta changes the days first. UstawStempel runs after
                                    // it and before Save, so the stamp is saved together with the
                                    // days.
                                    WstawSwieta(kalendarz, session);

                                    kalendarz.UstawStempel();

                                    if (ok != 0)
                                    {
                                        session.Save();
                                    }
                                }
                                catch (COMException ce)
                                {
                                    // A COMException while inserting, stamping or saving is
                                    // reported as a failed action for this calendar. Its session
                                    // is not saved, and the loop moves on to the next key.
                                    aktywnosc.ActionFailed(ce.Message);
                                }
                            }

                            aktywnosc.ActionCompleted("");
                            // Keeps the session reachable up to this point, so the garbage
                            // collector cannot collect it while the calendar object taken from it
                            // is still in use.
                            GC.KeepAlive(session);
                        }
                        // Closes the overall action that was opened before the loop.
                        aktywnosc.ActionCompleted("");
                        wynik.Save();
                    }
                    finally
                    {
                        serwisCzasuPracy.UnAdviseProgress();
                    }
                });
                // Passes the prepared activity to the log manager. The loop above exists only
                // inside the callback registered on this activity.
                context.LogManager.OpenProgress(aktywnosc);
                GC.KeepAlive(wynik);

            }
            else
            {
                // Tworze sesje do pracy
                var wynik = context.OptimaAccess.CreateSession();

                OP_KALBLib.IKalendarzObj kalendarz;
                // Same steps as the logged branch, without progress reporting. A COMException for
                // a calendar is swallowed, and that calendar's session is left unsaved.
                foreach (int rec in _KalendarzeKeys)
                {
                    var session = (CDNBase.ISession)context.OptimaAccess.CreateSession();
                    kalendarz = (OP_KALBLib.IKalendarzObj)session.CreateObject("{2A08B387-BD88-40E1-B9F5-9E9584F44AF4}", string.Format("Kal_KalId = {0}", rec));
                    if (kalendarz != null)
                    {
                        try
                        {
                            var ok = 1;
                            WstawSwieta(kalendarz, session);

                            kalendarz.UstawStempel();

                            if (ok != 0)
                            {
                                session.Save();
                            }
                        }
                        catch (COMException)
                        {

                        }
                    }

                    GC.KeepAlive(session);
                }

                // Saved after all calendars, as in the logged branch.
                wynik.Save();
            }
        }

        /// <summary>
        /// Reads the holiday collection and turns each entry that maps to a day of _Rok into a free
        /// day in _kalendarz, collecting the changed days and their dates for UpdateWorkHours. It
        /// handles two entry forms: a full date inside the target year, and a year-less date
        /// starting with "000" that is placed in the target year.
        /// </summary>
        private void WstawSwieta(OP_KALBLib.IKalendarzObj _kalendarz, CDNBase.ISession _session)
        {
            var listaDzienDocelowy = new List<OP_KALBLib.IDzien>();
            var listaDataSwiateczna = new List<DateTime>();

            // Emptied or created on every call, so it starts empty for each calendar.
            if (_ZawiasyNaPoczatkuKoncuTygodnia != null)
            {
                _ZawiasyNaPoczatkuKoncuTygodnia.Clear();
            }
            else
            {
                _ZawiasyNaPoczatkuKoncuTygodnia = new Dictionary<DateTime, int>();
            }

            // January 1 of the target year. It is looked up for every parseable entry below,
            // before the entry's own date.
            var _dataOd = new DateTime(_Rok, 1, 1);
            var _ZastapTypowane = _zamieniajZdefiniowaneDni;
            var _rok = _Rok;


            #region Bloki
            int _YearForCalculate = _rok;

            var dniSwiateczne = _session.CreateObject<CDNBase.ICollection>("CDNKalb.DniSwiateczne").GetEnumerator();
            while (dniSwiateczne.MoveNext())
            {
                object d = null;
                try
                {
                    // Reading Current can throw for a bad item. That item is skipped, and the rest
                    // of the collection is still processed.
                    d = dniSwiateczne.Current;
                }
                catch
                {
                    continue;
                }
                if (d != null)
                {
                    DateTime settedDay;
                    // The Data property is read by reflection and converted to a string. The parse
                    // below therefore depends on the current culture's date format.
                    var _DniSwD = Optima.Common.Helpers.ReflectionHelper.GetProperty(d, "Data").ToString();

                    // A real date parses here. An entry whose year part is zeros does not parse,
                    // because DateTime has no year 0, so it falls through to the "000" branch.
                    if (DateTime.TryParse(_DniSwD, out settedDay))
                    {
                        OP_KALBLib.IDzien dzienDocelowy = null;
                        try
                        {
                            // The January 1 day is fetched, or added when the lookup reports
                            // OP_RECORD_NOT_EXIST, before the year check. As a result, a parseable
                            // entry from another year can still add a January 1 record.
                            dzienDocelowy = _kalendarz.get_DzienInfoAll(_dataOd);
                        }
                        catch (COMException ex)
                        {
                            var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                            if (optimaMessageId != null)
                            {
                                if (optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                                {
                                    dzienDocelowy = _kalendarz.AddNew(_dataOd);
                                }
                            }
                            else
                            {
                                // A COMException that maps to no known message id skips this entry
                                // entirely.
                                continue;
                            }
                        }

                        // Only entries whose year equals the target year are written. For example,
                        // an entry from the year after _Rok leaves only the January 1 lookup
                        // behind.
                        if (settedDay.Year == _YearForCalculate)
                        {
                            OP_KALBLib.OpisDzienWolny opisDniaWolnego;

                            try
                            {
                                // The January 1 result is replaced by the holiday's own day, which
                                // is again added if the lookup reports OP_RECORD_NOT_EXIST.
                                dzienDocelowy = _kalendarz.get_DzienInfoAll(settedDay);
                            }
                            catch (COMException ex)
                            {
                                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                                if (optimaMessageId != null)
                                {
                                    if (optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                                    {
                                        dzienDocelowy = _kalendarz.AddNew(settedDay);
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            //czy zamieniamy to co jest, czy kopiujemy
                            if ((_ZastapTypowane ? true : (dzienDocelowy.TypObiektu == OP_KALBLib.TypObiektuDzienEnum.tobDefiniowany)))
                            {
                                // The free-day description is loaded by the ODW_Standardowy filter
                                // and set together with type tdWolny. The date and the day go into
                                // the two lists in the same order, so their positions match.
                                opisDniaWolnego = (OP_KALBLib.OpisDzienWolny)_session.CreateObject("CDN.OpisyDzienWolny", "ODW_Standardowy = 2");
                                dzienDocelowy.OpisDzienWolny = opisDniaWolnego;
                                dzienDocelowy.Typ = OP_KALBLib.TypyDniEnum.tdWolny;
                                listaDataSwiateczna.Add(settedDay);
                                listaDzienDocelowy.Add(dzienDocelowy);
                            }
                        }
                    }
                    else if (_DniSwD.StartsWith("000", true, System.Globalization.CultureInfo.CurrentCulture))
                    {

                        // Month and day are taken from fixed positions 5-6 and 8-9, so the string
                        // must follow a yyyy-MM-dd style layout. For example, "0000-11-11" gives
                        // month 11 and day 11, which becomes 11 November of _Rok. A shorter
                        // string, non-digits, or an impossible date such as 29 February in a
                        // non-leap year throws, and that exception leaves this method.
                        string mStr = _DniSwD.Substring(5, 2);
                        string dStr = _DniSwD.Substring(8, 2);
                        settedDay = new DateTime(_rok, Convert.ToInt32(mStr), Convert.ToInt32(dStr));
                        // December 24 built this way is left untouched when the target year is
                        // below the year in the check. From that year onward it is handled like
                        // any other entry.
                        if (settedDay.Day == 24 && settedDay.Month == 12 && settedDay.Year < 2025)
                        {

                        }
                        else
                        {
                            OP_KALBLib.IDzien dzienDocelowy = null;

                            try
                            {
                                dzienDocelowy = _kalendarz.get_DzienInfoAll(settedDay);
                            }
                            catch (COMException ex)
                            {
                                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                                if (optimaMessageId != null)
                                {
                                    if (optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                                    {
                                        // When the holiday has no record, a new day is added at
                                        // the holiday date. The date that is stored in the list
                                        // comes from that new record.
                                        dzienDocelowy = _kalendarz.AddNew(settedDay);
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            //czy zamieniamy to co jest, czy kopiujemy
                            if ((_ZastapTypowane ? true : (dzienDocelowy.TypObiektu == OP_KALBLib.TypObiektuDzienEnum.tobDefiniowany)))
                            {
                                // The type is set before the description here, the reverse of the
                                // dated branch; both branches end with the same type and
                                // description.
                                dzienDocelowy.Typ = OP_KALBLib.TypyDniEnum.tdWolny;
                                OP_KALBLib.OpisDzienWolny opisDniaWolnego;
                                opisDniaWolnego = (OP_KALBLib.OpisDzienWolny)_session.CreateObject("CDN.OpisyDzienWolny", "ODW_Standardowy = 2");
                                dzienDocelowy.OpisDzienWolny = opisDniaWolnego;
                                listaDataSwiateczna.Add(dzienDocelowy.Data);
                                listaDzienDocelowy.Add(dzienDocelowy);
                            }
                        }
                    }
                }
            }


            #endregion

            // Called once per calendar after all entries have been read. The dates are in
            // collection order.
            UpdateWorkHours(listaDzienDocelowy, listaDataSwiateczna, _ZastapTypowane, _kalendarz, _session);
        }


        /// <summary>
        /// For each collected date, asks CzyKopiujemyDzien whether to rewrite the day. If it
        /// returns true, the day is set to tdWolny with the standard free-day description, and
        /// every hour entry gets an empty time span and the default zone.
        /// </summary>
        private void UpdateWorkHours(List<OP_KALBLib.IDzien> swieta, List<DateTime> daty, bool _ZastapTypowane, OP_KALBLib.IKalendarzObj kalendarz, ISession _OptSess)
        {

            // NullDateTime is used as both the start and the end of each hour entry, so the two
            // are always equal.
            var startDayTime = DateTimeExtensions.NullDateTime;
            // The zone is loaded once by the Dst_Standardowy filter and assigned to every hour
            // entry below.
            var defaultZone = (OP_KALBLib.Strefa)_OptSess.CreateObject("CDN.Strefy", "Dst_Standardowy=" + Convert.ToString(99));


            foreach (var swieto in daty)
            {
                OP_KALBLib.IDzien swietaDzien = null;

                OP_KALBLib.TypyDniEnum typyDniPracyMiesiecznej = OP_KALBLib.TypyDniEnum.tdWolny;

                // If get_Dzien finds the day and replacement is on, the record is deleted and
                // recreated, so anything written to it earlier in WstawSwieta is lost before the
                // settings below are applied again. If this returns false, the date is left
                // unchanged.
                if (CzyKopiujemyDzien(kalendarz, swieto, _ZastapTypowane, ref swietaDzien))
                {
                    swietaDzien.Typ = typyDniPracyMiesiecznej;

                    OP_KALBLib.OpisDzienWolny opisDniaWolnego;
                    try
                    {
                        opisDniaWolnego = (OP_KALBLib.OpisDzienWolny)_OptSess.CreateObject("CDN.OpisyDzienWolny", "ODW_Standardowy = 2");
                    }
                    catch (COMException)
                    {
                        // If the description cannot be loaded, this date is skipped and the loop
                        // continues.
                        continue;
                    }
                    swietaDzien.OpisDzienWolny = opisDniaWolnego;

                    CDNBase.ICollection Godzina;
                    try
                    {
                        Godzina = swietaDzien.Godziny;
                    }
                    catch
                    {
                        // A failure while reading the hours ends the whole method, so later dates
                        // in the list are not updated.
                        return;
                    }
                    foreach (OP_KALBLib.Godzina currentGodzina in Godzina)
                    {
                        currentGodzina.OdGodziny = startDayTime;
                        currentGodzina.DoGodziny = startDayTime;
                        currentGodzina.Strefa = defaultZone;
                    }
                }
            }
        }



        /// <summary>
        /// Copies one calendar day onto another: type, free-day description, hour entries, manual
        /// parent, absence and settlement type. It then marks the target's source as
        /// tzdBezposrednio.
        /// </summary>
        public void KopiujDzienKonfiguracja(OP_KALBLib.IDzien from, OP_KALBLib.IDzien to, OP_KALBLib.IKalendarzObj kal)
        {
            to.Typ = from.Typ;
            try
            {
                // If reading or assigning the description throws, the target gets null instead and
                // the copy continues.
                to.OpisDzienWolny = from.OpisDzienWolny;
            }
            catch
            {
                to.OpisDzienWolny = null;
            }
            //kasujemy Godziny, potem tworzymy kopie i przypisujemy
            foreach (OP_KALBLib.IGodzina go in to.Godziny)
            {
                to.Godziny.Delete(go);
            }
            foreach (OP_KALBLib.IGodzina go in from.Godziny)
            {
                // AddNew with Type.Missing adds an empty entry that is then filled field by field.
                // Each copied hour is therefore a new record on the target day.
                OP_KALBLib.IGodzina newGo = (OP_KALBLib.IGodzina)to.Godziny.AddNew(Type.Missing);
                newGo.LP = go.LP;
                newGo.OdGodziny = go.OdGodziny;
                newGo.DoGodziny = go.DoGodziny;
                newGo.Strefa = go.Strefa;
                newGo.Uwagi = go.Uwagi;
            }
            to.ManualParent = from.ManualParent;
            to.Nieobecnosc = from.Nieobecnosc;
            to.TypManualnegoParenta = from.TypManualnegoParenta;
            to.TypRozliczenia = from.TypRozliczenia;
            // The source is set to direct regardless of the source day's Zrodlo.
            to.Zrodlo = OP_KALBLib.TypZrodlaDniaEnum.tzdBezposrednio;
        }

        /// <summary>
        /// Work-time version: copies the type and the hour entries, including department, overtime
        /// and project fields. It copies neither the free-day description nor Nieobecnosc.
        /// </summary>
        public void KopiujDzienCzasPracy(OP_KALBLib.IDzien from, OP_KALBLib.IDzien to, OP_KALBLib.ICzasPracy kal)
        {
            to.Typ = from.Typ;
            //kasujemy Godziny, potem tworzymy kopie i przypisujemy
            foreach (OP_KALBLib.GodzinaPracy go in to.Godziny)
            {
                to.Godziny.Delete(go);
            }
            foreach (OP_KALBLib.GodzinaPracy go in from.Godziny)
            {
                OP_KALBLib.GodzinaPracy newGo = (OP_KALBLib.GodzinaPracy)to.Godziny.AddNew(Type.Missing);
                newGo.LP = go.LP;
                newGo.OdGodziny = go.OdGodziny;
                newGo.DoGodziny = go.DoGodziny;
                newGo.Strefa = go.Strefa;
                newGo.Uwagi = go.Uwagi;
                newGo.Dzial = go.Dzial;
                newGo.OdbNadg = go.OdbNadg;
                newGo.Projekt = go.Projekt;
            }
            to.ManualParent = from.ManualParent;
            to.TypManualnegoParenta = from.TypManualnegoParenta;
            to.TypRozliczenia = from.TypRozliczenia;
            to.Zrodlo = OP_KALBLib.TypZrodlaDniaEnum.tzdBezposrednio;
        }

        /// <summary>
        /// Work-plan version: the same as the calendar copy, plus UwagiPlanu, Dzial, OdbNadg and
        /// Projekt on each hour entry.
        /// </summary>
        public void KopiujDzienPlanPracy(OP_KALBLib.IDzien from, OP_KALBLib.IDzien to, OP_KALBLib.IPlanPracy kal)
        {
            to.Typ = from.Typ;
            try
            {
                to.OpisDzienWolny = from.OpisDzienWolny;
            }
            catch
            {
                to.OpisDzienWolny = null;
            }
            //kasujemy Godziny, potem tworzymy kopie i przypisujemy
            foreach (OP_KALBLib.GodzinaPlanu go in to.Godziny)
            {
                to.Godziny.Delete(go);
            }
            foreach (OP_KALBLib.GodzinaPlanu go in from.Godziny)
            {
                OP_KALBLib.GodzinaPlanu newGo = (OP_KALBLib.GodzinaPlanu)to.Godziny.AddNew(Type.Missing);
                newGo.LP = go.LP;
                newGo.OdGodziny = go.OdGodziny;
                newGo.DoGodziny = go.DoGodziny;
                newGo.Strefa = go.Strefa;
                newGo.Uwagi = go.Uwagi;
                newGo.UwagiPlanu = go.UwagiPlanu;
                newGo.Dzial = go.Dzial;
                newGo.OdbNadg = go.OdbNadg;
                newGo.Projekt = go.Projekt;
            }
            to.ManualParent = from.ManualParent;
            to.Nieobecnosc = from.Nieobecnosc;
            to.TypManualnegoParenta = from.TypManualnegoParenta;
            to.TypRozliczenia = from.TypRozliczenia;
            to.Zrodlo = OP_KALBLib.TypZrodlaDniaEnum.tzdBezposrednio;
        }


        /// <summary>
        /// Decides whether UpdateWorkHours may rewrite a date. When it may, it passes back a newly
        /// added day through the ref parameter.
        /// </summary>
        private bool CzyKopiujemyDzien(OP_KALBLib.IKalendarzObj kalendarz, DateTime data, bool zastapTypowane, ref OP_KALBLib.IDzien dzienDocelowy)
        {
            bool kopiuj = false;
            bool dzienNieIstnieje = false;
            bool istniejeError = false;

            try
            {
                // Only a possible exception matters here; the returned day is discarded.
                kalendarz.get_Dzien(data);
            }
            catch (COMException ex)
            {
                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                if (optimaMessageId != null && optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                {
                    dzienNieIstnieje = true;
                }
                else
                {
                    istniejeError = true;
                }
            }

            // Outcomes: any other error gives false; an existing day without replacement gives
            // false; an existing day with replacement is deleted and re-added, giving true; a
            // missing day is added, giving true.
            if (istniejeError)
            {
                kopiuj = false;
            }
            else if (!dzienNieIstnieje && !zastapTypowane)
            {
                kopiuj = false;
            }
            else if (!dzienNieIstnieje && zastapTypowane)
            {
                kalendarz.Delete(data);
                dzienDocelowy = kalendarz.AddNew(data);
                kopiuj = true;
            }
            else if (dzienNieIstnieje)
            {
                dzienDocelowy = kalendarz.AddNew(data);
                kopiuj = true;
            }

            return kopiuj;
        }

        /// <summary>
        /// Returns true when get_Dzien throws a COMException, whether the day is missing or the
        /// lookup failed for another reason. Returns false when the day is found. Exceptions of
        /// other types propagate.
        /// </summary>
        public bool czyKopiujemyDzienKonfiguracja(OP_KALBLib.IKalendarzObj kalendarz, DateTime data)
        {
            bool dzienNieIstnieje = false;
            bool istniejeError = false;

            try
            {
                kalendarz.get_Dzien(data);
            }
            catch (COMException ex)
            {
                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                if (optimaMessageId != null && optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                {
                    dzienNieIstnieje = true;
                }
                else
                {
                    istniejeError = true;
                }
            }


            if (dzienNieIstnieje | istniejeError)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a day to edit through the ref parameter, and returns whether it did. An existing
        /// day with czyPobieraj true and zamieniaj false gives that day and true. An existing day
        /// with zamieniaj true is deleted and a new empty day is returned, whatever czyPobieraj is.
        /// A missing day is always added. Any other COM error returns false and leaves
        /// dzienDocelowy as it was passed in.
        /// </summary>
        public bool PobierzDzienEdycjaKonfiguracja(ref OP_KALBLib.IDzien dzienDocelowy, OP_KALBLib.IKalendarzObj kalendarz, DateTime data, bool zamieniaj, bool czyPobieraj)
        {
            bool praw = false;
            bool dzienNieIstnieje = false;
            bool istniejeError = false;

            try
            {
                kalendarz.get_Dzien(data);
            }
            catch (COMException ex)
            {
                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                if (optimaMessageId != null && optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                {
                    dzienNieIstnieje = true;
                }
                else
                {
                    istniejeError = true;
                }
            }

            if (istniejeError)
            {
                praw = false;
            }
            else if (!dzienNieIstnieje && !zamieniaj && !czyPobieraj)
            {
                praw = false;
            }
            else if (!dzienNieIstnieje && zamieniaj)//zamiana wymagana, ale wymaga wczesniego skasowania dnia obecnego
            {
                kalendarz.Delete(data);
                dzienDocelowy = kalendarz.AddNew(data);
                praw = true;
            }
            else if (dzienNieIstnieje)//nie ma edytowanego dnia
            {
                dzienDocelowy = kalendarz.AddNew(data);
                praw = true;
            }
            else if (czyPobieraj)
            {
                // A second get_Dzien call; the first one only checked whether the day exists.
                dzienDocelowy = kalendarz.get_Dzien(data);
                praw = true;
            }

            return praw;
        }

        /// <summary>
        /// Same decision table as PobierzDzienEdycjaKonfiguracja, applied to a work plan.
        /// </summary>
        public bool PobierzDzienEdycjaPlanPracy(ref OP_KALBLib.IDzien dzienDocelowy, OP_KALBLib.IPlanPracy kalendarz, DateTime data, bool zamieniaj, bool czyPobieraj)
        {
            bool praw = false;
            bool dzienNieIstnieje = false;
            bool istniejeError = false;

            try
            {
                kalendarz.get_Dzien(data);

            }
            catch (COMException ex)
            {
                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                if (optimaMessageId != null && optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                {
                    dzienNieIstnieje = true;
                }
                else
                {
                    istniejeError = true;
                }
            }

            if (istniejeError)
            {
                praw = false;
            }
            else if (!dzienNieIstnieje && !zamieniaj && !czyPobieraj)
            {
                praw = false;
            }
            else if (!dzienNieIstnieje && zamieniaj)//zamiana wymagana, ale wymaga wczesniego skasowania dnia obecnego
            {
                kalendarz.Delete(data);
                dzienDocelowy = kalendarz.AddNew(data);
                praw = true;
            }
            else if (dzienNieIstnieje)//nie ma edytowanego dnia
            {
                dzienDocelowy = kalendarz.AddNew(data);
                praw = true;
            }
            else if (czyPobieraj)
            {
                dzienDocelowy = kalendarz.get_Dzien(data);
                praw = true;
            }

            return praw;
        }

        /// <summary>
        /// Same decision table again, applied to a work-time record.
        /// </summary>
        public bool PobierzDzienEdycjaCzasPracy(ref OP_KALBLib.IDzien dzienDocelowy, OP_KALBLib.ICzasPracy kalendarz, DateTime data, bool zamieniaj, bool czyPobieraj)
        {
            bool praw = false;
            bool dzienNieIstnieje = false;
            bool istniejeError = false;

            try
            {
                kalendarz.get_Dzien(data);

            }
            catch (COMException ex)
            {
                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                if (optimaMessageId != null && optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                {
                    dzienNieIstnieje = true;
                }
                else
                {
                    istniejeError = true;
                }
            }

            if (istniejeError)
            {
                praw = false;
            }
            else if (!dzienNieIstnieje && !zamieniaj && !czyPobieraj)
            {
                praw = false;
            }
            else if (!dzienNieIstnieje && zamieniaj)//zamiana wymagana, ale wymaga wczesniego skasowania dnia obecnego
            {
                kalendarz.Delete(data);
                dzienDocelowy = kalendarz.AddNew(data);
                praw = true;
            }
            else if (dzienNieIstnieje)//nie ma edytowanego dnia
            {
                dzienDocelowy = kalendarz.AddNew(data);
                praw = true;
            }
            else if (czyPobieraj)
            {
                dzienDocelowy = kalendarz.get_Dzien(data);
                praw = true;
            }

            return praw;
        }

        /// <summary>
        /// Works like czyKopiujemyDzienKonfiguracja for a work plan: true when the lookup throws
        /// any COMException, false when the day is found.
        /// </summary>
        public bool czyKopiujemyDzienPlanPracy(OP_KALBLib.IPlanPracy _planPracy, DateTime dateTime)
        {
            bool dzienNieIstnieje = false;
            bool istniejeError = false;

            try
            {
                _planPracy.get_Dzien(dateTime);
            }
            catch (COMException ex)
            {
                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                if (optimaMessageId != null && optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                {
                    dzienNieIstnieje = true;
                }
                else
                {
                    istniejeError = true;
                }
            }

            if (dzienNieIstnieje | istniejeError)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the day has an absence, or when the employee's history record in
        /// effect on that date has ZestCzasuPracy above 2. Otherwise returns true.
        /// </summary>
        public bool czyKopiujemyDzienCzasuPracy(OP_KALBLib.ICzasPracy _czasPracy, DateTime dateTime)
        {
            bool jestNieobec = false;
            try
            {
                // If get_DzienInfoAll throws, jestNieobec stays false and get_Dzien is not
                // reached. Any COMException here is ignored, and the history check still runs.
                jestNieobec = (_czasPracy.get_DzienInfoAll(dateTime).Nieobecnosc != null);
                _czasPracy.get_Dzien(dateTime);
            }
            catch (COMException)
            {

            }

            if (jestNieobec) { return false; }

            // This is outside the try, so a failure while reading the employee or the history
            // propagates to the caller.
            if (((CDNPrac.IHistoria)((CDNPrac.IPracownik)_czasPracy.Pracownik).GetHistoriaAktualna(dateTime, 0)).ZestCzasuPracy > 2) { return false; }
            return true;
        }

        /// <summary>
        /// Returns true when an absence is set, when a lookup reports OP_RECORD_NOT_EXIST, or when
        /// ZestCzasuPracy is above 2. Other COM errors are ignored and fall through to the history
        /// check, so a missing day counts here but not in czyKopiujemyDzienCzasuPracy.
        /// </summary>
        public bool czyNieobecnosc(OP_KALBLib.ICzasPracy _czasPracy, DateTime dateTime)
        {
            bool istniejeError = false;
            bool jestNieobec = false;

            try
            {
                // Once an absence is found, a later not-exist error from get_Dzien does not change
                // the result; both cases return true.
                if (_czasPracy.get_DzienInfoAll(dateTime).Nieobecnosc != null)
                {
                    jestNieobec = true;
                }
                _czasPracy.get_Dzien(dateTime);
            }
            catch (COMException ex)
            {
                var optimaMessageId = ex.ErrorCode.ToOptimaMessageId();
                if (optimaMessageId != null && optimaMessageId == OptimaMessageId.OP_RECORD_NOT_EXIST)
                {
                    istniejeError = true;
                }

            }

            if (jestNieobec | istniejeError)
            {
                return true;
            }

            if (((CDNPrac.IHistoria)((CDNPrac.IPracownik)_czasPracy.Pracownik).GetHistoriaAktualna(dateTime, 0)).ZestCzasuPracy > 2) { return true; }
            return false;

        }

        /// <summary>
        /// Resets only the HRM check flag; the run fields keep their values.
        /// </summary>
        public void ClearCacheOnLogout()
        {
            pominSprawdzanieDokumentowZHRM = false;
        }

        /// <summary>
        /// Returns true as soon as any hour entry of the day uses a zone whose Nieaktywny equals 1.
        /// A COMException, such as the one for a missing day, gives false. This version reads the
        /// day with get_DzienInfoAll, while the plan and calendar versions use get_Dzien.
        /// </summary>
        public bool CzyStrefaNiekatywnaDzienCzasPracy(ICzasPracy _czasPracy, DateTime dateTime)
        {
            try
            {
                // The dynamic type resolves Godziny and Strefa at run time. A binder error is not
                // a COMException, so it is not caught here.
                dynamic godziny = _czasPracy.get_DzienInfoAll(dateTime).Godziny;
                foreach (var zone in godziny)
                {
                    if (((IStrefa)zone.Strefa).Nieaktywny == 1)
                        return true;
                }
            }
            catch (COMException) { }

            return false;
        }
        /// <summary>
        /// Same zone check, for a work-plan day read with get_Dzien.
        /// </summary>
        public bool CzyStrefaNiekatywnaDzienPlanPracy(IPlanPracy _planPracy, DateTime dateTime)
        {
            try
            {
                dynamic godziny = _planPracy.get_Dzien(dateTime).Godziny;
                foreach (var zone in godziny)
                {
                    if (((IStrefa)zone.Strefa).Nieaktywny == 1)
                        return true;
                }
            }
            catch (COMException) { }

            return false;
        }
        /// <summary>
        /// Same zone check, for a calendar day read with get_Dzien.
        /// </summary>
        public bool CzyStrefaNiekatywnaDzienKalendarz(IKalendarzObj _kalendarz, DateTime dateTime)
        {
            try
            {
                dynamic godziny = _kalendarz.get_Dzien(dateTime).Godziny;
                foreach (var zone in godziny)
                {
                    if (((IStrefa)zone.Strefa).Nieaktywny == 1)
                        return true;
                }
            }
            catch (COMException) { }

            return false;
        }
        #endregion

        #endregion
    }
}
