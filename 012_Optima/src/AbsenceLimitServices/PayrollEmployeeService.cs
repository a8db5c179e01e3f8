/*
 * Applies payroll and HR changes to employees, departments, calendars, leave limits and
 * declarations through a COM session that the caller supplies. The lookup methods turn a name or
 * code into a numeric id with parameterized SQL and then load the object with session.CreateObject
 * and an id filter. Most public operations follow one path: find the employee by code, often add a
 * dated history record copied from the one in effect, set fields on it, call session.Save and
 * return true. Any exception inside an operation is caught and becomes false. Between calls the
 * class keeps only the context, which provides SQL helpers, data readers and login configuration.
 */
namespace AbsenceLimitServices;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using FenvoVexReaders;
using KadryPreReaders;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;
using Optima.Common.Messages;
using SmartAssembly.Attributes;

/// <summary>
/// Stateless apart from the context, so one instance can serve many sessions. Each public method
/// does its own lookups and saves on the session it is given.
/// </summary>
[DoNotPruneAttribute]
[DoNotPruneTypeAttribute]
internal class PayrollEmployeeService
{
	/// <summary>
	/// Supplies SqlUtils for the id queries, the data readers' constructors and the connection
	/// passed to the declaration service.
	/// </summary>
	private readonly OptimaContext context;
	public PayrollEmployeeService(OptimaContext optimaContext)
	{
		this.context = optimaContext;
	}
	/// <summary>
	/// When no class row matches, klasaId stays 0 and is still passed to CreateObject. Unlike
	/// FindEmployee, this method has no early return for a missing row.
	/// </summary>
	public OP_KALB2Lib.IKlasaAtrybutow FindAttributeClass(CDNBase.IAdoSession session, string className)
	{
		int klasaId = 0;
		string sqlClassId = "select ATK_AtkId from cdn.OAtrybutyKlasy where ATK_Nazwa = @name";
		SqlParameter paramClassName = new SqlParameter("@name", SqlDbType.NVarChar) { Value = className };
		// Only the first value of the result is read, so when several classes share a name the
		// first row returned wins.
		object[] klasaAtrybutowValues = this.context.Data.SqlUtils.GetSqlValues(sqlClassId, false, paramClassName);
		if (klasaAtrybutowValues != null && klasaAtrybutowValues.Length > 0)
			klasaId = Convert.ToInt32(klasaAtrybutowValues[0]);
		return session.CreateObject("CDNKalend.KlasyAtrybutow", "ATK_AtkId=" + klasaId) as OP_KALB2Lib.IKlasaAtrybutow;
	}
	/// <summary>
	/// Same pattern as FindAttributeClass: the name is matched on TWP_Nazwa, and an id of 0 is
	/// still handed to CreateObject when nothing matches.
	/// </summary>
	public CDNPlcfg.ITypSkladnika FindSalaryComponentType(CDNBase.IAdoSession session, string skName)
	{
		int skladnikId = 0;
		string sqlSkladnikId = "select TWP_TwpId from cdn.TypWyplata where TWP_Nazwa = @name";
		SqlParameter paramSkladnik = new SqlParameter("@name", SqlDbType.NVarChar) { Value = skName };
		object[] skladnikValues = this.context.Data.SqlUtils.GetSqlValues(sqlSkladnikId, false, paramSkladnik);
		if (skladnikValues != null && skladnikValues.Length > 0)
			skladnikId = Convert.ToInt32(skladnikValues[0]);
		return session.CreateObject("CDNPlcfg.TypySkladnikow", "TWP_TwpId=" + skladnikId) as CDNPlcfg.ITypSkladnika;
	}
	/// <summary>
	/// Matches the employee code (PRA_Kod), not a display name, and takes only the first match. A
	/// non-positive id returns null, and every public operation below checks for that null before
	/// doing anything.
	/// </summary>
	public CDNPrac.IPracownik FindEmployee(CDNBase.IAdoSession session, string praName)
	{
		KadryPreDataReader reader = new KadryPreDataReader(this.context);
		int pracownikId = ((IDataReaderQueryResult)reader.Select("TOP 1 PRA_PraId").FromDefaultSource().Where("PRA_Kod = @name"))
			.GetSqlInt(new[] { new SqlParameter("@name", SqlDbType.NVarChar) { Value = praName } });
		if (pracownikId > 0)
			return session.CreateObject("CDN.Pracownicy", "PRA_PraId=" + pracownikId) as CDNPrac.IPracownik;
		return null;
	}
	/// <summary>
	/// Matches the department by name with TOP 1. A non-positive id returns null instead of an
	/// object.
	/// </summary>
	public CDNPrac.IDzial FindDepartment(CDNBase.IAdoSession session, string dzialName)
	{
		FenvoVexDataReader reader = new FenvoVexDataReader(this.context);
		int dzialId = ((IDataReaderQueryResult)reader.Select("TOP 1 DZL_DzlId").FromDefaultSource().Where("DZL_Nazwa = @name"))
			.GetSqlInt(new[] { new SqlParameter("@name", SqlDbType.NVarChar) { Value = dzialName } });
		if (dzialId > 0)
			return session.CreateObject("CDNPrac.Dzialy", "DZL_DzlId=" + dzialId) as CDNPrac.IDzial;
		return null;
	}
	/// <summary>
	/// Every caller in this class omits the date, so the far-future default is what they get. The
	/// record returned is whatever the Historia indexer gives for that key.
	/// </summary>
	public CDNPrac.IHistoria GetEmployeeHistory(CDNPrac.IPracownik pracownik, DateTime? date = null)
	{
		if (!date.HasValue)
			date = new DateTime(2999, 12, 31);
		return pracownik.Historia[date] as CDNPrac.IHistoria;
	}

	/// <summary>
	/// A positive stdNieob selects by the standard-type column and ignores nazwaNieob. For example,
	/// AddAbsenceDay passes an empty name with 100. Zero or a negative value selects by name. When
	/// nothing matches, id 0 is still passed to CreateObject.
	/// </summary>
	public OP_KALBLib.ITypNieobecnosci FindAbsenceType(CDNBase.IAdoSession session, string nazwaNieob, int stdNieob)
	{
		int nieobId = 0;
		string sqlNieobId;
		SqlParameter paramNieob;
		if (stdNieob > 0)
		{
			sqlNieobId = "select TNB_TnbId from cdn.TypNieobec where TNB_Standardowy = @stn";
			paramNieob = new SqlParameter("@stn", SqlDbType.Int) { Value = stdNieob };
		}
		else
		{
			sqlNieobId = "select TNB_TnbId from cdn.TypNieobec where TNB_Nazwa = @name";
			paramNieob = new SqlParameter("@name", SqlDbType.NVarChar) { Value = nazwaNieob };
		}
		object[] nieobValues = this.context.Data.SqlUtils.GetSqlValues(sqlNieobId, false, paramNieob);
		if (nieobValues != null && nieobValues.Length > 0)
			nieobId = Convert.ToInt32(nieobValues[0]);
		return session.CreateObject("CDNKalend.TypyNieobecnosci", "TNB_TnbId=" + nieobId) as OP_KALBLib.ITypNieobecnosci;
	}

	/// <summary>
	/// Resolves the calendar by exact KAL_Nazwa. ApplyHolidayCalendar and AssignCalendar both rely
	/// on it.
	/// </summary>
	public OP_KALBLib.IKalendarz FindCalendar(CDNBase.IAdoSession session, string kalName)
	{
		int calendarId = 0;
		string sqlCalendarId = "SELECT KAL_KalId FROM cdn.Kalendarze WHERE KAL_Nazwa = @name";
		SqlParameter paramCalendar = new SqlParameter("@name", SqlDbType.NVarChar) { Value = kalName };
		object[] calendarValues = this.context.Data.SqlUtils.GetSqlValues(sqlCalendarId, false, paramCalendar);
		if (calendarValues != null && calendarValues.Length > 0)
			calendarId = Convert.ToInt32(calendarValues[0]);
		return session.CreateObject("CDN.Kalendarze", "KAL_KalId=" + calendarId) as OP_KALBLib.IKalendarz;
	}

	/// <summary>
	/// Copies the history record in effect at pracDate into a new record that starts on pracDate.
	/// Callers then change just the fields they need on that copy. Returns null when no record
	/// exists at that date, and also when any step of the copy throws.
	/// </summary>
	public CDNPrac.IHistoria CreateEmployeeHistoryEntry(CDNBase.IAdoSession session, CDNPrac.IPracownik pracownik, DateTime pracDate)
	{
		CDNPrac.IHistoria lastPracHist = pracownik.Historia[pracDate] as CDNPrac.IHistoria;
		if (lastPracHist == null)
			return null;

		try
		{
			// AddNew receives the existing record, so the new entry begins as a copy of it before
			// its start date is moved.
			CDNPrac.IHistoria newPracHist = (pracownik.Historia.AddNew(lastPracHist)) as CDNPrac.IHistoria;
			pracownik.TrybEdycji = 20;
			newPracHist.Aktualizacja = 1;
			newPracHist.Okres.Od = pracDate;
			// The payment schema and thresholds are copied by a separate service bound to the same
			// session, because the plain AddNew copy does not carry them over.
			CDNPlcfg.PracSerwisClass serwis = new CDNPlcfg.PracSerwisClass();
			serwis.Sesja = session as CDNBase.AdoSession;
			serwis.KopiujSchematPlatnosci(newPracHist);
			serwis.KopiujProgi(newPracHist);
			return newPracHist;
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Returns the highest numeric suffix among the resource names for the declaration type, or 0
	/// when none parse. For example, "x_30" yields 30, while "x_30.xml" and "a_b_30" are skipped.
	/// CreateTaxDeclaration swaps 0 for a fixed version.
	/// </summary>
	public int GetLatestDeclarationVersion(CDNDeklaracje.TypDeklarEnum typ)
	{
		int VersionInRes = 0;
		CDNDeklaracje.IDBService baza = new CDNDeklaracje.DBServiceClass();
		string[] files = baza.WebResources(this.context.LoginData.Login.Application.Configuration.Connection, (int)typ);
		Array.Sort(files);
		foreach (string f in files)
		{
			string[] fileParts = f.Split('_');
			int fileVersion;
			// Only names that split into exactly two parts with an integer second part count. A
			// larger value replaces the running maximum, so the sort order does not change the
			// result.
			if ((fileParts.Count() == 2) && int.TryParse(fileParts[1], out fileVersion) && (VersionInRes < fileVersion))
			{
				VersionInRes = fileVersion;
			}
		}
		return VersionInRes;
	}

	/// <summary>
	/// Turns the day into a day off with the given zone and description. Hours after the first
	/// entry are deleted, and the first entry is kept with an empty span.
	/// </summary>
	public void SetCalendarDayOff(OP_KALBLib.IKalendarz kalendarz, DateTime calDay, OP_KALBLib.Strefa strefa, OP_KALBLib.OpisDzienWolny opDw)
	{
		OP_KALBLib.IDzien dzien = null;
		try
		{
			// A missing day surfaces as a COMException. When the error code maps to the not-found
			// message, the day is created instead. Any other COM error leaves dzien null, so the
			// method returns without changing anything.
			dzien = kalendarz.get_Dzien(calDay);
		}
		catch (System.Runtime.InteropServices.COMException exc)
		{
			OptimaMessageId? messageId = exc.ErrorCode.ToOptimaMessageId();
			if (messageId != null && messageId == OptimaMessageId.InsDataNotFoundInKalendar)
			{
				dzien = kalendarz.AddNew(calDay);
			}
		}
		if (dzien != null)
		{
			dzien.Typ = OP_KALBLib.TypyDniEnum.tdDzienWolny;
			dzien.OpisDzienWolny = opDw;
			CDNBase.ICollection godziny = dzien.Godziny as CDNBase.ICollection;
			foreach (OP_KALBLib.IGodzina godzina in godziny)
			{
				//usunięcie wszystkich godzin z dnia swiatecznego
				//z wyjątkiem pierwszej godziny normatywnej
				if (godzina.LP == 1)
				{
					// Both bounds are set to the same value, so the kept entry covers no time and
					// only carries the zone.
					godzina.OdGodziny = new DateTime(1899, 12, 30, 0, 0, 0);
					godzina.DoGodziny = new DateTime(1899, 12, 30, 0, 0, 0);
					godzina.Strefa = strefa;
				}
				else
				{
					godziny.Delete(godzina);
				}
			}
		}
	}

	/// <summary>
	/// Adds a new salary component to the employee, named after the component type and valid from
	/// skOkresOd. Returns false when the employee is not found, when the type lookup yields null,
	/// or when anything throws.
	/// </summary>
	public bool AssignSalaryComponent(CDNBase.IAdoSession session, string praName, string skName, DateTime skOkresOd)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPlcfg.ITypSkladnika typSkl = this.FindSalaryComponentType(session, skName);
				if (typSkl != null)
				{
					CDNPrac.IDodatek dodSkl = pracownik.Dodatki.AddNew(Type.Missing) as CDNPrac.IDodatek;
					// The component's history is indexed by the new component's own ID to reach
					// its first history record, which holds the type, name and start date.
					CDNPrac.IDodatekHis hisDodSkl = dodSkl.Historia[dodSkl.ID] as CDNPrac.IDodatekHis;
					hisDodSkl.Skladnik.TypSkladnika = typSkl as CDNPlcfg.TypSkladnika;
					hisDodSkl.Nazwa = typSkl.Nazwa;
					dodSkl.Nazwa = typSkl.Nazwa;
					hisDodSkl.Wazny.Od = skOkresOd;
					session.Save();
					return true;
				}
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// The rate is written on a new history entry starting at dataBiez. It is saved only when that
	/// entry has an employment period whose start lies after the cutoff in the condition. Otherwise
	/// the method returns false without calling Save.
	/// </summary>
	public bool SetEmploymentRate(CDNBase.IAdoSession session, string praName, DateTime dataBiez, decimal nowaStawka)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, dataBiez);
				if (pracHist != null)
				{
					CDNBase.IPeriodExt zatrudnienie = pracHist.Zatrudnienie;
					if (zatrudnienie != null && zatrudnienie.Od > new DateTime(1900, 12, 30))
					{
						pracHist.Etat.Stawka = nowaStawka;
						session.Save();
						return true;
					}
				}
			}
		}
		catch
		{
			return false;
		}
		return false;
	}

	/// <summary>
	/// If the history entry cannot be created, the department is not set, but Save still runs and
	/// the method returns true. Only a missing employee or department, or an exception, gives
	/// false.
	/// </summary>
	public bool AssignDepartment(CDNBase.IAdoSession session, string praName, DateTime dataBiez, string nazdzial)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IDzial dzial = this.FindDepartment(session, nazdzial);
				if (dzial != null)
				{
					CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, dataBiez);
					if (pracHist != null)
						pracHist.Dzial = dzial as CDNPrac.Dzial;
					session.Save();
					return true;
				}
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Ends every insurance that is active on the employee's current record, without creating a new
	/// history entry. Each active branch gets the end date dataBiez and the same numeric code.
	/// </summary>
	public bool SetInsuranceDetails(CDNBase.IAdoSession session, string praName, DateTime dataBiez, string kod)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria hist = this.GetEmployeeHistory(pracownik);
				if (hist != null)
				{
					CDNPrac.IUbezpieczenie ubezp = hist.Ubezp;

					// kod is converted only inside branches that apply. A non-numeric code
					// therefore makes the method return false through the catch when any branch
					// runs. When no branch runs, it still saves and returns true.
					if (ubezp.JestEmerytal > 0 || ubezp.JestDobrEmerytal > 0)
					{
						ubezp.EmerDo = dataBiez;
						ubezp.EmerKod = Convert.ToInt32(kod);
					}
					if (ubezp.JestRentowe > 0 || ubezp.JestDobrRentowe > 0)
					{
						ubezp.RentDo = dataBiez;
						ubezp.RentKod = Convert.ToInt32(kod);
					}
					//fundusze chorobowe
					if (ubezp.JestChorobowe > 0 || ubezp.JestDobrChorobowe > 0)
					{
						ubezp.ChorDo = dataBiez;
						ubezp.ChorKod = Convert.ToInt32(kod);
					}
					if (ubezp.JestWypad > 0)
					{
						ubezp.WypadDo = dataBiez;
						ubezp.WypadKod = Convert.ToInt32(kod);
					}
					// Health insurance is detected by its start date being after the cutoff, or by
					// the voluntary flag. No separate mandatory flag is consulted for it.
					if (ubezp.ZdrowOd > new DateTime(1900, 1, 1) || ubezp.JestDobrZdrow > 0)
					{
						ubezp.ZdrowDo = dataBiez;
						ubezp.ZdrowKod = Convert.ToInt32(kod);
					}
					session.Save();
					return true;
				}

			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Same flow as AssignDepartment: a missing history entry still leads to Save and true.
	/// </summary>
	public bool AssignCalendar(CDNBase.IAdoSession session, string praName, DateTime dataBiez, string kalName)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				OP_KALBLib.IKalendarz kalendarz = this.FindCalendar(session, kalName);
				if (kalendarz != null)
				{
					CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, dataBiez);
					if (pracHist != null)
						pracHist.Kalendarz = kalendarz;
					session.Save();
					return true;
				}
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// stPodatk defaults to 1 when the caller omits it. A failed history copy still saves and
	/// returns true.
	/// </summary>
	public bool SetTaxBracket(CDNBase.IAdoSession session, string praName, DateTime dataBiez, int stPodatk = 1)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, dataBiez);
				if (pracHist != null)
				{
					pracHist.Podatki.ProgiPodatkowe = stPodatk;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// The degree arrives as text and must parse to 0–4. For example, "2" passes, while "5" or "2a"
	/// return false before any lookup. The new history entry starts at okresOd, and the disability
	/// period runs from okresOd to okresDo.
	/// </summary>
	public bool SetDisabilityStatus(CDNBase.IAdoSession session, string praName, string stopNiepelnosp, DateTime okresOd, DateTime okresDo)
	{
		try
		{
			int stopienNiepelnosp;
			if (!int.TryParse(stopNiepelnosp, out stopienNiepelnosp) || stopienNiepelnosp < 0 || stopienNiepelnosp > 4)
				return false;
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					pracHist.StNiepelnosp = stopienNiepelnosp;
					pracHist.Niepelnosprawnosc.Od = okresOd;
					pracHist.Niepelnosprawnosc.Do = okresDo;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Despite the parameter name, the parsed value (0–5) is stored as the tax-deductible cost
	/// title on a new history entry starting at okresOd.
	/// </summary>
	public bool SetTaxDeductibleCosts(CDNBase.IAdoSession session, string praName, string stopNiepelnosp, DateTime okresOd)
	{
		try
		{
			int stopienNiepelnosp;
			if (!int.TryParse(stopNiepelnosp, out stopienNiepelnosp) || stopienNiepelnosp < 0 || stopienNiepelnosp > 5)
				return false;
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					pracHist.Podatki.KosztyTytul = stopienNiepelnosp;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Expects the fraction as "L/M". For example, "1/2" stores EtatL 1 and EtatM 2. "3" throws on
	/// the missing second part and returns false through the catch. "0/1" is rejected, and any
	/// third part is ignored.
	/// </summary>
	public bool SetEmploymentFraction(CDNBase.IAdoSession session, string praName, string zaplFunkcKodZaklad, DateTime okresOd)
	{
		try
		{
			string[] zaplFunkcKodZakladSplit = zaplFunkcKodZaklad.Split('/');
			int zaplFunkcjonariuszaL = int.Parse(zaplFunkcKodZakladSplit[0]);
			int zaplFunkcjonariuszaM = int.Parse(zaplFunkcKodZakladSplit[1]);
			if (zaplFunkcjonariuszaL < 1 || zaplFunkcjonariuszaM < 1)
				return false;

			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					pracHist.Etat.EtatL = zaplFunkcjonariuszaL;
					pracHist.Etat.EtatM = zaplFunkcjonariuszaM;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// PPK start is written on a new history entry that also begins on okresOd.
	/// </summary>
	public bool SetPpkStartDate(CDNBase.IAdoSession session, string praName, DateTime okresOd)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					pracHist.PPK.OkresOd = okresOd;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// okresOd is used here as the PPK end date. If the existing PPK start is later than that date,
	/// false is returned before Save, and the new history entry is left unsaved.
	/// </summary>
	public bool SetPpkEndDate(CDNBase.IAdoSession session, string praName, DateTime okresOd)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					CDNPrac.IPPK ppk = pracHist.PPK;
					if (ppk.OkresOd > okresOd)
						return false;
					ppk.OkresDo = okresOd;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Records a one-day absence whose start and end are both date, with the type resolved by
	/// standard number and a fixed reason.
	/// </summary>
	public bool AddAbsenceDay(CDNBase.IAdoSession session, string praName, DateTime date)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				OP_KALBLib.ICzasPracy czasPrac = pracownik.CzasPracy as OP_KALBLib.ICzasPracy;
				OP_KALBLib.INieobecnosc nieob = czasPrac.Nieobecnosci.AddNew(Type.Missing) as OP_KALBLib.INieobecnosc;
				nieob.Typ = this.FindAbsenceType(session, string.Empty, 100) as OP_KALBLib.TypNieobecnosci;
				nieob.Przyczyna = OP_KALBLib.PrzyczNieobecnosciEnum.przUslugowa;
				nieob.Okres.Od = date;
				nieob.Okres.Do = date;
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Adds a work-time day for data and sets the zone of its first hour entry to the standard zone
	/// selected by the filter.
	/// </summary>
	public bool SetWorkTimeZone(CDNBase.IAdoSession session, string praName, DateTime data)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				OP_KALBLib.ICzasPracy czasPrac = pracownik.CzasPracy as OP_KALBLib.ICzasPracy;
				var godzMiesiaca = czasPrac.AddNew(data);
				OP_KALBLib.IGodzina godzPods = godzMiesiaca.Godziny[0] as OP_KALBLib.IGodzina;
				// The zone is loaded by its standard number, not by name.
				godzPods.Strefa = session.CreateObject("CDN.Strefy", "DST_Standardowy = 6") as OP_KALBLib.Strefa;
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// The country is set only when kraj is non-empty, so an empty value keeps whatever default the
	/// new per-diem has.
	/// </summary>
	public bool AddPerDiem(CDNBase.IAdoSession session, string praName, DateTime okresOd, DateTime okresDo, decimal kwotaDiety, string kraj)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IPracDieta pracDieta = pracownik.PracDiety.AddNew(Type.Missing) as CDNPrac.IPracDieta;
				if (!kraj.IsNullOrEmpty())
					pracDieta.Kraj = kraj;
				pracDieta.KwotaDiety = kwotaDiety;
				pracDieta.OkresOd = okresOd;
				pracDieta.OkresDo = okresDo;
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Adds an attribute of the named class to the employee. The class lookup is not null-checked,
	/// so the result depends on what FindAttributeClass returns for an unknown name.
	/// </summary>
	public bool AssignEmployeeAttribute(CDNBase.IAdoSession session, string praName, string klasaAtrybytu)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNBase.ICollection atrybuty = pracownik.Atrybuty;
				OP_KALB2Lib.IKlasaAtrybutow klasaAtry = this.FindAttributeClass(session, klasaAtrybytu);
				OP_KALB2Lib.IAtrybut atry = atrybuty.AddNew(Type.Missing) as OP_KALB2Lib.IAtrybut;
				atry.Klasa = klasaAtry as OP_KALB2Lib.KlasaAtrybutow;
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Creates a payroll list for the dataOd–dataDo period. praName is used as the document
	/// definition symbol, not as an employee code. The declaration month and year come from
	/// dataKwal, which is also the document date.
	/// </summary>
	public bool CreatePayrollList(CDNBase.IAdoSession session, string praName, DateTime dataOd, DateTime dataDo, DateTime dataKwal)
	{
		try
		{
			CDNBase.ICollection lpColl = session.CreateObject("CDNWyplaty.ListyPlac", null) as CDNBase.ICollection;
			CDNWypb.IListaPlac listaPlac = (lpColl.AddNew(Type.Missing) as CDNWypb.IListaPlac);
			// Only active definitions in the listed classes whose symbol equals praName are
			// considered. A null result is assigned as-is.
			listaPlac.DefinicjaDokumentu = this.FindDocumentDefinition(session, new[] { 600, 650 }, praName, true);
			listaPlac.Okres.Od = dataOd;
			listaPlac.Okres.Do = dataDo;
			listaPlac.DataDok = dataKwal;
			listaPlac.MiesiacDeklaracji.Rok = (short)dataKwal.Year;
			listaPlac.MiesiacDeklaracji.Miesiac = (short)dataKwal.Month;
			session.Save();
			return true;
		}
		catch
		{
			return false;
		}
	}

	private CDNHeal.DefinicjaDokumentu FindDocumentDefinition(CDNBase.IAdoSession session, int[] Classes, string symbolDok, bool isActive)
	{
		List<SqlParameter> paramList = new List<SqlParameter>();
		List<string> classParamsList = new List<string>();
		for (int i = 0; i < Classes.Length; i++)
		{
			string paramName = string.Format("@class{0}", i);
			paramList.Add(new SqlParameter(paramName, Classes[i]));
			classParamsList.Add(paramName);
		}
		string classString = string.Join(",", classParamsList);
		string query = $"SELECT DISTINCT DDf_DDfID FROM CDN.DokDefinicje WHERE DDf_Klasa IN ({classString}) AND DDf_Symbol = @symbol";
		if (isActive)
		{
			// Appended only when isActive is true, so inactive definitions are otherwise included.
			query += " AND DDF_Nieaktywna = 0";
		}
		List<SqlParameter> sqlParamsList = new List<SqlParameter>();
		sqlParamsList.AddRange(paramList);
		sqlParamsList.Add(new SqlParameter("@symbol", symbolDok));
		int ddfId = this.context.Data.SqlUtils.GetSqlInt(query, false, sqlParamsList.ToArray());
		if (ddfId > 0)
			return session.CreateObject("CDN.DefinicjeDokumentow", "DdF_DdFID=" + ddfId) as CDNHeal.DefinicjaDokumentu;
		return null;
	}

	/// <summary>
	/// Adds a leave-limit row for year rok with the standard limit type selected by the filter. It
	/// then computes it either as a first-job limit or as a regular limit and validates it with the
	/// limit service before saving.
	/// </summary>
	public bool SetLeaveLimit(CDNBase.IAdoSession session, string praName, int rok)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				OP_KALB2Lib.IPracLimityElem limity = pracownik.Limity.AddNew(Type.Missing) as OP_KALB2Lib.IPracLimityElem;
				OP_KALBLib.LimitNieobecnosci typLimit = session.CreateObject("CDNKalend.LimityNieobecnosci", "LNB_Standardowy = 100") as OP_KALBLib.LimitNieobecnosci;

				limity.Rok = rok;
				limity.TypLimitu = typLimit;
				var hHisotria = this.GetEmployeeHistory(pracownik);
				var absencja = hHisotria.Absencja;

				OP_KALB2Lib.ISerwisLimitow serwisLimit = session.CreateObject("CDNKalb.SerwisLimitow", Type.Missing) as OP_KALB2Lib.ISerwisLimitow;
				bool firstPraca = false;
				// The first-job path applies only when the current history marks a first limit and
				// employment started in rok. Otherwise firstPraca stays false and the regular
				// recompute below runs.
				if (absencja.PierwszyLimit > 0)
				{
					if (hHisotria.Zatrudnienie.Od.Year == rok)
					{
						// When the service returns the sentinel date, the limit is recomputed
						// normally. Otherwise the month counter and finished flag are set before
						// the first-job recompute.
						if (serwisLimit.WyliczDatePierwszy(pracownik.ID, rok) == new DateTime(1900, 1, 1))
						{
							limity.Przelicz(0);
						}
						else
						{
							limity.LicznikMies = 1;
							limity.Zakonczony = 1;
							limity.PrzeliczPierwszaPraca(0, 0);
						}
						firstPraca = true;
					}
				}
				if (!firstPraca)
					limity.Przelicz(0);
				serwisLimit.SprawdzLimit(limity);
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Builds an annual declaration for the employee covering the whole of rok, with month 12. It
	/// is computed with Policz before Save, so the calculated values are stored with it.
	/// </summary>
	public bool CreateTaxDeclaration(CDNBase.IAdoSession session, string praName, int rok)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNDeklaracje.IDeklaracja2 ska1 = (session.CreateObject("CDNDeklaracje.Deklaracje", null) as CDNBase.ICollection).AddNew(null) as CDNDeklaracje.IDeklaracja2;

				ska1.Pracownik = (CDNPrac.Pracownik)pracownik;
				ska1.TypDeklar = CDNDeklaracje.TypDeklarEnum.tdska1;
				int version = this.GetLatestDeclarationVersion(CDNDeklaracje.TypDeklarEnum.tdska1);
				// A version of 0 means no resource names parsed, and the fixed fallback is used
				// instead.
				ska1.Wersja = version == 0 ? 29 : version;
				ska1.Rok = rok;
				ska1.Miesiac = 12;

				ska1.set_Wartosc("OkresOd", new DateTime(rok, 1, 1));
				ska1.set_Wartosc("OkresDo", new DateTime(rok, 12, 31));
				ska1.set_Wartosc("Cel", 0);

				ska1.Seryjna = 1;
				ska1.DeclarationWebEditMode = CDNDeklaracje.DeclarationWebEditModeEnum.Auto;

				ska1.Policz();

				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Creates a monthly declaration for miesiac/rok with a fixed version and no employee attached.
	/// </summary>
	public bool CreateMonthlyDeclaration(CDNBase.IAdoSession session, int miesiac, int rok)
	{
		try
		{
			CDNDeklaracje.IDeklaracja2 dekl11 = (session.CreateObject("CDNDeklaracje.Deklaracje", null) as CDNBase.ICollection).AddNew(null) as CDNDeklaracje.IDeklaracja2;

			dekl11.TypDeklar = CDNDeklaracje.TypDeklarEnum.tdDeklaracja11;
			dekl11.Wersja = 19;
			dekl11.Rok = rok;
			dekl11.Miesiac = miesiac;
			dekl11.Policz();
			session.Save();
			return true;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Marks holidays of rokSwiat as days off in the calendar named rokMieKalendarza. The zone and
	/// day-off description are loaded once before the loop and reused for every day. Returns false
	/// when the calendar lookup yields null.
	/// </summary>
	public bool ApplyHolidayCalendar(CDNBase.IAdoSession session, string rokMieKalendarza, int rokSwiat)
	{
		try
		{
			OP_KALBLib.IKalendarz kalendarz = this.FindCalendar(session, rokMieKalendarza);
			OP_KALBLib.Strefa strefa = (OP_KALBLib.Strefa)session.CreateObject("CDN.Strefy", "Dst_Standardowy=" + Convert.ToString(99));
			OP_KALBLib.OpisDzienWolny opDw = (OP_KALBLib.OpisDzienWolny)session.CreateObject("CDN.OpisyDzienWolny", "ODW_Standardowy = 2");
			if (kalendarz != null)
			{
				IEnumerator dniSwiateczne = session.CreateObject<CDNBase.ICollection>("CDNKalb.DniSwiateczne").GetEnumerator();
				while (dniSwiateczne.MoveNext())
				{
					object dataCal = null;
					try
					{
						// Reading Current can throw for a single entry, so that entry is skipped
						// and the loop continues.
						dataCal = dniSwiateczne.Current;
					}
					catch
					{
						continue;
					}
					if (dataCal != null)
					{
						string dataCalString = dataCal.GetProperty("Data").ToString();
						DateTime dzienSwiateczny;
						// Fully dated holidays are applied only when their year equals rokSwiat.
						// Entries from other years are ignored.
						if (DateTime.TryParse(dataCalString, out dzienSwiateczny))
						{
							if (dzienSwiateczny.Year == rokSwiat)
							{
								this.SetCalendarDayOff(kalendarz, dzienSwiateczny, strefa, opDw);
							}
						}
						else
						{
							// An unparseable value starting with "000" is treated as a recurring
							// month/day. For a value shaped like 0000-MM-DD, Substring(5,2) yields
							// MM and Substring(8,2) yields DD, which are placed in rokSwiat. A
							// combination that is invalid in that year throws, and the outer catch
							// returns false before Save.
							if (dataCalString.StartsWith("000", true, CultureInfo.CurrentCulture))
							{
								string dataCalMie = dataCalString.Substring(5, 2);
								string dataCalDzien = dataCalString.Substring(8, 2);
								dzienSwiateczny = new DateTime(rokSwiat, Convert.ToInt32(dataCalMie), Convert.ToInt32(dataCalDzien));
								// The recurring 24 December entry is skipped for years before the
								// cutoff year in the condition and applied from that year on.
								if (!(dzienSwiateczny.Day == 24 && dzienSwiateczny.Month == 12 && dzienSwiateczny.Year < 2025))
								{
									SetCalendarDayOff(kalendarz, dzienSwiateczny, strefa, opDw);
								}
							}
						}
					}
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// The tax relief multiplier is stored as an l/m pair on a new history entry starting at
	/// okresOd. The values are not range-checked here.
	/// </summary>
	public bool SetTaxReliefMultiplier(CDNBase.IAdoSession session, string praName, DateTime okresOd, int l, int m)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					pracHist.Podatki.UlgaMnoznikL = l;
					pracHist.Podatki.UlgaMnoznikM = m;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// The DateTime argument is stored directly as the daily norm. A failed history copy still
	/// saves and returns true.
	/// </summary>
	public bool SetNormDailyHours(CDNBase.IAdoSession session, string praName, DateTime okresOd, DateTime norRoczna)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					pracHist.Etat.NormaDobowa = norRoczna;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}
	/// <summary>
	/// Makes sure a workstation with the given name exists, then assigns it on a new history entry
	/// starting at okresOd.
	/// </summary>
	public bool AssignWorkstation(Optima.Common.IOptimaAccess optima, CDNBase.IAdoSession session, string praName, DateTime okresOd, string stanowiskoName)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					// The existence check and any insert use a separate session from optima, which
					// is disposed when the block ends. Its Save does not depend on the caller's
					// session.
					using (CDNBase.AdoSessionClass createSession = optima.CreateSession() as CDNBase.AdoSessionClass)
					{
						CDNBase.ICollection stanowiskaColl = createSession.CreateObject("CDNSlow.DKMStanowiskoColl", Type.Missing) as CDNBase.ICollection;
						try
						{
							// A lookup by the name filter throws when no match exists, and the
							// catch then creates and saves a position with that name.
							_ = stanowiskaColl[BuildNameFilter("DKM_Nazwa", stanowiskoName)];
						}
						catch
						{
							CDNSlow.IDKMStanowisko newStanowisko = stanowiskaColl.AddNew(Type.Missing) as CDNSlow.IDKMStanowisko;
							newStanowisko.Nazwa = stanowiskoName;
							newStanowisko.Rodzaj = 1;
							createSession.Save();
						}
					}
					// The position is fetched again through the caller's session so the object
					// assigned belongs to that session. If this lookup throws, the outer catch
					// returns false.
					CDNSlow.IDKMStanowisko stanowiskoId = (session.CreateObject("CDNSlow.DKMStanowiskoColl", Type.Missing) as CDNBase.ICollection)[BuildNameFilter("DKM_Nazwa", stanowiskoName)] as CDNSlow.IDKMStanowisko;
					pracHist.Etat.StanowiskoId = stanowiskoId;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Builds a literal filter with quotes doubled. For example, value "O'Neil" gives "DKM_Nazwa =
	/// N'O''Neil'", and a null value gives N''.
	/// </summary>
	private static string BuildNameFilter(string column, string value)
	{
		return column + " = N'" + (value ?? string.Empty).Replace("'", "''") + "'";
	}

	/// <summary>
	/// Sets the medical-check validity date on a new history entry starting at okresOd.
	/// </summary>
	public bool SetHealthCheckValidity(CDNBase.IAdoSession session, string praName, DateTime okresOd, DateTime date)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.CreateEmployeeHistoryEntry(session, pracownik, okresOd);
				if (pracHist != null)
				{
					pracHist.WaznoscBadanOkres = date;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Changes the employment end on the current record itself rather than on a new history entry.
	/// </summary>
	public bool SetEmploymentEndDate(CDNBase.IAdoSession session, string praName, DateTime data)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				CDNPrac.IHistoria pracHist = this.GetEmployeeHistory(pracownik);
				if (pracHist != null)
				{
					pracHist.Zatrudnienie.Do = data;
				}
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Recalculates the employee's limits for year rok. A year at or below the default minimum year
	/// is replaced by the current year. Returns true even when no history is found, in which case
	/// nothing is saved.
	/// </summary>
	public bool RecalculateLeaveLimits(CDNBase.IAdoSession session, string praName, int rok)
	{
		int dt = rok;
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				var hHisotria = this.GetEmployeeHistory(pracownik);
				if (hHisotria != null)
				{
					if (dt <= DateTimeExtensions.DefaultMinValue.Year)
					{
						dt = DateTimeExtensions.Today.Year;
					}

					OP_KALB2Lib.ISerwisLimitow serwisLimit = session.CreateObject("CDNKalb.SerwisLimitow", null) as OP_KALB2Lib.ISerwisLimitow;
					var limityPracownika = pracownik.Limity.CreateList<OP_KALB2Lib.IPracLimityElem>();
					// Regular limits are processed newest-first by validity start. Each one for
					// the target year is flagged to skip operation logging and then recalculated.
					foreach (OP_KALB2Lib.IPracLimityElem item in
						limityPracownika.Where(x => x.PierwszaPraca != 1)
							.OrderByDescending(x => x.WaznyOd))
					{
						if (item.Rok == dt)
						{
							item.Stempel.NieRejestrujOperacji = 1;
							this.RecalculateLimit(item, session);
						}
					}

					// After the regular limits, only the earliest first-job limit for the year is
					// recalculated.
					var pierwLimity = pracownik.Limity.CreateList<OP_KALB2Lib.IPracLimityElem>().Where(x => x.PierwszaPraca == 1 && x.Rok == dt).OrderBy(x => x.WaznyOd);
					if (pierwLimity.Count() > 0)
					{
						var pierwLimit = pierwLimity.First();
						this.RecalculateLimit(pierwLimit, session);
					}
					session.Save();
				}
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// A null item is a no-op. Each call saves and resyncs the session, so within
	/// RecalculateLeaveLimits every limit is saved as soon as it is recalculated.
	/// </summary>
	private void RecalculateLimit(OP_KALB2Lib.IPracLimityElem item, CDNBase.IAdoSession session)
	{
		if (item == null)
		{
			return;
		}

		OP_KALB2Lib.ISerwisLimitow serwisLimit = session.CreateObject("CDNKalb.SerwisLimitow", null) as OP_KALB2Lib.ISerwisLimitow;

		// Occasional-leave limits are recomputed temporarily from their period start, then checked
		// up to the period end. Every other type gets the single SprawdzLimit check.
		if (item.TypLimitu.Standardowy == OP_KALBLib.StdLimitNieobecnosciEnum.limLimitOkolicznosciowy)
		{
			item.PrzeliczTymczas(0, item.Okres.Od, 0);
			serwisLimit.SprawdzLimity2(item, item.Okres.Do);
		}
		else
		{
			serwisLimit.SprawdzLimit(item);
		}
		session.Save();
		session.Resync();
	}

	/// <summary>
	/// Adds a time-clock card with number numerKarty valid from okresOd. No end date is set, and
	/// the number is not checked for duplicates here.
	/// </summary>
	public bool AddTimeClockCard(CDNBase.IAdoSession session, string praName, DateTime okresOd, string numerKarty)
	{
		try
		{
			CDNPrac.IPracownik pracownik = this.FindEmployee(session, praName);
			if (pracownik != null)
			{
				OP_KALB2Lib.IPracKartaRcp kartaRcp = pracownik.KartyRcp.AddNew(Type.Missing) as OP_KALB2Lib.IPracKartaRcp;
				kartaRcp.Numer = numerKarty;
				kartaRcp.Okres.Od = okresOd;
				session.Save();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}
}
