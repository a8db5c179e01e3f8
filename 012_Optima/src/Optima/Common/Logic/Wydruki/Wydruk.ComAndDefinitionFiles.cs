using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;

using CDNBase;

using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Wydruki
{
	/// <summary>
	/// Wydruk ogólny. Przechowuje definicja wydruków, udostępnia metody potrzebne w czasie wydruku.
	/// </summary>
	public partial class Wydruk : INotifyPropertyChanged, ICloneable<Wydruk>, ICloneable
	{
		/// <summary>
		/// RODO - obliczenie typu operacji na podstawie urządzenia wydruku
		/// </summary>
		/// <param name="_urzadzenie">Urzadzenie wydruku</param>
		/// <returns>Typ operacji</returns>
		private OptimaOperationType RODO_ObliczTypOperacji(UrzadzenieWydruku _urzadzenie)
		{
			// RODO operation type: the first matching branch wins, so BIPoint outranks the manager
			// dashboard, which outranks an additional function, which outranks the device type.
			// Reordering the branches changes what the audit log records.
			OptimaOperationType _typ = OptimaOperationType.RODO_Print_Unknown;

			// Wydruk wykonywany jako podwydruk wysyłki e-mail
			bool _nadwydrukEMail = TrybCOM && m_Urzadzenie_Nadwydruk != null && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail;

			// Both the current device and the parent printout's device are checked, so a
			// sub-printout of a BIPoint send is also logged as BIPoint.
			if (isBIPoint(_urzadzenie) || isBIPoint(m_Urzadzenie_Nadwydruk))
			{
				// BIPoint
				_typ = OptimaOperationType.RODO_Print_BIPoint;
			}
			else if (PulpitM || m_PulpitM_Nadwydruk)
			{
				// Wyświetlanie formularzy i raportów z menu pulpitu menedżerskiego
				_typ = OptimaOperationType.RODO_Print_PulpitM;
			}
			else if (Rodzaj == RodzajWydruku.FunkcjaDodatkowa)
			{
				// Funkcja dodatkowa
				_typ = OptimaOperationType.RODO_Print_Function;
			}
			else if (_urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad)
			{
				// Wyświetlanie na ekranie
				_typ = OptimaOperationType.RODO_Print_Win;
			}
			else if (_urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && _urzadzenie.ParametryUrzadzenia != null && _urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp != null && !_nadwydrukEMail)
			{
				// Eksport do plików
				switch (_urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format)
				{
					// A file export whose format has no case here keeps RODO_Print_Unknown. A new
					// export format needs its own case, or it is logged as unknown.
					case UrzadzenieWydrukuFormatEksportu.TextFile:
						_typ = OptimaOperationType.RODO_Print_TextFile;
						break;

					case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
						_typ = OptimaOperationType.RODO_Print_PortableDocFormat;
						break;

					case UrzadzenieWydrukuFormatEksportu.Excel:
						_typ = OptimaOperationType.RODO_Print_Excel;
						break;

					case UrzadzenieWydrukuFormatEksportu.ExcelDataOnly:
						_typ = OptimaOperationType.RODO_Print_ExcelDataOnly;
						break;

					case UrzadzenieWydrukuFormatEksportu.WordForWindows:
						_typ = OptimaOperationType.RODO_Print_WordForWindows;
						break;

					case UrzadzenieWydrukuFormatEksportu.RichText:
						_typ = OptimaOperationType.RODO_Print_RichText;
						break;

					case UrzadzenieWydrukuFormatEksportu.EditableRichText:
						_typ = OptimaOperationType.RODO_Print_EditableRichText;
						break;

					case UrzadzenieWydrukuFormatEksportu.XML:
						_typ = OptimaOperationType.RODO_Print_XML;
						break;

					case UrzadzenieWydrukuFormatEksportu.HTML:
						_typ = OptimaOperationType.RODO_Print_HTML;
						break;

					case UrzadzenieWydrukuFormatEksportu.HTML40:
						_typ = OptimaOperationType.RODO_Print_HTML40;
						break;

					case UrzadzenieWydrukuFormatEksportu.CrystalReport:
						_typ = OptimaOperationType.RODO_Print_CrystalReport;
						break;
				}
			}
			else if (_urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail || _nadwydrukEMail)
			{
				// E-Mail
				_typ = OptimaOperationType.RODO_Print_EMail;
			}
			else if (_urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Sms)
			{
				// Sms
				_typ = OptimaOperationType.RODO_Print_Sms;
			}
			else if (_urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || _urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka)
			{
				// ePracownik and eTeczka share one operation type.
				_typ = OptimaOperationType.RODO_Print_TeczkaPracowników_ePracownik;
			}
			else if (_urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep)
			{
				_typ = OptimaOperationType.RODO_Print_StorePortal_eSklep;
			}
			else
			{
				// Every device type not matched above, such as printers and plain files, falls
				// back to RODO_Print.
				_typ = OptimaOperationType.RODO_Print; // Drukarki i pliki
			}
			return _typ;
		}

		/// <summary>
		/// Pobranie loginu OOC po NIP-ie. Zwraca wyjątek jeśli nie udało się odczytać loginu z bazy danych.
		/// </summary>
		/// <param name="_BRKntLoginDalnerixCloud">Login OOC. Jest to login pobrany z pola Knt_LoginDalnerixCloud</param>
		private void SprawdzMozliwoscWyslaniaDoBIPoint(ref string _BRKntLoginDalnerixCloud)
		{
			// 1. Sprawdzmy, czy w konfiguracji jest baza firmowa biura rachunkowego
			int BazaFirmowaBiura = OptimaContext.Instance.ConfigAccess.GetIntValue("BazaFirmowaBiura");
			// A zero company-base id counts as "not configured". The check runs before the output
			// parameter is cleared, so on this path the caller's value is left as it was.
			if (BazaFirmowaBiura == 0)
			{
				// msg: 30916 BIPPC_BIBaseNotExistsException (BazaFirmowaBiura is int and equal to 0)
				// Firmowa baza biura nie jest uzupełniona w konfiguracji.
				throw new OptimaMessageException(OptimaMessageId.BIPPC_BIBaseNotExistsException);
			}
			// From here on the caller sees an empty login if any later check throws. It is only
			// filled when the lookup succeeds.
			_BRKntLoginDalnerixCloud = String.Empty;
			// msg: 30918 BIPPC_GetLoginDalnerixCloudStored_Failed_Exception
			string SQL = String.Format("DECLARE @Knt_LoginDalnerixCloud NVARCHAR (256); " +
				"DECLARE @Knt_Kod NVARCHAR (20); " +
				"EXEC cdn.PobierzLoginDalnerixCloud '{0}', {1}, {2}, @Knt_LoginDalnerixCloud OUTPUT, @Knt_Kod OUTPUT; " +
				"SELECT CC = @Knt_LoginDalnerixCloud, Kod = @Knt_Kod",
				(OptimaContext.Instance.LoginData.ServerName ?? String.Empty).Replace("'", "''"),
				OptimaContext.Instance.LoginData.CompanyId,
				BazaFirmowaBiura
				);
			// The stored procedure returns its two OUTPUT values as one row with columns CC
			// (login) and Kod (contractor code).
			var DataTableBiura = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(SQL);
			//Sprawdzamy czy zapytanie cos zwrocilo
			if (DataTableBiura == null || DataTableBiura.Rows.Count == 0)
			{
				throw new OptimaMessageException(OptimaMessageId.BIPPC_GetLoginDalnerixCloudStored_Failed_Exception);
			}
			// There are three failure modes. No row or a NULL login raise the generic lookup
			// error. An empty login raises an error naming the contractor code from Kod.
			var valueObject = DataTableBiura.Rows[0]["CC"];
			if (valueObject == DBNull.Value)
			{
				throw new OptimaMessageException(OptimaMessageId.BIPPC_GetLoginDalnerixCloudStored_Failed_Exception);
			}
			if (Convert.ToString(valueObject) == String.Empty)
			{
				var intKod = Convert.ToString(DataTableBiura.Rows[0]["Kod"]);
				// msg:30919	BIPGetKNTParamsFromDB_IsNull_Exception
				throw new OptimaMessageException(OptimaMessageId.BIPGetKNTParamsFromDB_IsNull_Exception, new MessageParameter("knt", intKod));
			}
			// The login is returned through ref before the IBard path check, so the caller holds
			// the login even when that last check throws.
			_BRKntLoginDalnerixCloud = Convert.ToString(valueObject);
			// 3. Sprawdzamy czy ścieżka do kopii BIPoint jest podana w konfiguracji.
			if (String.IsNullOrEmpty(OptimaContext.Instance.ConfigAccess.GetValue("BIPointPrintoutCopyIBardPath")))
			{
				// msg: 30917 BIPBrokenIBard_PathIsNull_Exception
				throw new OptimaMessageException(OptimaMessageId.BIPBrokenIBard_PathIsNull_Exception);
			}
		}

		/// <summary>
		/// Pobranie wartości zmiennej dynamicznej o danej nazwie (bez bazy globalnej) w postaci ciągu znaków
		/// </summary>
		/// <param name="_nazwa">Nazwa zmiennej</param>
		/// <param name="_zmienneDynamiczne">Słownik zmiennych dynamicznych</param>
		/// <returns>Ciąg znaków; jeżeli nie znaleziono zmiennej zwracany jest pusty string</returns>
		private String PobierzWartoscStrZmDyn(String _nazwa, IDictionary<String, DynamicVariable> _zmienneDynamiczne)
		{
			// Lookup upper-cases the name, so the dictionary must be keyed by upper-case names. A
			// mixed-case key is never found and yields an empty string. A null name throws.
			DynamicVariable zm;
			if (_zmienneDynamiczne.TryGetValue(_nazwa.ToUpper(), out zm))
			{
				return Convert.ToString(zm.Value);
			}

			return String.Empty;
		}

		/// <summary>
		/// Listę subskrybentów zdarzeń w wydruku.
		/// </summary>
		protected EventHandlerList Events
		{
			// Subscriptions are stored in a shared EventHandlerList under a key object, not in a
			// field-backed delegate.
			get { return events; }
		}

		/// <summary>
		/// Zdarzenie po załadowaniu danych wydruku.
		/// </summary>
		public event EventHandler PoZaladowaniuDanychWydruku
		{
			add { Events.AddHandler(poZaladowaniuDanychWydrukuObject, value); }
			remove { Events.RemoveHandler(poZaladowaniuDanychWydrukuObject, value); }
		}

		private void WykonajPoZaladowaniuDanychWydruku()
		{
			// With no handler list there is nothing to raise. The log line is written only when a
			// list exists.
			if (Events == null)
				return;

			logInfo("Wykonanie akcji po załadowaniu danych wydruku", LogInfoLevel.Debug);
			EventHandler evtPoZaladowaniu = (EventHandler)Events[poZaladowaniuDanychWydrukuObject];
			if (evtPoZaladowaniu != null)
				evtPoZaladowaniu(this, EventArgs.Empty);
		}

		/// <summary>
		/// Zapis AutoTestu
		/// </summary>
		private XmlDocument NagrajAutoTest()
		{
			var xmlDoc = new XmlDocument();
			// The declaration states ISO-8859-2. The encoding actually used depends on how the
			// document is later saved.
			XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-2", null);
			xmlDoc.AppendChild(docNode);

			XmlNode _nodeTestyAutomatyczne = xmlDoc.CreateElement("TestyAutomatyczne");
			xmlDoc.AppendChild(_nodeTestyAutomatyczne);

			//Logowanie
			XmlNode _nodeLog = CreateNode(xmlDoc, "Logowanie");
			AddAtrToNode(xmlDoc, _nodeLog, "nazwaFirmy", OptimaContext.Instance.LoginData.Login.Firm.Name);
			AddAtrToNode(xmlDoc, _nodeLog, "operatorKod", ((IParametryOperatora)OptimaContext.Instance.LoginData.Login.OperatorParam).Akronim);
			// The operator password is always written empty, so the recorded test never carries a
			// credential.
			AddAtrToNode(xmlDoc, _nodeLog, "operatorHaslo", string.Empty);
			_nodeTestyAutomatyczne.AppendChild(_nodeLog);

			//Testy
			XmlNode _nodeTesty = CreateNode(xmlDoc, "Testy");

			//Test
			XmlNode _nodeTest1 = CreateNode(xmlDoc, "Test");
			AddAtrToNode(xmlDoc, _nodeTest1, "aktywny", "true");
			AddAtrToNode(xmlDoc, _nodeTest1, "nazwa", NazwaZestawu + " /" + Nazwa);
			AddAtrToNode(xmlDoc, _nodeTest1, "wydrukStandardowy", Standardowy ? "true" : "false");
			AddAtrToNode(xmlDoc, _nodeTest1, "wydrukID", ID.ToString());
			AddAtrToNode(xmlDoc, _nodeTest1, "procID", ((int)NagrywanieAutoTestu_ProcID).ToString());
			AddAtrToNode(xmlDoc, _nodeTest1, "typOkna", ((int)NagrywanieAutoTestu_TypOkna).ToString());
			AddAtrToNode(xmlDoc, _nodeTest1, "obiektID", NagrywanieAutoTestu_ObiektID.ToString());
			AddAtrToNode(xmlDoc, _nodeTest1, "filtrApp", FiltrAplikacji);

			//Zmienne dynamiczne
			XmlNode _nodeZmDyn = null;
			// Global-range and LocalEXPRES variables are skipped. Only the remaining ranges are
			// replayable test input. The type is stored as the enum's integer value and the value
			// via Convert.ToString.
			foreach (KeyValuePair<string, DynamicVariable> _zmienna in ZmienneDynamiczne)
			{
				DynamicVariable _zm = _zmienna.Value;
				if (_zm.Range == DynamicVariableValueRange.LocalEXPRES ||
						_zm.Range == DynamicVariableValueRange.GlobalApp || _zm.Range == DynamicVariableValueRange.GlobalDB || _zm.Range == DynamicVariableValueRange.GlobalFirmStempel ||
						_zm.Range == DynamicVariableValueRange.GlobalKsg || _zm.Range == DynamicVariableValueRange.GlobalLogon || _zm.Range == DynamicVariableValueRange.GlobalOther ||
						_zm.Range == DynamicVariableValueRange.GlobalPla)
				{
					// tego typu nie zapisujemy
				}
				else
				{
					// The container node is created lazily, so a test with no saved variables has
					// no empty ZmienneDyn element. Selections follow the same pattern below.
					if (_nodeZmDyn == null)
						_nodeZmDyn = CreateNode(xmlDoc, "ZmienneDyn");

					XmlNode _nodeZmienna = CreateNode(xmlDoc, "ZmiennaDyn");
					AddAtrToNode(xmlDoc, _nodeZmienna, "nazwa", _zm.Name);
					AddAtrToNode(xmlDoc, _nodeZmienna, "typ", Convert.ToString((int)_zm.ValueType));
					AddAtrToNode(xmlDoc, _nodeZmienna, "wartosc", Convert.ToString(_zm.Value));
					_nodeZmDyn.AppendChild(_nodeZmienna);
				}
			}
			if (_nodeZmDyn != null)
			{
				_nodeTest1.AppendChild(_nodeZmDyn);
			}

			//Zaznaczenia
			XmlNode _nodeZaznaczenia = null;
			foreach (var _z in Zaznaczenia)
			{
				if (_nodeZaznaczenia == null)
					_nodeZaznaczenia = CreateNode(xmlDoc, "Zaznaczenia");

				XmlNode _nodeZaznaczenie = CreateNode(xmlDoc, "Zaznaczenie");
				_nodeZaznaczenie.InnerText = _z.ToString();
				_nodeZaznaczenia.AppendChild(_nodeZaznaczenie);
			}
			if (_nodeZaznaczenia != null)
			{
				_nodeTest1.AppendChild(_nodeZaznaczenia);
			}
			_nodeTesty.AppendChild(_nodeTest1);
			_nodeTestyAutomatyczne.AppendChild(_nodeTesty);
			return xmlDoc;
		}

		/// <summary>
		/// Tworzy nowy węzeł xml
		/// </summary>
		/// <param name="_xmlDoc"></param>
		/// <param name="_name">Nazwa</param>
		private XmlNode CreateNode(XmlDocument _xmlDoc, [Localizable(false)]string _name)
		{
			string nmspace = "";
			return _xmlDoc.CreateNode(XmlNodeType.Element, _name, nmspace);
		}

		/// <summary>
		/// Tworzy atrybut dla wezła xml 
		/// </summary>
		/// <param name="_xmlDoc"></param>
		/// <param name="_xmlNode"></param>
		/// <param name="_name"></param>
		/// <param name="_value"></param>
		private void AddAtrToNode(XmlDocument _xmlDoc, XmlNode _xmlNode, [Localizable(false)]string _name, String _value)
		{
			var _attr = _xmlDoc.CreateAttribute(_name);
			_attr.Value = _value;
			_xmlNode.Attributes.SetNamedItem(_attr);
		}

		/// <summary>
		/// Sprawdza, czy wydruk jest poprawnego TYPU dla RODZAJU
		/// </summary>
		public void SprawdzRodzajTyp()
		{
			// Each printout kind allows a fixed set of types. A type outside the set throws
			// WnumFormPrint, and an unrecognised kind throws UnknownTypeOfPrintout.
			switch (Rodzaj)
			{
				case RodzajWydruku.RegularnyWydruk:
					switch (Typ)
					{
						case TypWydruku.Crystal:
						case TypWydruku.XML:
						case TypWydruku.GenRap:
						case TypWydruku.sPrint:
						case TypWydruku.Deklaracje:
						case TypWydruku.Zlozony:
							break;

						default:
							throw new OptimaMessageException(OptimaMessageId.WnumFormPrint, new MessageParameter("1", Typ));
					}
					break;

				case RodzajWydruku.FunkcjaDodatkowa:
					switch (Typ)
					{
						case TypWydruku.FunkcjaDodatkowaXML:
						case TypWydruku.FunkcjaDodatkowaSkrypt:
							break;
						default:
							throw new OptimaMessageException(OptimaMessageId.WnumFormPrint, new MessageParameter("1", Typ));
					}
					break;

				default:
					throw new OptimaMessageException(OptimaMessageId.UnknownTypeOfPrintout, new MessageParameter("1", Typ));
			}
		}

		/// <summary>
		/// Urządzenie wydruku nadrzędnego (tylko w trybie COM).
		/// </summary>
		public UrzadzenieWydruku UrzadzenieNadwydruku
		{
			// Outside COM mode this always returns null, even if parent data is still held.
			get
			{
				// Jeśli jesteśmy w trybie COM i jesteśmy obsługiwani jako podwydruk innego wydruku
				if (TrybCOM && m_Urzadzenie_Nadwydruk != null) return m_Urzadzenie_Nadwydruk;

				return null;
			}
		}

		/// <summary>
		/// Obsługa wymaganych akcji COM
		/// </summary>
		private void ObslugaCOM(ref IDictionary<string, DynamicVariable> zmienneDynamiczne, ref IList<Object> zaznaczenia, ref IScriptRunnerInitializer scriptRunnerInitializer, ref IPrintView widokWydruku, UrzadzenieWydruku urzadzenie)
		{
			// Jeśli nie pracujemy w trybie COM, ale możemy wykonywać podwydruki
			if (!TrybCOM && MozeWykonywacPodwydruki)
			{
				// Zapisz dane nadwydruku
				ObslugaCOM_ZapiszDaneNadwydruku(zmienneDynamiczne, zaznaczenia, scriptRunnerInitializer, widokWydruku);
			}
			else if (TrybCOM)
			{
				// Wczytaj dane nadwydruku
				ObslugaCOM_WczytajDaneNadwydruku(ref zmienneDynamiczne, ref zaznaczenia, ref scriptRunnerInitializer, ref widokWydruku);

				// eTeczka: ustawienie procedury dla kopii wydruku
				if (KopiaEl || urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep)
				{
					// The procedure is set for the printout copy only for electronic copies and
					// ePracownik, eTeczka or eSklep devices. The e-mail procedure below is set for
					// every COM sub-printout.
					ObslugaCOM_UstawProcId();
				}

				// Email: ustawienie procedury dla wysyłki poczty elektronicznej
				ObslugaCOM_UstawProcIdEmail();
			}
		}

		/// <summary>
		/// Obsługa ustawienia ProcID w oparciu o dane nadwydruku
		/// </summary>
		private void ObslugaCOM_UstawProcId()
		{
			// The ProcId is recomputed from object type and OOTI only when there is no parent copy
			// manager or its ProcId differs. When the ProcIds match, the inherited value stays.
			if (dbSavePrintoutManager != null && dbSavePrintoutManager.PrintoutCopyItem != null)
			{
				// Ustawiamy ProcId kopii wydruku na podstawie typu obiektu
				if (m_dbSavePrintoutCopyManager_Nadwydruk == null || (dbSavePrintoutManager.PrintoutCopyItem.ProcId != m_dbSavePrintoutCopyManager_Nadwydruk.PrintoutCopyItem.ProcId))
				{
					ProcedureId _procId = new ViewIdForOptimaType().ProcedureIdForOOTIClass((OptimaType)dbSavePrintoutManager.PrintoutCopyItem.ObjType, dbSavePrintoutManager.PrintoutCopyItem.OOTI);
					dbSavePrintoutManager.PrintoutCopyItem.ProcId = _procId;
				}
			}
		}

		/// <summary>
		/// Obsługa ustawienia ProcID w oparciu o dane nadwydruku
		/// </summary>
		private void ObslugaCOM_UstawProcIdEmail()
		{
			if (dbSavePrintoutManager != null && dbSavePrintoutManager.PrintoutCopyItem != null)
			{
				// Ustawiamy ProcId wysyłki e-mail na podstawie typu obiektu
				if (m_dbSavePrintoutCopyManager_Nadwydruk == null || (dbSavePrintoutManager.PrintoutCopyItem.ProcId != m_dbSavePrintoutCopyManager_Nadwydruk.PrintoutCopyItem.ProcId))
				{
					// Same condition as the copy ProcId, but the result goes only to the e-mail
					// manager, and only when one exists.
					ProcedureId _procId = new ViewIdForOptimaType().ProcedureIdForOOTIClass((OptimaType)dbSavePrintoutManager.PrintoutCopyItem.ObjType, dbSavePrintoutManager.PrintoutCopyItem.OOTI);
					if (m_EMailManager != null) m_EMailManager.ProcID = _procId;
				}
			}
		}

		/// <summary>
		/// Zapis danych wydruku nadrzędnego w celu odtworzenia dostępu do niego później
		/// </summary>
		/// <param name="zmienneDynamiczne"></param>
		/// <param name="zaznaczenia"></param>
		/// <param name="scriptRunnerInitializer"></param>
		/// <param name="widokWydruku"></param>
		private void ObslugaCOM_ZapiszDaneNadwydruku(IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<Object> zaznaczenia, IScriptRunnerInitializer scriptRunnerInitializer, IPrintView widokWydruku)
		{
			// Runs for a top-level printout that may spawn sub-printouts. It snapshots its context
			// so a later COM-mode sub-printout can take it over. m_ZapisanoDaneNadwydruku marks
			// that the snapshot must be released.
			m_Nadwydruk = this;
			m_CallProcID_Nadwydruk = CalledFromProcID;
			m_CallKontID_Nadwydruk = CalledFromKontID;
			m_NazwaZestawu_Nadwydruk = m_NazwaZestawu;
			m_KluczeWBazieKonfig_Nadwydruk = m_KluczeWBazieKonfig;
			m_KolumnyKlucza_Nadwydruk = m_KolumnyKlucza;
			m_NazwaKolumnyKluczaGlownego_Nadwydruk = m_NazwaKolumnyKluczaGlownego;
			m_ZapytanieOKlucze_Nadwydruk = m_ZapytanieOKlucze;
			m_TypOkna_Nadwydruk = m_TypOkna;
			m_InfoDod_Nadwydruk = m_InfoDod;
			m_ZmienneDynamiczne_Nadwydruk = zmienneDynamiczne;
			m_Zaznaczenia_Nadwydruk = zaznaczenia;
			m_ScriptRunnerInitializer_Nadwydruk = scriptRunnerInitializer;
			m_PrintView_Nadwydruk = widokWydruku;
			m_UstawParametryWydrukuEvent_Nadwydruk = vrsAbortHandler;
			m_CallManager_Nadwydruk = m_CallManager;
			m_GenRapReportType_Nadwydruk = m_GenRapReportType;
			m_GenRapNewReportInitObjects_Nadwydruk = m_GenRapNewReportInitObjects;
			m_GenRapContextAttribute_Nadwydruk = m_GenRapContextAttribute;
			m_GenRapSecurityAccessibleAttributes_Nadwydruk = m_GenRapSecurityAccessibleAttributes;
			m_GenRapSecurityForbiddenObjects_Nadwydruk = m_GenRapSecurityForbiddenObjects;
			m_GenRapSecurityObligatoryFilters_Nadwydruk = m_GenRapSecurityObligatoryFilters;
			m_dbSavePrintoutCopyManager_Nadwydruk = dbSavePrintoutManager;
			m_EMailManager_Nadwydruk = m_EMailManager;
			m_OdciskCertyfikatu_Nadwydruk = m_OdciskCertyfikatu;
			m_PulpitM_Nadwydruk = m_PulpitM;
			m_NieRejestrujWykonaniaWydrukuKaskasowego_Nadwydruk = NieRejestrujWykonaniaWydrukuKaskasowego;
			// The set name is computed before it would be used, so the value already copied above
			// is the current m_NazwaZestawu, possibly still empty.
			ObliczNazweZestawu();
			m_ZapisanoDaneNadwydruku = true;
		}

		/// <summary>
		/// Ładowanie danych nadwydruku
		/// </summary>
		/// <param name="zmienneDynamiczne"></param>
		/// <param name="zaznaczenia"></param>
		/// <param name="scriptRunnerInitializer"></param>
		/// <param name="widokWydruku"></param>
		private void ObslugaCOM_WczytajDaneNadwydruku(ref IDictionary<string, DynamicVariable> zmienneDynamiczne, ref IList<Object> zaznaczenia, ref IScriptRunnerInitializer scriptRunnerInitializer, ref IPrintView widokWydruku)
		{
			// Jeżeli zmienneDynamiczne nie został przekazany, to utwórz pusty słownik
			if (zmienneDynamiczne == null) zmienneDynamiczne = new Dictionary<string, DynamicVariable>();

			// Without a saved parent there is nothing to inherit. The caller still gets a
			// non-null, possibly empty variable dictionary.
			if (m_Nadwydruk == null)
				return;
			// The set name is resolved first. Its last fallback reads the parent's saved set name
			// in COM mode.
			ObliczNazweZestawu();
			// Przejmujemy wartości z wydruku nadrzędnego
			m_KluczeWBazieKonfig = m_KluczeWBazieKonfig_Nadwydruk;
			m_KolumnyKlucza = m_KolumnyKlucza_Nadwydruk;
			m_NazwaKolumnyKluczaGlownego = m_NazwaKolumnyKluczaGlownego_Nadwydruk;
			m_ZapytanieOKlucze = m_ZapytanieOKlucze_Nadwydruk;
			m_TypOkna = m_TypOkna_Nadwydruk;
			m_InfoDod = m_InfoDod_Nadwydruk;

			if (m_ZmienneDynamiczne_Nadwydruk != null)
				foreach (KeyValuePair<string, DynamicVariable> _zmienna in m_ZmienneDynamiczne_Nadwydruk)
				{
					DynamicVariable zmienna;
					// Variables the sub-printout already has keep their own values. Only names
					// missing from it are copied from the parent.
					if (!zmienneDynamiczne.TryGetValue(_zmienna.Key, out zmienna))
					{
						// Dodano - używanie opcji nadwydruku w zmiennych dynamicznych
						zmienneDynamiczne.Add(_zmienna.Key, _zmienna.Value);
					}
				}

			// Selections, script initializer and view are replaced outright, even with null when
			// the parent had none.
			zaznaczenia = m_Zaznaczenia_Nadwydruk;
			scriptRunnerInitializer = m_ScriptRunnerInitializer_Nadwydruk;
			widokWydruku = m_PrintView_Nadwydruk;
			vrsAbortHandler = m_UstawParametryWydrukuEvent_Nadwydruk;
			m_CallManager = m_CallManager_Nadwydruk;
			m_GenRapReportType = m_GenRapReportType_Nadwydruk;
			m_GenRapNewReportInitObjects = m_GenRapNewReportInitObjects_Nadwydruk;
			m_GenRapContextAttribute = m_GenRapContextAttribute_Nadwydruk;
			m_GenRapSecurityAccessibleAttributes = m_GenRapSecurityAccessibleAttributes_Nadwydruk;
			m_GenRapSecurityForbiddenObjects = m_GenRapSecurityForbiddenObjects_Nadwydruk;
			m_GenRapSecurityObligatoryFilters = m_GenRapSecurityObligatoryFilters_Nadwydruk;

			// A sub-printout without its own copy manager shares the parent's. One that has its
			// own inherits only the calling procedure, and only when that is still 0.
			if (m_dbSavePrintoutCopyManager_Nadwydruk != null)
				if (dbSavePrintoutManager == null)
				{
					dbSavePrintoutManager = m_dbSavePrintoutCopyManager_Nadwydruk;
				}
				else if (dbSavePrintoutManager.PrintoutCopyItem.CallProcId == 0)
				{
					dbSavePrintoutManager.PrintoutCopyItem.CallProcId = m_dbSavePrintoutCopyManager_Nadwydruk.PrintoutCopyItem.CallProcId; // Uzupełniamy procedurę wywołującą z wydruku nadrzędnego
				}

			m_EMailManager = m_EMailManager_Nadwydruk;
			m_OdciskCertyfikatu = m_OdciskCertyfikatu_Nadwydruk;
			NieRejestrujWykonaniaWydrukuKaskasowego = m_NieRejestrujWykonaniaWydrukuKaskasowego_Nadwydruk;
		}

		/// <summary>
		/// Uwalnianie danych nadwydruku
		/// </summary>
		private void ObslugaCOM_ZwolnijDaneNadwydruku()
		{
			// Clears only what this instance saved. Defaults mirror an unset state, for example an
			// empty key column array rather than null.
			if (m_ZapisanoDaneNadwydruku)
			{
				m_Nadwydruk = null;
				m_NazwaZestawu_Nadwydruk = string.Empty;
				m_KluczeWBazieKonfig_Nadwydruk = false;
				m_KolumnyKlucza_Nadwydruk = new string[0];
				m_NazwaKolumnyKluczaGlownego_Nadwydruk = string.Empty;
				m_ZapytanieOKlucze_Nadwydruk = string.Empty;
				m_TypOkna_Nadwydruk = WydrukTypOkna.Inne;
				m_InfoDod_Nadwydruk = string.Empty;
				m_ZmienneDynamiczne_Nadwydruk = null;
				m_Zaznaczenia_Nadwydruk = null;
				m_ScriptRunnerInitializer_Nadwydruk = null;
				m_PrintView_Nadwydruk = null;
				m_UstawParametryWydrukuEvent_Nadwydruk = null;
				m_CallManager_Nadwydruk = null;
				m_GenRapReportType_Nadwydruk = 0;
				m_GenRapNewReportInitObjects_Nadwydruk = string.Empty;
				m_GenRapContextAttribute_Nadwydruk = string.Empty;
				m_GenRapSecurityAccessibleAttributes_Nadwydruk = null;
				m_GenRapSecurityForbiddenObjects_Nadwydruk = null;
				m_GenRapSecurityObligatoryFilters_Nadwydruk = null;
				m_dbSavePrintoutCopyManager_Nadwydruk = null;
				m_EMailManager_Nadwydruk = null;
				m_OdciskCertyfikatu_Nadwydruk = null;
				m_ZapisanoDaneNadwydruku = false;
				m_NieRejestrujWykonaniaWydrukuKaskasowego_Nadwydruk = false;
			}
		}

		/// <summary>
		/// The lookup runs only while no set name is known. Each step is tried only if the previous
		/// one found nothing, from most to least specific: procedure plus contractor, procedure
		/// with contractor 0, no procedure, any set link, and finally the parent's set in COM mode.
		/// </summary>
		private void ObliczNazweZestawu()
		{
			// Zestaw był już wybrany, nic nie robimy.
			if (String.IsNullOrEmpty(m_NazwaZestawu))
			{
				var SQLNazwaZestawu = "SELECT TOP 1 IsNull(WdZ_Nazwa, '') FROM cdn.Wydruki JOIN cdn.WdrPodlaczeniaWydrukow ON WdPW_WdrID = Wdr_ID JOIN cdn.WdrPodlaczeniaZestawow ON WdPZ_WdZID = WdPW_WdZID JOIN cdn.WdrZestawy ON WdZ_ID = WdPZ_WdZID WHERE WdPZ_ProcID = {0} AND WdPZ_KontID = {1} AND Wdr_Standardowy = {2} AND Wdr_ID = {3}";

				// The exact procedure and contractor match is tried only when both are set.
				if (CalledFromKontID != 0 && CalledFromProcID != ProcedureId.None) // Wyszukuje tylko te powiazane konkretnie z ID procedury
					m_NazwaZestawu = OptimaContext.Instance.Data.SqlUtils.GetSqlString(String.Format(SQLNazwaZestawu, (int)CalledFromProcID, CalledFromKontID, Standardowy ? 1 : 0, ID));

				if (String.IsNullOrEmpty(m_NazwaZestawu) && CalledFromProcID != ProcedureId.None) // Wyszukuje tez tych ktorzy moga byc powiazani z ID procedur ale dla kontrahenta 0
					m_NazwaZestawu = OptimaContext.Instance.Data.SqlUtils.GetSqlString(String.Format(SQLNazwaZestawu, (int)CalledFromProcID, 0, Standardowy ? 1 : 0, ID));

				if (String.IsNullOrEmpty(m_NazwaZestawu)) // Wyszukuje tez tych ktorzy moga nie byc powiazani z ID procedury
					m_NazwaZestawu = OptimaContext.Instance.Data.SqlUtils.GetSqlString(String.Format(SQLNazwaZestawu, 0, 0, Standardowy ? 1 : 0, ID));

				// The last database fallback skips the WdrPodlaczeniaZestawow link table and takes
				// any set the printout is attached to.
				if (String.IsNullOrEmpty(m_NazwaZestawu))
					m_NazwaZestawu = OptimaContext.Instance.Data.SqlUtils.GetSqlString(String.Format("SELECT TOP 1 IsNull(WdZ_Nazwa, '') FROM cdn.Wydruki JOIN cdn.WdrPodlaczeniaWydrukow ON WdPW_WdrID = Wdr_ID JOIN cdn.WdrZestawy ON WdZ_ID = WdPW_WdZID WHERE Wdr_Standardowy = {0} AND Wdr_ID = {1}", Standardowy ? 1 : 0, ID));

				if (String.IsNullOrEmpty(m_NazwaZestawu) && TrybCOM)
					m_NazwaZestawu = m_NazwaZestawu_Nadwydruk; // W trybie COM, gdy nie znaleziono zestawu, pobieramy zestaw wydruku nadrzędnego
			}
		}

		/// <summary>
		/// Usuwa zbuforowane dane wydruku.
		/// </summary>
		public void ResetujDane()
		{
			// Clearing the loaded flag makes the next access reload the data. The dynamic
			// parameters are dropped along with the result.
			m_DaneKompletneZaladowane = false;
			m_ParametryDynamiczneDef = null;
			m_ParametryDynamicznePar = null;
			m_ParametryDynamiczne = null;
			m_Wynik = null;
		}

		/// <summary>
		/// Resetuje ustawienia parametrów dynamicznych specjalnych.
		/// </summary>
		public void ResetujParametry()
		{
			m_ParametryDynamiczneDef = null;
			m_ParametryDynamicznePar = null;
			m_ParametryDynamiczne = null;

			// Reading the property right after nulling the fields rebuilds the parameters at once
			// rather than lazily.
			m_ParametryDynamiczne = ParametryDynamiczne; // odświeżenie parametrów
		}

		/// <summary>
		/// Przelicza parametry dynamiczne wydruku.
		/// </summary>
		public void PrzeliczParametryDynamiczne()
		{
			PrzeliczParametryDynamiczne_Priv(true);
		}

		/// <summary>
		/// Eskportuje definicje wydruku do pliku
		/// </summary>
		/// <param name="fSpec">Nazwa pliku.</param>
		public void EksportujDefinicjeDoPliku(String fSpec)
		{
			// An empty definition writes no file, so an existing file at fSpec is left untouched.
			if (this.Definicja.Length == 0)
			{
				this.logInfo(String.Format("Zapis definicji wydruku do pliku {0} - pusta definicja!", fSpec), LogInfoLevel.SmallData);
				return;
			}

			this.logInfo(String.Format("Zapis definicji wydruku do pliku {0}", fSpec), LogInfoLevel.SmallData);

			StrUtils su = new StrUtils();
			// The byte count written equals the string length, which assumes str2buf gives one
			// byte per character.
			FileStream fs = File.Create(fSpec, Definicja.Length);
			fs.Write(su.str2buf(this.Definicja, false), 0, this.Definicja.Length);
			fs.Close();
		}

		/// <summary>
		/// Eksportuje definicje wydruku do pliku.
		/// </summary>
		/// <param name="definicja"></param>
		/// <param name="fSpec">Nazwa pliku.</param>
		public void EksportujDefinicjeDoPliku(String definicja, String fSpec)
		{
			if (definicja.Length == 0)
			{
				return;
			}

			StrUtils su = new StrUtils();
			FileStream fs = File.Create(fSpec, definicja.Length);
			fs.Write(su.str2buf(definicja, false), 0, definicja.Length);
			fs.Close();
		}

		/// <summary>
		/// Importuje definicje wydruku z pliku.
		/// </summary>
		/// <param name="fSpec">Nazwa pliku.</param>
		public void ImportujDefinicjeZPliku(String fSpec)
		{
			StrUtils su = new StrUtils();

			FileStream fs = System.IO.File.Open(fSpec, FileMode.Open, FileAccess.Read);

			su = new StrUtils();
			byte[] pomB = new byte[fs.Length];
			// A single Read of the whole length is assumed to fill the buffer. The int cast limits
			// the file size to int range.
			fs.Read(pomB, 0, (int)fs.Length);
			this.Definicja = su.buf2str(pomB, false);

			fs.Close();
		}

		/// <summary>
		/// Importuje definicje wydruku z tablicy bajtów.
		/// </summary>
		/// <param name="bytes">Tablica bajtów.</param>
		public void ImportujDefinicjeZTablicyBajtow(byte[] bytes)
		{
			StrUtils su = new StrUtils();
			Definicja = su.buf2str(bytes, false);
		}

		/// <summary>
		/// Konwertuje definicję wydruku z formatu zapisanego w bazie danych.
		/// </summary>
		public void KonwertujDefinicjeZFormatuDB()
		{
			int rozm = 0;
			byte[] tablB = null;
			StrUtils su = new StrUtils();

			// Decoding reverses the save order. It UU-decodes first, then unzips.
			tablB = su.str2buf(m_DefinicjaDB, false);

			if (this.UUEnkodowanie)
			{
				byte[] tablU = null;
				// Only the first rozm bytes of the decoder output are valid, so they are copied
				// into an array of exact length.
				su.UUDecode(tablB, out tablU, out rozm);

				tablB = new byte[rozm];
				for (int _i = 0; _i < rozm; _i++)
					tablB[_i] = tablU[_i];
			}

			if (this.m_Kompresja)
			{
				Object tablU = null;
				su.UnZip(tablB, out tablU, out rozm);

				tablB = new byte[rozm];
				for (int _i = 0; _i < rozm; _i++)
					tablB[_i] = ((byte[])tablU)[_i];
			}

			this.m_Definicja = su.buf2str(tablB, false);
			// rozm holds the size after the last step applied. If neither step runs, it stays 0.
			this.m_RozmiarDefinicji = rozm;
		}

		/// <summary>
		/// Konwertuje definicję wydruku tak, by można było zapisać ją w bazie danych.
		/// </summary>
		public void KonwertujDefinicjeDoFormatuDB()
		{
			// Declaration printouts are never converted, so m_DefinicjaDB keeps whatever it held.
			if (this.Typ == TypWydruku.Deklaracje)
			{
				return;
			}

			int rozm = 0;
			byte[] tablB = null;
			StrUtils su = new StrUtils();

			tablB = su.str2buf(m_Definicja, false);

			rozm = m_Definicja.Length;

			// The encode order is zip then UU-encode, the reverse of KonwertujDefinicjeZFormatuDB.
			// Both flags must match on load, or the definition will not round-trip.
			if (this.Kompresja)
			{
				Object tablU = null;
				su.Zip(tablB, out tablU, out rozm);

				tablB = new byte[rozm];
				for (int _i = 0; _i < rozm; _i++)
					tablB[_i] = ((byte[])tablU)[_i];
			}

			if (this.UUEnkodowanie)
			{
				byte[] tablU = null;
				su.UUEncode(tablB, out tablU, out rozm);

				tablB = new byte[rozm];
				for (int _i = 0; _i < rozm; _i++)
					tablB[_i] = tablU[_i];
			}

			this.m_DefinicjaDB = su.buf2str(tablB, false);
		}
	}
}
