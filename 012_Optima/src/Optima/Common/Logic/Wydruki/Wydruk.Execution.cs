/*
 * Runs one printout from start to finish and records its side effects. WykonajPriv normalises the
 * dynamic variables (keys upper-cased, company-stamp, complex-ID and global entries added) and
 * decides whether the result file may be sent back to the client. It then loads the printout data,
 * fills the temporary selection and queue tables, and asks for dynamic parameters and e-mail
 * options. Execution is handed to WykonywaczWydruku, then PDFs are merged or encrypted, mails are
 * sent and copies saved, and the operator and RODO operation-register entries are written.
 * Cascading sub-prints read shared state from their parent (m_Nadwydruk and the *_Nadwydruk
 * fields), and some values are written back there for the next sub-print.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Mail;
using Optima.Common.Logic.Services;
using MailClient;
using Optima.Core;
using Optima.Core.Abstractions;
using Optima.Results;

namespace Optima.Common.Logic.Wydruki
{
	public partial class Wydruk : INotifyPropertyChanged, ICloneable<Wydruk>, ICloneable
	{		
		public object WykonajPriv(UrzadzenieWydruku urzadzenie, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, IScriptRunnerInitializer scriptRunnerInitializer, IPrintView widokWydruku)
		{
			// The S/U suffix in the log marker follows Standardowy, so standard and user printouts
			// can be told apart.
			logInfo(String.Format("START WYKONYWANIA WYDRUKU ID = {0}({1}) - metoda WykonajPriv", this.ID, (Standardowy ? "S" : "U")), LogInfoLevel.Debug);
			
			// The result field is cleared on every run, so a run that stops early does not leave
			// an earlier run's result behind.
			m_Wynik = null;

			if (PodwydrukWydrukuKaskadowego)
			{
                // A sub-print takes a copy of its parent's certificate-selection handler, or null
                // when the parent has none.
                SelectCertificateHandler = (EventHandler<SelectCertificateEventArgs>)m_Nadwydruk.SelectCertificateHandler?.Clone();
				
				if (m_Nadwydruk.Urzadzenie.ParametryUrzadzenia.HasPdfWithPasswordFormat())
				{
                    // There is no null check here, so a parent whose device uses a password PDF
                    // must have FinishedHandler set.
                    FinishedHandler = (EventHandler)m_Nadwydruk.FinishedHandler.Clone();					
				}

				AssignPdfWithPasswordFormatIfNeeded(urzadzenie.ParametryUrzadzenia);
			}

			if (zmienneDynamiczne != null && urzadzenie.ParametryUrzadzenia.HasPdfWithPasswordFormat())
			{
				DeterminePdfPassword(zmienneDynamiczne);

				// With an empty password the run stops unless it is a top-level XML cascading
				// printout without LaczPDF. Example: a plain printout with no password returns
				// null. The inner check lets a sub-print continue anyway when its parent merges
				// PDFs.
				if (String.IsNullOrEmpty(pdfPassword) && (!(Podtyp == PodtypWydruku.XML_Kaskadowy && !PodwydrukWydrukuKaskadowego) || LaczPDF))
				{
					if (!PodwydrukWydrukuKaskadowego || !m_Nadwydruk.LaczPDF)
					{
						return null;
					}
				}
			}

			// A null dictionary is replaced with an empty one so the company-stamp variables can
			// still be loaded into it.
			if (zmienneDynamiczne == null)
			{
				zmienneDynamiczne = new Dictionary<string, DynamicVariable>();
			}

			AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(OptimaContext.Instance);

			analizyWydrukiService.LadujZmienneDynamicznePieczatkiFirmy(zmienneDynamiczne, AnalizyWydrukiService.DynamicVariableContext.Printouts, ZrodloDanychFirmy);

			m_EMailManager = null;
			wyeksportowanePlikiWynikowePodwydrukow = new List<String>();

            // The printer-type variable is read from the caller's dictionary before the keys are
            // upper-cased, and it is written back at the end of a run that completes normally.
            string savePrintType = SavePrinterType(zmienneDynamiczne);

			string wyliczonyIdObiektu_ErrorMessage = String.Empty;

			// A BIPoint target, on this device or the parent's, forces an electronic copy. The
			// error text from the send check is kept and later passed to ZapiszKopieWydrukuDoBazy.
			if (isBIPoint(urzadzenie) || isBIPoint(m_Urzadzenie_Nadwydruk))
			{
				WymusKopieEl();

				this.SprawdzMozliwoscWyslaniaDoBIPoint(ref wyliczonyIdObiektu_ErrorMessage);

				m_NieWysylajPlikuWynikowegoNaKlienta = true;
				
				logInfo("Nie będziemy wysyłać pliku wynikowego na klienta (BIPoint)", LogInfoLevel.Info);
			}

			if ((urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.PlikEksp) &&
				(urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.Uruchomienie))
			{
				// Devices other than export file or run-program keep the file off the client. The
				// only exception is a preview or printer device with an XML text printout.
				if (!(((urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad) || (WydrukNaDrukarke(urzadzenie))) && ((Typ == TypWydruku.XML) && (Podtyp == PodtypWydruku.XML_Tekstowy))))
				{
					m_NieWysylajPlikuWynikowegoNaKlienta = true;

					logInfo("Nie będziemy wysyłać pliku wynikowego na klienta (typ urządzenia)", LogInfoLevel.Info);
				}
			}

			if (ExportToAccountingOffice)
			{
				m_NieWysylajPlikuWynikowegoNaKlienta = true;

				logInfo("Nie będziemy wysyłać pliku wynikowego na klienta (Wydruk dla klienta BR)", LogInfoLevel.Info);
			}


			if (NadwydrukKaskadowyNieWysylajNaKlienta)
			{
				logInfo("Nie będziemy wysyłać pliku wynikowego na klienta (flaga na nadwydruku)", LogInfoLevel.Info);

				m_NieWysylajPlikuWynikowegoNaKlienta = true;
			}

			// Sums up the individual reasons above: any one of them sets the flag.
			if (m_NieWysylajPlikuWynikowegoNaKlienta)
			{
				logInfo("Nie będziemy wysyłać pliku wynikowego na klienta", LogInfoLevel.Info);
			}

			m_ZapisanoKopieEl = false;

			// The flag is true for every kind except Crystal, GenRap, sPrint, Deklaracje, Zlozony
			// with LaczPDF, and XML cascading or text.
			bool rodzajWydrukuDokumentoweCyfroweDopuszczalne = (this.Typ != TypWydruku.Crystal) &&
					( this.Typ != TypWydruku.GenRap) &&
					( this.Typ != TypWydruku.sPrint) &&
					( this.Typ != TypWydruku.Deklaracje) &&
					(!((this.Typ == TypWydruku.Zlozony) && (this.LaczPDF))) && 
					(!((this.Typ == TypWydruku.XML) && ((this.Podtyp == PodtypWydruku.XML_Kaskadowy) || (this.Podtyp == PodtypWydruku.XML_Tekstowy))));

			// When this flag is true, KopiaEl is forced to false below.
			bool m_KopiaElNiedozwolona = rodzajWydrukuDokumentoweCyfroweDopuszczalne;
			if (m_KopiaElNiedozwolona)
			{
				logInfo("Kopia elektroniczna niedozwolona", LogInfoLevel.Info);
			}

			// The mail-handling mode is read again on each run, and the e-mail branches below
			// depend on it.
			NowyTrybObslugiMaila = MailService.NewMailType(OptimaContext.Instance);

			if (m_ParametryDynamiczne != null)
			{
				m_ParametryDynamiczne = null;
			}

			IDictionary<string, DynamicVariable> zmienneDynamiczneWielkiaLitera = new Dictionary<string, DynamicVariable>();

			if (zmienneDynamiczne != null)
			{
				// Keys are copied in upper case. Two keys that differ only in case make Add throw.
				foreach (KeyValuePair<string, DynamicVariable> keyValuePair in zmienneDynamiczne)
				{
					zmienneDynamiczneWielkiaLitera.Add(keyValuePair.Key.ToUpper(), keyValuePair.Value);
				}
			}

			zmienneDynamiczne = zmienneDynamiczneWielkiaLitera;

			// These entries are added after upper-casing, so they keep whatever case these methods
			// give them.
			AnalizyWydrukiService.DodajZmienneDynamiczneCompexValueID(ref zmienneDynamiczne);
			zmienneDynamiczne = DodajZmienneDynamiczneGlobalne(zmienneDynamiczne);

			// Selections and the script runner fall back to the values already stored on the
			// instance when the caller passes null.
			if ((zaznaczenia == null) &&
				(this.Zaznaczenia != null))
			{
				zaznaczenia = this.Zaznaczenia;
			}

			if (this.Typ == TypWydruku.GenRap)
			{
				InicjalizujGenRap();
			}

			if ((scriptRunnerInitializer == null) && (this.ScriptRunnerInitializer != null))
			{
				scriptRunnerInitializer = this.ScriptRunnerInitializer;
			}

			if (!m_DaneStartoweZaladowane)
			{
				this.LadujDaneStartowe();
			}

			if (m_KopiaElNiedozwolona)
			{
				this.KopiaEl = false;
			}

			// KopiaEl is set before and again after LadujDaneKompletne, so the final value follows
			// these rules and not the loaded data.
			this.SprawdzRodzajTyp();

			UstawKopieElNaPodwydruku(m_KopiaElNiedozwolona);

			ObslugaCOM(ref zmienneDynamiczne, ref zaznaczenia, ref scriptRunnerInitializer, ref widokWydruku, urzadzenie);

			this.ScriptRunnerInitializer = scriptRunnerInitializer;

			bool m_WypelnionoTabeleZaznaczen = false;
			bool m_WypelnionoTabeleKolejki = false;

			try
			{
				// For ID 0 the complete-data flag is set before LadujDaneKompletne is called.
				if ((this.ID == 0))
				{
					m_DaneKompletneZaladowane = true;
				}

				this.LadujDaneKompletne(false);

				if (isBIPoint(urzadzenie) || isBIPoint(m_Urzadzenie_Nadwydruk))
				{
					WymusKopieEl();
				}

				if (m_KopiaElNiedozwolona)
				{
					KopiaEl = false;
				}

				UstawKopieElNaPodwydruku(m_KopiaElNiedozwolona);

				WykonajPoZaladowaniuDanychWydruku();
				
				// The variables are stored before InicjalizujZmienneDynamiczneRuntime, which runs
				// on the stored set.
				m_ZmienneDynamiczne = zmienneDynamiczne;

				InicjalizujZmienneDynamiczneRuntime();
				
				brakZaznaczen = false;

				if (TypObslugiZaznaczen != TypObslugiZaznaczenWydrukow.Brak)
				{
					// A mode that needs selections fails on a null or empty list, with a message
					// chosen by Rodzaj. The finally block still runs, and no temporary table has
					// been filled at this point.
					if (zaznaczenia == null || zaznaczenia.Count == 0)
					{
						brakZaznaczen = true;

						if (Rodzaj == RodzajWydruku.RegularnyWydruk)
						{
							throw new OptimaMessageException(OptimaMessageId._4271);
						}
						else
						{
							throw new OptimaMessageException(OptimaMessageId._4376);
						}
					}
				}

				m_Zaznaczenia = zaznaczenia;

				if (TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa)
				{
					WygenerujGUIDZaznaczen();
				}

				if (TypObslugiKolejki != TypObslugiKolejkiWydrukow.Brak)
				{
					WygenerujGUIDKolejki();
				}

				// The executor is created once and reused by later runs of the same instance.
				if (m_WykonywaczWydruku == null)
				{
					m_WykonywaczWydruku = new WykonywaczWydruku(this);
				}

				logInfo("Przed UstawUrzadzenie", LogInfoLevel.Debug);

				UstawUrzadzenie(urzadzenie);

				logInfo("Po UstawUrzadzenie", LogInfoLevel.Debug);

				// A cascading printout that merges PDFs for a printer is redirected to a temporary
				// PDF file. The file is named from the parent's export name plus the PDF
				// extension, any old copy is deleted, and the path is registered for later
				// removal.
				if (this.Kaskadowy && LaczPDF && WydrukNaDrukarke(this.Urzadzenie)) {

					UrzadzenieWydrukuParametryPlikuEksp parametryPlikuEksportu = new UrzadzenieWydrukuParametryPlikuEksp();

					string m_RozszerzeniePlikuTymczasowego = UrzadzenieWydruku.RozszerzeniePlikEksportu(UrzadzenieWydrukuFormatEksportu.PortableDocFormat);

					string m_NowaNazwaPlikuWynikowego = new UrzadzenieWydruku().ObliczNazwePlikuEksportu(m_Nadwydruk, m_Nadwydruk.ZmienneDynamiczne, "");

					m_NowaNazwaPlikuWynikowego = m_NowaNazwaPlikuWynikowego + "." + m_RozszerzeniePlikuTymczasowego;
					parametryPlikuEksportu.Katalog = Optima.Common.Helpers.PathHelper.GetTempPathWithCreateIfDoesNotExist();
					parametryPlikuEksportu.NazwaPliku = m_NowaNazwaPlikuWynikowego;
					parametryPlikuEksportu.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Tymczasowy;
					parametryPlikuEksportu.Plik = Path.Combine(parametryPlikuEksportu.Katalog, parametryPlikuEksportu.NazwaPliku);

					if (File.Exists(parametryPlikuEksportu.Plik))
					{
						File.Delete(parametryPlikuEksportu.Plik);
					}
					Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp = parametryPlikuEksportu;
					WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(parametryPlikuEksportu.Plik);

				}

				// In COM mode a sub-print takes the e-mail device type and the certificate
				// thumbprint from its parent.
				if (NowyTrybObslugiMaila &&
						this.TrybCOM &&
						this.UrzadzenieNadwydruku != null &&
						this.UrzadzenieNadwydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
				{
					this.m_Urzadzenie.TypUrzadzenia = UrzadzenieWydrukuTyp.EMail;
				}

				if (this.TrybCOM &&
					m_OdciskCertyfikatu_Nadwydruk != null)
				{
					m_OdciskCertyfikatu = m_OdciskCertyfikatu_Nadwydruk;
				}

				if (TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa)
				{
					WypelnijTabeleZaznaczen();
					m_WypelnionoTabeleZaznaczen = true;
				}

				logInfo("this.ObsluzParametryDynamiczne(true)", LogInfoLevel.Debug);
				// If dynamic-parameter handling returns false, the engine is stopped and null is
				// returned. The finally block still runs after this.
				if (!ObsluzParametryDynamiczne(true))
				{
					if (m_WykonywaczWydruku != null)
					{
						m_WykonywaczWydruku.ZatrzymajSilnik();
					}

					ObslugaCOM_ZwolnijDaneNadwydruku();

					return null;
				}

				logInfo("this.DziedziczParametryDynamiczneNadwydruku()", LogInfoLevel.Debug);
				DziedziczParametryDynamiczneNadwydruku();

				if (TypObslugiKolejki == TypObslugiKolejkiWydrukow.Silnik)
				{
					WypelnijTabeleKolejki();
					m_WypelnionoTabeleKolejki = true;
				}

				if (TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa || TypObslugiKolejki == TypObslugiKolejkiWydrukow.Silnik)
				{
					if (Seryjny)
					{
						// wykonuj wydruk seryjny I zaznaczenia jednoczesnie
						// w takim przypadku wydruk seryjny wykona sie jako pojedynczy (jeden), a zaznaczony plik wynikowy zostanie wciagany w skrypcie
						// ilosc kopii tez jest dopasowywana skryptem na podstawie zawartosci tabel tymczasowych

						this.IloscKopii = 1;

						if (m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki != null)
						{
							m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Copies = this.IloscKopii;
						}
					}
				}

				// Matches an e-mail device on this printout, or, in COM mode, on either this
				// printout or its parent.
				if ((!this.TrybCOM && m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) || (this.TrybCOM && ((m_Urzadzenie_Nadwydruk != null && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) || (m_Urzadzenie != null && m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail))))
				{
					logInfo("przed if (NowyTrybObslugiMaila)", LogInfoLevel.Debug);
					if (this.NowyTrybObslugiMaila)
					{
						logInfo("w if (NowyTrybObslugiMaila)", LogInfoLevel.Debug);
						if (this.m_EMailManager == null)
						{
							this.m_EMailManager = new EMailManager();
						}

						if (!this.TrybCOM)
						{
							// A parent that can run sub-prints, or has the option to always show
							// mail options first, publishes its manager in
							// m_EMailManager_Nadwydruk.
							if (this.MozeWykonywacPodwydruki || this.nowyTrybObslugiMailaOpcjeMailaZawszePrzedWydrukiem)
							{
								m_EMailManager_Nadwydruk = m_EMailManager;

								if (this.dbSavePrintoutManager != null)
								{
									m_EMailManager.ProcID = dbSavePrintoutManager.PrintoutCopyItem.ProcId;
									m_EMailManager.CallProcID = dbSavePrintoutManager.PrintoutCopyItem.CallProcId;
									m_EMailManager.OOTI = dbSavePrintoutManager.PrintoutCopyItem.OOTI;
								}

								var mail_DefaultSubjectForPrintout = this.TematGenerycznyEMail();

								this.UstawZmiennaDynamiczna("eNazwaWydruku", mail_DefaultSubjectForPrintout, DynamicVariableValueType.Text, DynamicVariableValueRange.Runtime);

								m_EMailManager.DynamicVariables = this.ZmienneDynamiczne;

								if (this.dbSavePrintoutManager != null)
								{
									m_EMailManager.OOTI = dbSavePrintoutManager.PrintoutCopyItem.OOTI;
								}
								if (this.MozeWykonywacPodwydruki)
								{
									//jesli są podwydruki to nie ewaluujemy tematu czy odbiorcy wiadomości bo mogą być ustawione w podwydruku
									//i zostaną zaktualizowane przy wykonaniu podwydruków
									m_EMailManager.EvaluateExpressions = false;
								} else
								{
									m_EMailManager.EvaluateExpressions = true;
								}

								// The mail dialog is shown only when the window type is not
								// Formularz. Cancelling it ends the run with null.
								if (this.TypOkna != WydrukTypOkna.Formularz)
								{
									m_EMailManager.Action = EMailAction.SetParametersOnly;  // wyswietl formularz z zaznaczonym mailowaniem
									this.WyswieltDialogParametrowEMail(m_EMailManager);

									if (m_EMailManager.Action == EMailAction.Cancel)
									{
										logInfo("koniec if (NowyTrybObslugiMaila) - return null!", LogInfoLevel.Debug);
										return null;
									}
								}
								logInfo("koniec if (NowyTrybObslugiMaila) - koniec", LogInfoLevel.Debug);
							}
						}
						else if (this.TrybCOM)
						{
							logInfo("w NOT if (NowyTrybObslugiMaila) and if (TrybCOM)", LogInfoLevel.Debug);

							if (this.dbSavePrintoutManager != null)
							{
								m_EMailManager.OOTI = dbSavePrintoutManager.PrintoutCopyItem.OOTI;
							}

							m_EMailManager.DynamicVariables = this.ZmienneDynamiczne;

							logInfo("w NOT if (NowyTrybObslugiMaila) and if (TrybCOM) - koniec", LogInfoLevel.Debug);
						}
					}
					logInfo("PO if (NowyTrybObslugiMaila)", LogInfoLevel.Debug);
				}

				logInfo("przed this.InicjujLaczeniePDF()", LogInfoLevel.Debug);
				this.InicjujLaczeniePDF();

				logInfo("Przed wykonaniem wydruku", LogInfoLevel.Debug);

				// Recording an autotest replaces the real execution and also skips all
				// post-processing below.
				if (this.m_NagrywanieAutoTestu)
				{
					m_Wynik = NagrajAutoTest();
				}
				else
				{
					// For XML cascading printouts the RODO entry is written before execution; for
					// all other printouts it is written after ZapiszOperatoraWyr.
					if (this.Typ == TypWydruku.XML && this.Podtyp == PodtypWydruku.XML_Kaskadowy)
					{
						RODO_RejestrujWykon(urzadzenie);
					}

					m_Wynik = this.m_WykonywaczWydruku.Wykonaj(this.m_Urzadzenie, true, widokWydruku);
					
					ZapiszOperatoraWyr(urzadzenie);

					if (this.Typ != TypWydruku.XML || this.Podtyp != PodtypWydruku.XML_Kaskadowy)
					{
						RODO_RejestrujWykon(urzadzenie);
					}

					if (m_TrybCOM)
					{
						GCHelper.Collect();
					}

					// The certificate thumbprint is written back to the parent-level field so the
					// next COM sub-print can reuse it.
					if (this.m_TrybCOM && this.m_OdciskCertyfikatu != null)
					{
						m_OdciskCertyfikatu_Nadwydruk = this.m_OdciskCertyfikatu;
					}
				}

				logInfo("Po wykonaniu wydruku", LogInfoLevel.Debug);

				if (!this.m_NagrywanieAutoTestu)
				{
					// Merged PDFs are handled only for export-file and preview devices. With a
					// terminal client they are merged and possibly sent to the client; otherwise
					// only a password-PDF export file is encrypted.
					if (WydrukKaskadowyLaczPDF)
					{
						if (this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp ||
							this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad)
						{
							if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
							{
								this.PolaczWyeksportowanePlikiPDFPodwydrukowIEwentualniePrzeslijWynikNaKlienta();
							} else
							{
								if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword)
								{
									ZaszyfrujPolaczonyStacjonarniePlikPdf();
								}
							}
						}
					}

					// This reduces to: this device is e-mail, or the mail mode is new, COM mode is
					// on and the parent device is e-mail.
					if ((!this.NowyTrybObslugiMaila && this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) ||
						((this.NowyTrybObslugiMaila && !this.TrybCOM && this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)) || ((this.NowyTrybObslugiMaila && this.TrybCOM && m_Urzadzenie_Nadwydruk != null && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) || (this.NowyTrybObslugiMaila && this.TrybCOM && this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)))
					{
						//wykonuje się gdy odbiorcy wiadomości zostali jakoś ustawieni
						//np: analizyWydruki, wprowadzeni odbiorcy ręcznie, aktualizacja na podstawie operanda z podwydruków
						//wydruk na bazie formularza na ekranie
						if (!NieWysylajEMaili) {
							this.WyslijPrzygotowaneEMaile(ProcedureId.None);
						}
		
						
					}
					else if (this.m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ZapisDoBazy)
					{
						this.ZapiszDoBazy();
					}

					// A copy is saved on every non-autotest run, whatever the device type.
					ZapiszKopieWydrukuDoBazy(wyliczonyIdObiektu_ErrorMessage);

					if (this.PodgladwydrukuKaskadowegoZLaczeniemPDF)
					{
						m_WykonywaczWydruku.PodgladPlikuWynikowego(this.Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik);
					}
				}
			}
			finally
			{
				// Cleanup failures are only logged, so they never hide an exception thrown in the
				// try block.
				if (m_WypelnionoTabeleZaznaczen)
				{
					try
					{
						this.WyczyscTabeleZaznaczen();
					}
					catch (Exception ex)
					{
						logInfo("Błąd czyszczenia tabeli zaznaczeń: " + ex.Message, LogInfoLevel.Info);
					}
				}
				// The queue table is also cleared when TypObslugiKolejki is Wydruk, even though
				// this method did not fill it.
				if (m_WypelnionoTabeleKolejki || TypObslugiKolejki == TypObslugiKolejkiWydrukow.Wydruk)
				{
					try
					{
						this.WyczyscTabeleKolejki();
					}
					catch (Exception ex)
					{
						logInfo("Błąd czyszczenia tabeli kolejki: " + ex.Message, LogInfoLevel.Info);
					}
				}
				ObslugaCOM_ZwolnijDaneNadwydruku();
			}

			// Reached only when the try block completes. Early returns and exceptions skip
			// restoring the printer type.
			RestorePrinterType(zmienneDynamiczne, savePrintType);


			return m_Wynik;
		}

		private void UstawKopieElNaPodwydruku(bool m_KopiaElNiedozwolona)
		{
			// Applies only to sub-prints where the flag is false. A parent that merges PDFs for a
			// printer gets no electronic copy; otherwise the sub-print takes KopiaEl and
			// KopiaElGdzie from the parent.
			if (!m_KopiaElNiedozwolona && this.PodwydrukWydrukuKaskadowego)
			{
				if (m_Nadwydruk.LaczPDF && WydrukNaDrukarke(m_Nadwydruk.Urzadzenie))
				{
					this.KopiaEl = false;
				}
				else
				{
					this.KopiaEl = m_Nadwydruk.KopiaEl;
					this.KopiaElGdzie = m_Nadwydruk.KopiaElGdzie;
				}
			}
		}

		private void DziedziczParametryDynamiczneNadwydruku()
		{
			// A non-COM parent shares its parameter dictionary itself. A COM sub-print copies the
			// parent's values into its own parameters with the same key, and adds parent objects
			// under keys it lacks, which then share the same instance. The COM branch needs
			// m_ParametryDynamiczne to be non-null.
			if (this.TrybCOM == false && this.MozeWykonywacPodwydruki)
			{
				m_ParametryDynamiczne_Nadwydruk = m_ParametryDynamiczne;
			}
			else if (this.TrybCOM && m_ParametryDynamiczne_Nadwydruk != null)
			{
				foreach (var keyValuePair in m_ParametryDynamiczne_Nadwydruk)
				{
					DynamicParameter dp;
					if (m_ParametryDynamiczne.TryGetValue(keyValuePair.Key, out dp))
					{
						dp.BooleanValue = keyValuePair.Value.BooleanValue;
						dp.DateTimeValue = keyValuePair.Value.DateTimeValue;
						dp.Value = keyValuePair.Value.Value;
						dp.ComplexValueID = keyValuePair.Value.ComplexValueID;
						dp.ComplexValueCode = keyValuePair.Value.ComplexValueCode;
					} else
					{
						m_ParametryDynamiczne.Add(keyValuePair.Key, keyValuePair.Value);
					}
				}
			}
		}

		private string SavePrinterType(IDictionary<string, DynamicVariable> zmienneDynamiczne)
		{
			string value = string.Empty;
			DynamicVariable dynamicVariable;
			// Returns the CDN_PRINTERTYPE value as text, or an empty string when the dictionary or
			// the key is missing.
			if (zmienneDynamiczne != null && zmienneDynamiczne.ContainsKey("CDN_PRINTERTYPE") && zmienneDynamiczne.TryGetValue("CDN_PRINTERTYPE", out dynamicVariable))
            {
                value = Convert.ToString(dynamicVariable.Value);
			}
			return value;
		}

		private string RestorePrinterType(IDictionary<string, DynamicVariable> zmienneDynamiczne, string _value)
		{
			string value = string.Empty;
			DynamicVariable dynamicVariable;
			// Writes the saved text back only if the key is present, and does so by changing the
			// existing DynamicVariable object.
			if (zmienneDynamiczne != null && zmienneDynamiczne.ContainsKey("CDN_PRINTERTYPE") && zmienneDynamiczne.TryGetValue("CDN_PRINTERTYPE", out dynamicVariable))
			{
				dynamicVariable.Value = _value;
			}
			return value;
		}

		private void ZapiszOperatoraWyr(UrzadzenieWydruku _urzadzenie)
		{
			// Runs in COM mode, or outside COM for a non-XML-cascading printout that is either a
			// Formularz window or serial.
			if(
				(this.TrybCOM) ||
				((!this.TrybCOM) &&
				(!((this.Typ == TypWydruku.XML) && (this.Podtyp == PodtypWydruku.XML_Kaskadowy))) &&
				((this.TypOkna == WydrukTypOkna.Formularz) || (this.Seryjny))))
			{
				try
				{
					string m_TabelaStr = "";
					string m_FiltrAplikacjiStr = this.FiltrAplikacji;

					bool m_SeryjnyLocal = this.Seryjny;

					if (!String.IsNullOrEmpty(this.TabelaFiltraSQL))
					{
						m_TabelaStr = this.TabelaFiltraSQL;
					}

					// When TabelaFiltraSQL is empty and the copy item's ObjType is in the range
					// 301 to 350, the table name becomes TraNag.
					if ((this.dbSavePrintoutManager != null) &&
						(this.dbSavePrintoutManager.PrintoutCopyItem != null) &&
						(this.dbSavePrintoutManager.PrintoutCopyItem.ObjType != 0) &&
						(m_TabelaStr == String.Empty) &&
						(this.dbSavePrintoutManager.PrintoutCopyItem.ObjType > 300) &&
						(this.dbSavePrintoutManager.PrintoutCopyItem.ObjType <= 350))
					{
						m_TabelaStr = "TraNag";
					}

					// Single quotes are doubled because each value is placed inside a quoted SQL
					// literal. For example, O'Brien becomes O''Brien.
					string m_OpeKodStr = OptimaContext.Instance.OptimaAccess.LoginInfo.OperatorParam.Akronim.Replace("'", "''");
					string m_OpeNazwiskoStr = OptimaContext.Instance.OptimaAccess.LoginInfo.OperatorParam.Nazwisko.Replace("'", "''");
					int m_OpeId = OptimaContext.Instance.LoginData.OperatorId;
					string m_NazwaKolumnyKluczaGlownegoStrin = String.Empty;

					// The key-column name is passed only for serial printouts; otherwise an empty
					// literal is sent.
					if (m_SeryjnyLocal)
					{
						m_NazwaKolumnyKluczaGlownegoStrin = this.NazwaKolumnyKluczaGlownego.Replace("'", "''");
					}

					m_FiltrAplikacjiStr = m_FiltrAplikacjiStr.Replace("'", "''");
					m_TabelaStr = m_TabelaStr.Replace("'", "''");


					// The procedure runs only for regular printouts when KluczeWBazieKonfig is
					// false. @Email is 1 only for an e-mail device.
					if (!KluczeWBazieKonfig &&
						Rodzaj == RodzajWydruku.RegularnyWydruk)
					{
						OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(
						" exec CDN.ZapiszOperatoraWyr " +
						"@Tabela = " + '\'' + m_TabelaStr + '\'' + "," +
						"@OpeId = " + m_OpeId + "," +
						"@OpeKod =" + '\'' + m_OpeKodStr + '\'' + "," +
						"@OpeNazwisko = " + '\'' + m_OpeNazwiskoStr + '\'' + "," +
						"@NazwaKolumnyKluczaGlownego = " + '\'' + m_NazwaKolumnyKluczaGlownegoStrin + '\'' + "," +
						"@Filtr =" + '\'' + m_FiltrAplikacjiStr + '\'' + "," +
						"@Email=" + ((_urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) ? "1" : "0"), KluczeWBazieKonfig);
					}
				}
				catch (Exception ex)
				{
					// Errors are only logged, with the set and printout name, so a failed write
					// does not stop the printout.
					String nazwaWydruku = this.NazwaWydrukuZZestawem();
					logError(String.Format("Błąd zapisu operatora i daty wykonania wydruku [{0}]({1}{2}): {3}", nazwaWydruku, this.ID, (Standardowy ? "S" : "U"), ex.Message));
				}
			}
		}

		private String NazwaWydrukuZZestawem(bool _obliczNazweZestawu = false)
		{
			this.ObliczNazweZestawu();
			// Recomputes the set name on each call. For example, NazwaZestawu "A" and Nazwa "B"
			// give "A \ B".
			return String.Format("{0} \\ {1}", this.NazwaZestawu, this.Nazwa);
		}

		/// <summary>
		/// Maps directly onto IsReadOnly; RODO_RejestrujWykon skips cascading printouts when it is
		/// set.
		/// </summary>
		public bool NieRejestrujWykonaniaWydrukuKaskasowego
		{
			get { return IsReadOnly; }
			set { IsReadOnly = value; }
		}

		private void RODO_RejestrujWykon(UrzadzenieWydruku _urzadzenie)
		{
			if (Kaskadowy && NieRejestrujWykonaniaWydrukuKaskasowego)
				return;

			OptimaOperationType m_IdRodzajuOperacji = default(OptimaOperationType);

			int m_ObiektTyp = 0;
			int m_ObiektSubTyp = 0;
			int m_ObiektNr = 0;
			string m_ObiektNazwa = String.Empty;
			string m_Opis = String.Empty;

			string nazwaWydruku = this.NazwaWydrukuZZestawem(true);
			try
			{
				// The description is the printout name. For an export-file device the file path,
				// or the iBard24 file, is appended, except for a COM sub-print whose parent mails.
				if (!PulpitM)
				{

					m_Opis = nazwaWydruku;
					if (_urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp &&
						_urzadzenie.ParametryUrzadzenia != null &&
						_urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp != null)
					{
						if (!this.TrybCOM ||
							m_Urzadzenie_Nadwydruk == null ||
							m_Urzadzenie_Nadwydruk.TypUrzadzenia != UrzadzenieWydrukuTyp.EMail)
						{
							if (_urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.iBard24)
							{
								m_Opis += String.Format("; {0}", _urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.PlikIBard24);
							}
							else
							{
								m_Opis += String.Format("; plik wynikowy: {0}", _urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik);
							}
						}
					}
				}

				m_IdRodzajuOperacji = RODO_ObliczTypOperacji(this.Urzadzenie);

				// The object's identity comes from the copy item when its ObjType is set.
				// Otherwise only the type is derived, from the copy item's CallProcId or else from
				// CalledFromProcID.
				if (this.dbSavePrintoutManager != null &&
					this.dbSavePrintoutManager.PrintoutCopyItem != null &&
					this.dbSavePrintoutManager.PrintoutCopyItem.ObjType != 0)
				{
					m_ObiektTyp = this.dbSavePrintoutManager.PrintoutCopyItem.ObjType;
					m_ObiektSubTyp = this.dbSavePrintoutManager.PrintoutCopyItem.ObjSubType;
					m_ObiektNr = this.dbSavePrintoutManager.PrintoutCopyItem.ObjId;
					m_ObiektNazwa = this.dbSavePrintoutManager.PrintoutCopyItem.ObjName;
				}
				else if ((this.dbSavePrintoutManager != null &&
					this.dbSavePrintoutManager.PrintoutCopyItem != null) && this.dbSavePrintoutManager.PrintoutCopyItem.CallProcId != 0)
				{
					m_ObiektTyp = OptimaObjectTypeHelper.GetTypeForNonEditProc(this.dbSavePrintoutManager.PrintoutCopyItem.CallProcId);
				}
				else
				{
					m_ObiektTyp = OptimaObjectTypeHelper.GetTypeForNonEditProc(this.CalledFromProcID);
				}

				// Cascading and serial printouts always get one summary register entry.
				if (this.Kaskadowy || this.Seryjny)
				{
					OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodajZSubTypem(KluczeWBazieKonfig, m_IdRodzajuOperacji, m_Opis, m_ObiektTyp, m_ObiektSubTyp, m_ObiektNr, m_ObiektNazwa, false);
				}

#region Standardowy wydruk
				if (!this.Kaskadowy)
				{
					//jeśli jest zaznaczony pulpit mailomat TO nie ma co rejestrować tego
					if ((this.TrybCOM && m_PulpitM_Nadwydruk))
						return;

					// A known object, or a plain non-COM, non-serial list printout, gets a single
					// entry. The description is left empty when either PulpitM flag is set.
					if (m_ObiektNr != 0 || (this.TypOkna == WydrukTypOkna.Lista && !this.TrybCOM && !this.Seryjny))
					{
						OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodajZSubTypem(KluczeWBazieKonfig, m_IdRodzajuOperacji, m_PulpitM || m_PulpitM_Nadwydruk ? String.Empty : m_Opis, m_ObiektTyp, m_ObiektSubTyp, m_ObiektNr, m_ObiektNazwa, false);
					}
					else
					{
						if (m_ObiektNr == 0)
						{
							if (this.Seryjny ||
								this.TrybCOM ||
								(!this.TrybCOM && this.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa))
							{
								String m_FiltrAplikacji = this.FiltrAplikacji;
								m_FiltrAplikacji = m_FiltrAplikacji.Replace("'", "''");
								// Quotes are quadrupled because the description is nested two
								// literals deep. For example, a'b becomes a''''b; the call then
								// carries '''a''''b''', and the procedure receives 'a''b'.
								string m_OpisSql = m_Opis.Replace("'", "''''");
								string m_TabelaFiltraSQL = String.Empty;
								string m_ObiektTypSql;
								string m_ObiektSubTypSql;
								string m_ObiektNazwaSql;

								// When GetSqlExpressions returns false, no set-based entry is
								// written.
								if (OptimaObjectTypeInfoSqlHelper.GetSqlExpressions(this.KluczeWBazieKonfig, this.NazwaKolumnyKluczaGlownego, out m_ObiektTypSql, out m_ObiektSubTypSql, out m_ObiektNazwaSql,
									out m_TabelaFiltraSQL))
								{
									// Serial and temporary-table printouts join
									// cdn.RptZaznaczenia2 to the filter table on the key column,
									// so only selected rows are registered. The else branch
									// registers every row of the filter table that matches the
									// filter.
									if (this.Seryjny ||
										this.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa)
									{
										OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(
										String.Format("exec CDN.RejestrOperacjiDodajEx @ObiektTyp = '{0}', " +
										"@ObiektSubTyp = '{1}', " +
										"@ObiektID ='{2}', " +
										"@ObiektNazwa = '{3}', " +
										"@OperacjaTyp = {4}, " +
										"@Opis = '{5}', " +
										"@From = '{6}', " +
										"@Where = '{7}'",
										m_ObiektTypSql,
										m_ObiektSubTypSql,
										this.NazwaKolumnyKluczaGlownego,
										m_ObiektNazwaSql,
										(int)m_IdRodzajuOperacji,
										"''" + m_OpisSql + "''",
										"cdn.RptZaznaczenia2 JOIN " + m_TabelaFiltraSQL + " ON " + this.m_NazwaKolumnyKluczaGlownego + " = RpZ2_GIDNumer",
										m_FiltrAplikacji), KluczeWBazieKonfig);
									}
									else
									{
										OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(
										String.Format("exec CDN.RejestrOperacjiDodajEx @ObiektTyp = '{0}', " +
										"@ObiektSubTyp = '{1}', " +
										"@ObiektID ='{2}', " +
										"@ObiektNazwa = '{3}', " +
										"@OperacjaTyp = {4}, " +
										"@Opis = '{5}', " +
										"@From = '{6}', " +
										"@Where = '{7}'",
										m_ObiektTypSql,
										m_ObiektSubTypSql,
										this.NazwaKolumnyKluczaGlownego,
										m_ObiektNazwaSql,
										(int)m_IdRodzajuOperacji,
										"''" + m_OpisSql + "''",
										m_TabelaFiltraSQL,
										m_FiltrAplikacji), KluczeWBazieKonfig);
									}
								}
							}
						}
					}
				}
#endregion
			}
			catch (Exception ex)
			{
				// Register failures are logged and not rethrown, so the printout result is
				// unaffected.
				this.logError(String.Format("Błąd zapisu wykonania wydruku [{0}]({1}{2}) do rejestru operacji: {3}", nazwaWydruku, this.ID, (Standardowy ? "S" : "U"), ex.Message));
			}
		}
	}
}
