/*
 * Routes every printout run (execute, preview, print, export to file, e-mail, run) into the
 * private runner WykonajPriv, passing along an UrzadzenieWydruku that describes the output target,
 * plus the caller's dynamic variables and selected items. Shorter overloads fill missing arguments
 * with null, an empty string or zero copies, and the longest overload of each family builds the
 * device. The file also copies settings between two printouts and merges dynamic variables from
 * the object, the caller and a ManagerWydrukow. It fills the GenRap security lists only where they
 * are still null and keeps a duplicate-free list of recordset update queries. The long Wykonaj
 * overloads and NagrajAutoTest reset m_ZapisanoKopieEl and set or clear dbSavePrintoutManager
 * before running, while the other entry points leave both as they are.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Wydruki
{
	#region Klasa Wydruku
	/// <summary>
	/// Klasa reprezentująca wydruk jako obiekt (umożliwia programiście wykonywanie operacji na wydruku).
	/// </summary>
	public partial class Wydruk : INotifyPropertyChanged, ICloneable<Wydruk>, System.ICloneable
	{
	  /// <summary>
	  /// Copies the listed settings from w1 onto w2 inside an edit-mode bracket: TrybEdycji is
	  /// raised before the first assignment and lowered after the last. Only the properties named
	  /// here are transferred, and neither argument is checked for null, so a null w1 or w2 throws
	  /// on the first access.
	  /// </summary>
	  private void KopiujUstawienia_bezStd(Wydruk w1, Wydruk w2)
		{
			w2.TrybEdycji = true;

			w2.Nazwa = w1.Nazwa;
			w2.Rodzaj = w1.Rodzaj;
			w2.Typ = w1.Typ;
			w2.TypObslugiZaznaczen = w1.TypObslugiZaznaczen;
			w2.TypObslugiKolejki = w1.TypObslugiKolejki;
			w2.Seryjny = w1.Seryjny;
			w2.Definicja = w1.Definicja;
			w2.Kompresja = w1.Kompresja;
			w2.RozmiarDefinicji = w1.RozmiarDefinicji;
			w2.UkryjDefinicje = w1.UkryjDefinicje;
			w2.Parametry = w1.Parametry;
			w2.WarunekPodstawowy = w1.WarunekPodstawowy;
			w2.WarunekAuto = w1.WarunekAuto;
			w2.IgnorujFiltrApp = w1.IgnorujFiltrApp;
			w2.IgnorujKluczApp = w1.IgnorujKluczApp;
			w2.DomyslnyTypUrzadzenia = w1.DomyslnyTypUrzadzenia;
			w2.DomyslnyFormatEksportu = w1.DomyslnyFormatEksportu;
			w2.WzorzecNazwyPlikuWynikowego = w1.WzorzecNazwyPlikuWynikowego;
			w2.LaczPDF = w1.LaczPDF;
			w2.DrukarkaDomyslnaDB = w1.DrukarkaDomyslnaDB;
			w2.IloscKopii = w1.IloscKopii;
			w2.SortujKopie = w1.SortujKopie;
			w2.MarginesL = w1.MarginesL;
			w2.MarginesG = w1.MarginesG;
			w2.Duplex = w1.Duplex;
			w2.Eco = w1.Eco;
			w2.ZrodloDanychFirmy = w1.ZrodloDanychFirmy;
			w2.eTeczka = w1.eTeczka;
			w2.eTeczkaCzesc = w1.eTeczkaCzesc;
			w2.Opis = w1.Opis;
			w2.Wersja = w1.Wersja;
			w2.Autor = w1.Autor;
			w2.Haslo = w1.Haslo;
			w2.Haslo_Chk = w1.Haslo_Chk;
			// Edit mode is cleared unconditionally, so a w2 that was already in edit mode before
			// the call leaves it afterwards.
			w2.TrybEdycji = false;
		}

		/// <summary>
		/// Registers a query once; a string equal to one already stored is ignored, so calling this
		/// twice with the same text still leaves a single entry.
		/// </summary>
		public void DodajZapytanieAktualizacjiDanychRecordsetu(string _query)
		{
			if (!zapytaniaAktualizacjiDanychRecordsetu.Contains(_query))
			{
				zapytaniaAktualizacjiDanychRecordsetu.Add(_query);
			}
		}

		/// <summary>
		/// Exposes the live list rather than a copy, so items added through it skip the duplicate
		/// check in DodajZapytanieAktualizacjiDanychRecordsetu.
		/// </summary>
		public List<string> ZapytaniaAktualizacjiDanychRecordsetu { get { return this.zapytaniaAktualizacjiDanychRecordsetu; } }

		/// <summary>
		/// Passes a null device on purpose; the three-argument Wykonaj overload turns null into a
		/// Domyslne device before running.
		/// </summary>
		public object Wykonaj()
		{
			return this.Wykonaj((UrzadzenieWydruku)null, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object Wykonaj(IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return this.Wykonaj((UrzadzenieWydruku)null, _zmienneDynamiczne, (IList<object>)null);
		}

		public object Wykonaj(IList<object> _zaznaczenia)
		{
			return this.Wykonaj((UrzadzenieWydruku)null, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object Wykonaj(IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			return this.Wykonaj((UrzadzenieWydruku)null, _zmienneDynamiczne, _zaznaczenia);
		}

		/// <summary>
		/// Preview overloads all funnel into the two-argument form, which supplies the Podglad
		/// device.
		/// </summary>
		public object Podgladaj()
		{
			return Podgladaj((IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object Podgladaj(IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return Podgladaj(_zmienneDynamiczne, (IList<object>)null);
		}

		public object Podgladaj(IList<object> _zaznaczenia)
		{
			return Podgladaj((IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object Podgladaj(IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			// The device is never null here, so the Domyslne substitution in Wykonaj does not
			// apply to previews.
			UrzadzenieWydruku u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.Podglad);
			return this.Wykonaj(u, _zmienneDynamiczne, _zaznaczenia);
		}

		/// <summary>
		/// An empty printer name and zero copies mean "default printer, keep the current copy
		/// count", as handled by the four-argument Drukuj.
		/// </summary>
		public object Drukuj()
		{
			return Drukuj(string.Empty, 0, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object Drukuj(IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return Drukuj(string.Empty, 0, _zmienneDynamiczne, (IList<object>)null);
		}

		public object Drukuj(IList<object> _zaznaczenia)
		{
			return Drukuj(string.Empty, 0, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object Drukuj(IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			return Drukuj(string.Empty, 0, _zmienneDynamiczne, _zaznaczenia);
		}

		public object Drukuj(short _iloscKopii)
		{
			return Drukuj(string.Empty, _iloscKopii, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object Drukuj(short _iloscKopii, IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return Drukuj(string.Empty, _iloscKopii, _zmienneDynamiczne, (IList<object>)null);
		}

		public object Drukuj(short _iloscKopii, IList<object> _zaznaczenia)
		{
			return Drukuj(string.Empty, _iloscKopii, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object Drukuj(short _iloscKopii, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			return Drukuj(string.Empty, _iloscKopii, _zmienneDynamiczne, _zaznaczenia);
		}

		public object Drukuj(string _drukarka)
		{
			return Drukuj(_drukarka, 0, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object Drukuj(string _drukarka, IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return Drukuj(_drukarka, 0, _zmienneDynamiczne, (IList<object>)null);
		}

		public object Drukuj(string _drukarka, IList<object> _zaznaczenia)
		{
			return Drukuj(_drukarka, 0, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object Drukuj(string _drukarka, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			return Drukuj(_drukarka, 0, _zmienneDynamiczne, _zaznaczenia);
		}

		public object Drukuj(string _drukarka, short _iloscKopii)
		{
			return Drukuj(_drukarka, _iloscKopii, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object Drukuj(string _drukarka, short _iloscKopii, IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return Drukuj(_drukarka, _iloscKopii, _zmienneDynamiczne, (IList<object>)null);
		}

		public object Drukuj(string _drukarka, short _iloscKopii, IList<object> _zaznaczenia)
		{
			return Drukuj(_drukarka, _iloscKopii, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		/// <summary>
		/// Picks the target from the printer name: null or empty selects the default printer,
		/// anything else builds PrinterSettings for that name. Example: Drukuj("", 3) sets
		/// this.IloscKopii to 3 on the printout itself, so the value persists into later runs.
		/// Drukuj("X", 2) puts 2 into PrinterSettings.Copies only and leaves IloscKopii untouched.
		/// A copy count of zero or less changes nothing in either branch.
		/// </summary>
		public object Drukuj(string _drukarka, short _iloscKopii, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			UrzadzenieWydruku u = null;
			if (string.IsNullOrEmpty(_drukarka))
			{
				if (_iloscKopii > 0)
				{
					// Unlike the named-printer branch, this writes the count to the object, not to
					// a per-call setting.
					this.IloscKopii = _iloscKopii;
				}
				u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.DrukarkaDomyslna);
			}
			else
			{
				PrinterSettings ps = new PrinterSettings();
				ps.PrinterName = _drukarka;
				if (_iloscKopii > 0)
				{
					ps.Copies = _iloscKopii;
				}
				// The named printer and its copy count reach the runner only through these wrapped
				// parameters with the DrukarkaInna device type.
				UrzadzenieWydrukuParametryDrukarki pd = new UrzadzenieWydrukuParametryDrukarki(ps);
				u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.DrukarkaInna, new UrzadzenieWydrukuParametry(pd));
			}

			// Goes straight to WykonajPriv, so m_ZapisanoKopieEl and dbSavePrintoutManager keep
			// whatever values earlier calls left.
			return this.WykonajPriv(u, _zmienneDynamiczne, _zaznaczenia, null, null);
		}

		/// <summary>
		/// Export overloads default the dynamic variables and selections to null and end in the
		/// four-argument form.
		/// </summary>
		public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu _format, string _plik)
		{
			return EksportujDoPliku(_format, _plik, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu _format, string _plik, IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return EksportujDoPliku(_format, _plik, _zmienneDynamiczne, (IList<object>)null);
		}

		public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu _format, string _plik, IList<object> _zaznaczenia)
		{
			return EksportujDoPliku(_format, _plik, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		/// <summary>
		/// Eksportuje wydruk do pliku.
		/// </summary>
		public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu _format, string _plik, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			// Builds plain-file export parameters with the iBard24 flag off. Example: the path
			// C:\out\a.pdf gives Katalog C:\out and TypKatalogu Podany. A null or empty path
			// leaves Katalog and TypKatalogu at whatever the new parameter object starts with.
			UrzadzenieWydrukuParametryPlikuEksp pe = new UrzadzenieWydrukuParametryPlikuEksp();
			pe.Format = _format;
			pe.iBard24 = false;
			pe.Plik = _plik;

			logInfo(string.Format("EKSPORTUJ DO PLIKU; pe.Plik = {0}", pe.Plik), LogInfoLevel.DebugAddInfo);

			if (!string.IsNullOrEmpty(pe.Plik))
			{
				// A bare file name such as a.pdf yields an empty directory from
				// Path.GetDirectoryName, and that empty value is stored as given.
				pe.Katalog = System.IO.Path.GetDirectoryName(pe.Plik);
				pe.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Podany;
				logInfo(string.Format("ustawiamy pe.Katalog = {0}", pe.Katalog), LogInfoLevel.DebugAddInfo);
			}

			UrzadzenieWydruku u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.PlikEksp, new UrzadzenieWydrukuParametry(pe));
			// Reads the directory back through the device's parameters, so the log shows the value
			// the runner will actually see.
			logInfo(string.Format("pe.Katalog = {0}", u.ParametryUrzadzenia.ParametryPlikuEksp.Katalog), LogInfoLevel.DebugAddInfo);
			return WykonajPriv(u, _zmienneDynamiczne, _zaznaczenia, null, null);
		}

		/// <summary>
		/// The iBard24 variant sets only PlikIBard24; Plik, Katalog and TypKatalogu are not filled
		/// and nothing is logged.
		/// </summary>
		public object EksportujDoPlikuIBard24(UrzadzenieWydrukuFormatEksportu _format, string _plikIBard24, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			UrzadzenieWydrukuParametryPlikuEksp pe = new UrzadzenieWydrukuParametryPlikuEksp();
			pe.Format = _format;
			pe.iBard24 = true;
			pe.PlikIBard24 = _plikIBard24;

			UrzadzenieWydruku u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.PlikEksp, new UrzadzenieWydrukuParametry(pe));
			return WykonajPriv(u, _zmienneDynamiczne, _zaznaczenia, null, null);
		}

		/// <summary>
		/// E-mail overloads default the recipient to an empty string, which keeps the default
		/// address of the new e-mail parameters.
		/// </summary>
		public object WyslijMaila()
		{
			return WyslijMaila(string.Empty, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object WyslijMaila(IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return WyslijMaila(string.Empty, _zmienneDynamiczne, (IList<object>)null);
		}

		public object WyslijMaila(IList<object> _zaznaczenia)
		{
			return WyslijMaila(string.Empty, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object WyslijMaila(IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			return WyslijMaila(string.Empty, _zmienneDynamiczne, _zaznaczenia);
		}

		public object WyslijMaila(string _eMailTo)
		{
			return WyslijMaila(_eMailTo, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object WyslijMaila(string _eMailTo, IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return WyslijMaila(_eMailTo, _zmienneDynamiczne, (IList<object>)null);
		}

		public object WyslijMaila(string _eMailTo, IList<object> _zaznaczenia)
		{
			return WyslijMaila(_eMailTo, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object WyslijMaila(string _eMailTo, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			UrzadzenieWydrukuParametryEMaila pe = new UrzadzenieWydrukuParametryEMaila();
			// AdresDO is assigned only for a non-empty recipient, so null and "" behave the same.
			if (!string.IsNullOrEmpty(_eMailTo))
			{
				pe.AdresDO = _eMailTo;
			}

			UrzadzenieWydruku u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.EMail, new UrzadzenieWydrukuParametry(pe));
			return WykonajPriv(u, _zmienneDynamiczne, _zaznaczenia, null, null);
		}

		/// <summary>
		/// Run overloads end in the two-argument form, which uses the Uruchomienie device type.
		/// </summary>
		public object Uruchom()
		{
			return Uruchom((IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object Uruchom(IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return Uruchom(_zmienneDynamiczne, (IList<object>)null);
		}

		public object Uruchom(IList<object> _zaznaczenia)
		{
			return Uruchom((IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object Uruchom(IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			UrzadzenieWydruku u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.Uruchomienie);
			return WykonajPriv(u, _zmienneDynamiczne, _zaznaczenia, null, null);
		}

		/// <summary>
		/// Overloads taking an explicit device default the variables and selections to null.
		/// </summary>
		public object Wykonaj(UrzadzenieWydruku _u)
		{
			return Wykonaj(_u, (IDictionary<string, DynamicVariable>)null, (IList<object>)null);
		}

		public object Wykonaj(UrzadzenieWydruku _u, IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			return Wykonaj(_u, _zmienneDynamiczne, (IList<object>)null);
		}

		public object Wykonaj(UrzadzenieWydruku _u, IList<object> _zaznaczenia)
		{
			return Wykonaj(_u, (IDictionary<string, DynamicVariable>)null, _zaznaczenia);
		}

		public object Wykonaj(UrzadzenieWydruku _u, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia)
		{
			// A null device is replaced by a Domyslne one; the parameterless Wykonaj overloads
			// depend on this.
			if (_u == null)
			{
				_u = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.Domyslne);
			}

			return WykonajPriv(_u, _zmienneDynamiczne, _zaznaczenia, null, null);
		}

		/// <summary>
		/// Returns a new dictionary merged in three layers, without modifying m_ZmienneDynamiczne
		/// or the caller's dictionary. Object-level variables come first and caller variables
		/// replace them key by key. Manager variables only fill keys that are still missing, except
		/// for the company keys listed below when the JS-stamp condition holds.
		/// </summary>
		[Localizable(false)]
		private IDictionary<string, DynamicVariable> DodajZmienneDynamiczneGlobalne(IDictionary<string, DynamicVariable> _zmienneDynamiczne)
		{
			IDictionary<string, DynamicVariable> zmienneDynamiczne = new Dictionary<string, DynamicVariable>();
			if (m_ZmienneDynamiczne != null)
			{
				foreach (KeyValuePair<string, DynamicVariable> err in m_ZmienneDynamiczne)
				{
					zmienneDynamiczne.Add(err);
				}
			}

			if (_zmienneDynamiczne != null)
			{
				foreach (KeyValuePair<string, DynamicVariable> kvp in _zmienneDynamiczne)
				{
					DynamicVariable dumpval = null;
					// Adds a new key or overwrites an existing one, so for a shared key the
					// caller's value beats the object-level value.
					if (zmienneDynamiczne.TryGetValue(kvp.Key, out dumpval) == false)
					{
						zmienneDynamiczne.Add(kvp);
					}
					else
					{
						zmienneDynamiczne[kvp.Key] = kvp.Value;
					}
				}
			}

			// A fresh manager is built on each call with this printout's ZrodloDanychFirmy, so its
			// variables reflect the company data source chosen for the printout.
			ManagerWydrukow mw = new ManagerWydrukow(0, 0, RodzajeWydrukow.Wszystkie, null, this.ZrodloDanychFirmy);
			// Both conditions must hold: the printout takes company data from the local-government
			// unit stamp, and the global flag for that stamp is set.
			bool doNadpisaniaPrzezPieczatkeJS = this.ZrodloDanychFirmy == ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmyJednostkaSamorzadowa && OptimaContext.Instance.OptimaAccess.GlobalVariables.CzyJestPieczatkaJSNaDateWydrukow;
            if (mw.ZmienneDynamiczne != null)
            {
				foreach (KeyValuePair<string, DynamicVariable> kvp in mw.ZmienneDynamiczne)
				{
					DynamicVariable dumpval = null;
                    // Manager values only fill gaps; an existing key keeps its earlier value
                    // unless the branch below applies.
                    if (zmienneDynamiczne.TryGetValue(kvp.Key, out dumpval) == false)
                    {
                        zmienneDynamiczne.Add(kvp);
                    }
					else if (doNadpisaniaPrzezPieczatkeJS)
					{
						//jeśli są wypełnione pola Jednostki Samorządowej to wstaw te dane do zmiennych dynamicznych dot. Firmy
						if (kvp.Key == "CDN_DANEJEDNSAMO"
							|| kvp.Key == "CDN_FIRMA4"
							|| kvp.Key == "CDN_FIRMA5"
							|| kvp.Key == "CDN_FIRMA6"
							|| kvp.Key == "CDN_FMIASTO"
							|| kvp.Key == "CDN_FMIASTO2"
							|| kvp.Key == "CDN_FULICA"
							|| kvp.Key == "CDN_FULICA2"
							|| kvp.Key == "CDN_FTELEFON"
							|| kvp.Key == "CDN_FNIPKRAJ"
							|| kvp.Key == "CDN_FNIPNR"
							|| kvp.Key == "CDN_FNIP"
							|| kvp.Key == "CDN_FNIPBEZKRESEK"
							|| kvp.Key == "CDN_FREGON"
							|| kvp.Key == "CDN_FOPIS")
						{
							// Example: the caller passes CDN_FIRMA4 = "x". Normally the manager's
							// CDN_FIRMA4 is ignored, but with the stamp condition true it replaces
							// "x". Keys outside the list keep the earlier value even then.
							zmienneDynamiczne[kvp.Key] = kvp.Value;
						}
					}
                }
            }

			// The caller gets a separate dictionary, so later changes to it do not reach
			// m_ZmienneDynamiczne.
			return zmienneDynamiczne;
		}

		/// <summary>
		/// Fills each of the three GenRap security properties from a fresh manager only while that
		/// property is null. Values assigned earlier are kept, and the manager is created even when
		/// all three are already set.
		/// </summary>
		private void InicjalizujGenRap()
		{
			ManagerWydrukow mw = new ManagerWydrukow(0, 0, RodzajeWydrukow.Wszystkie, null, this.ZrodloDanychFirmy);

			if (GenRapSecurityAccessibleAttributes == null)
			{
				GenRapSecurityAccessibleAttributes = mw.GenRapSecurityAccessibleAttributes;
			}

			if (GenRapSecurityObligatoryFilters == null)
			{
				GenRapSecurityObligatoryFilters = mw.GenRapSecurityObligatoryFilters;
			}

			if (GenRapSecurityForbiddenObjects == null)
			{
				GenRapSecurityForbiddenObjects = mw.GenRapSecurityForbiddenObjects;
			}
		}

		/// <summary>
		/// Clears m_ZapisanoKopieEl for the new run and replaces dbSavePrintoutManager only when
		/// one is passed; with null, the manager from an earlier run stays in place.
		/// </summary>
		public object Wykonaj(UrzadzenieWydruku _urzadzenie, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia, DBSavePrintoutManager _dbSavePrintoutCopyManager, IScriptRunnerInitializer _scriptRunnerInitializer, IPrintView _widokWydruku)
		{
			m_ZapisanoKopieEl = false;
			if (_dbSavePrintoutCopyManager != null)
			{
				dbSavePrintoutManager = _dbSavePrintoutCopyManager;
			}

			return WykonajPriv(_urzadzenie, _zmienneDynamiczne, _zaznaczenia, _scriptRunnerInitializer, _widokWydruku);
		}

		/// <summary>
		/// Also resets m_ZapisanoKopieEl, but drops any stored dbSavePrintoutManager unless TrybCOM
		/// is set, so a COM caller keeps the manager it set earlier.
		/// </summary>
		public object Wykonaj(UrzadzenieWydruku _urzadzenie, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia, IScriptRunnerInitializer _scriptRunnerInitializer, IPrintView _widokWydruku)
		{
			m_ZapisanoKopieEl = false;
			if (!TrybCOM)
			{
				dbSavePrintoutManager = null;
			}

			return WykonajPriv(_urzadzenie, _zmienneDynamiczne, _zaznaczenia, _scriptRunnerInitializer, _widokWydruku);
		}

		/// <summary>
		/// Runs the printout with m_NagrywanieAutoTestu raised and casts the runner's result to
		/// XmlDocument. A null result comes back as null, and a non-XML result throws
		/// InvalidCastException. The dbSavePrintoutManager handling matches the six-argument
		/// Wykonaj.
		/// </summary>
		public XmlDocument NagrajAutoTest(UrzadzenieWydruku _urzadzenie, IDictionary<string, DynamicVariable> _zmienneDynamiczne, IList<object> _zaznaczenia, DBSavePrintoutManager _dbSavePrintoutManager, IScriptRunnerInitializer _scriptRunnerInitializer, IPrintView _widokWydruku)
		{
			XmlDocument document = null;
			m_NagrywanieAutoTestu = true;
			try
			{
				m_ZapisanoKopieEl = false;
				if (_dbSavePrintoutManager != null)
				{
					dbSavePrintoutManager = _dbSavePrintoutManager;
				}
				document = (XmlDocument)WykonajPriv(_urzadzenie, _zmienneDynamiczne, _zaznaczenia, _scriptRunnerInitializer, _widokWydruku);
				m_NagrywanieAutoTestu = false;
			}
			finally
			{
				// The finally block lowers the recording flag even when the runner or the cast
				// throws, so later runs are not treated as recordings.
				m_NagrywanieAutoTestu = false;
			}
			return document;
		}


	}
	#endregion
}
