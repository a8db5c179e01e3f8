/*
 * Holds the settings of one printout format, exposed over COM, and passes them to a Wydruk object
 * that does the printing. Callers assign properties first and then call Wykonaj. Wykonaj turns the
 * caller's dynamic-variable dictionary into DynamicVariable objects that carry text, boolean and
 * date readings. It creates the Wydruk through KreujWydruk if there is none yet, copies over only
 * the settings that were set, picks an output device and runs the print. Assigning
 * OptimaObjectTypeInfo takes a snapshot at that moment, and Wykonaj copies the snapshot into the
 * database-save item and adds employee variables. ZrodloID, WydrukID and ID only count until the
 * Wydruk is first created.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHlmn;
using CDNLib;
using Optima.Common.DataAccess.Handel.Enums;
using Optima.Common.Logic;
using Dict = CDNLib.Dictionary;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Enums;
using System.Collections.Generic;
using Optima.Common.View;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Wydruki
{
	/// <summary>
	/// Registered for COM under a fixed GUID and ProgId; with ClassInterfaceType.None, COM clients
	/// see only the IWydrFormat interface.
	/// </summary>
	[Guid("D22ADBD5-278A-45bb-B2EA-ABC41A2325BB")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CDN.WydrFormat")]
	[ComDefaultInterface(typeof(IWydrFormat))]
	[ComVisible(true)]
	public class WydrFormat : IWydrFormat
	{
		#region Atrybuty
        private string m_connectString;
        private string m_globalADOConnectString;
        private int m_zrodloID;
        private int m_wydrukID;
        private int m_ID;
        private string m_nazwa;
        private int m_lp;
        private string m_filtrTPS;
        private string m_filtrSQL;
        private string m_sortowanie;
        private int m_urzadzenie;
        private string m_drukarka;
        private int m_iloscKopii;
        private int m_sortujKopie;
        private int m_wysylanieMailaDostepne;
        private int m_wyslijMaila;
        private int m_dostepnyPrzezSerwer;
        private int m_marginesL;
        private int m_marginesG;
        private int m_zrodloDanychFirmy;
        private Dict m_zmienneDynamiczne;
        private int m_cacheUstDrukDomWin;
        private int m_typ;
        private int m_genRapReportType;
        private string m_genRapNewReportInitObjects;
        private string m_genRapContextAttribute;
        private int m_formatPlikuDocelowego;
        private string m_plikDocelowy;
        private int m_zapiszDoBazy;
        private int m_dokumentTyp;
        private int m_dokumentID;
        private int m_parentZrodloID;
        private int m_parentWydrukID;
        private int m_parentID;
        private string m_adresEMail;
        private int m_pulpitM;
        private string m_tabelaFiltraSQL;
        private string m_watekID;
        private string m_EMAIL_ATTACHFILEPREFIX;
        /// <summary>
        /// These flags record that the matching GenRap or attachment-prefix property was assigned,
        /// so Wykonaj passes that value to Wydruk even when it is empty; otherwise Wydruk keeps its
        /// own value.
        /// </summary>
        private bool genRapReportTypeSet = false;
        private bool genRapNewReportInitObjectsSet = false;
        private bool genRapContextAttributeSet = false;
        private bool m_EMAIL_ATTACHFILEPREFIXSet = false;

        /// <summary>
        /// Keeps the raw COM object as given. Wykonaj reads only the snapshot, which is taken when
        /// the property is set, so later changes to the object are not seen.
        /// </summary>
        private object m_optimaObjectTypeInfo;
        private OptimaObjectTypeInfoClass m_optimaObjectTypeInfoSnapshot;

        /// <summary>
        /// Created lazily by KreujWydruk and then reused, so later changes to ZrodloID, WydrukID or
        /// ID do not rebuild it.
        /// </summary>
        private Wydruk m_Wydruk;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(WydrFormat));
        private Common.Helpers.Log4netHelper Logger;
        /// <summary>
        /// Stays 0 unless the configuration value LogowaniePoziomPlik is 2. PrepareLog casts it to
        /// LogInfoLevel for the logger.
        /// </summary>
        public int poziomLogowaniaWykonaniaWydrukow = 0;

        /// <summary>
        /// A nonzero value makes Wydruk.TrybCOM true in Wykonaj; the default of 1 keeps it on
        /// unless the caller sets 0.
        /// </summary>
        private int m_WywolanieZKaskady = 1;

        //Zapytania aktualizacji danych w recordsecie w czasie druku
        private List<string> _recordsetUpdateDataCommands;
		#endregion

        void LogInfoToFile(string _msg, Common.Helpers.LogInfoLevel a = Common.Helpers.LogInfoLevel.AlwaysLog)
        {
            LogToFile(false, _msg, a);
        }
        void LogErrorToFile(string _msg)
        {
            LogToFile(true, _msg);
        }
        /// <summary>
        /// Prefixes every message with Typ. It relies on Logger, which the constructor builds
        /// through PrepareLog.
        /// </summary>
        void LogToFile(bool err, string msg, Common.Helpers.LogInfoLevel logInfoLevel = Common.Helpers.LogInfoLevel.AlwaysLog)
        {
            var logMsg = string.Format("{0} {1}", this.Typ, msg);
            if (err)
            { Logger.Error(log, logMsg, Common.Helpers.LogInfoLevel.Error); }
            else
            { Logger.Info(log, logMsg, logInfoLevel); }
        }
        /// <summary>
        /// If reading the configuration throws, the exception is swallowed and the level stays 0;
        /// any value other than 2 also leaves it at 0.
        /// </summary>
        void PrepareLog()
        {
            poziomLogowaniaWykonaniaWydrukow = 0;
            try
            {
                var poziomLogowaniaWykonaniaDrukowAtt = OptimaContext.Instance.ConfigAccess.GetIntValue("LogowaniePoziomPlik");
                if (poziomLogowaniaWykonaniaDrukowAtt == 2)
                    poziomLogowaniaWykonaniaWydrukow = 2;
            }
            catch { }
            Logger = new Common.Helpers.Log4netHelper((Common.Helpers.LogInfoLevel)poziomLogowaniaWykonaniaWydrukow);
        }

		/// <summary>
		/// The defaults act as "not set" markers that Wykonaj checks: -1 for copy sorting, margins
		/// and company data source, 0 for copies, and empty text for printer and sorting. Format 2
		/// is used only for the PlikEksp device.
		/// </summary>
		public WydrFormat()
		{
			m_lp = 0;
			m_connectString = string.Empty;
			m_globalADOConnectString = string.Empty;
			m_ID = 0;
			m_filtrSQL = string.Empty;
			m_filtrTPS = string.Empty;
			m_nazwa = string.Empty;
			m_drukarka = string.Empty;
			m_sortowanie = string.Empty;
			m_urzadzenie = 0;
			m_iloscKopii = 0;
			m_sortujKopie = -1;
			m_wyslijMaila = 0;
			m_wysylanieMailaDostepne = 0;
			m_wyslijMaila = 0;
			m_dostepnyPrzezSerwer = 0;
			m_marginesL = -1;
			m_marginesG = -1;
			m_zrodloDanychFirmy = -1;
			m_zapiszDoBazy = 0;
			m_genRapNewReportInitObjects = string.Empty;
			m_genRapContextAttribute = string.Empty;
			m_formatPlikuDocelowego = 2;
			m_plikDocelowy = string.Empty;
			m_dokumentTyp = 0;
			m_dokumentID = 0;
			m_parentZrodloID = 0;
			m_parentWydrukID = 0;
			m_parentID = 0;
			m_adresEMail = string.Empty;
			m_pulpitM = 0;
			m_tabelaFiltraSQL = string.Empty;
			m_watekID = string.Empty;
			m_EMAIL_ATTACHFILEPREFIX = string.Empty;

			m_WywolanieZKaskady = 1;
			_recordsetUpdateDataCommands = new List<string>();

            PrepareLog();
        }

		#region  IWydrFormat Members
		public string ConnectString {
			get { return m_connectString; }
			set { m_connectString = value; }
		}
		public string GlobalADOConnectString {
			get { return m_globalADOConnectString; }
			set { m_globalADOConnectString = value; }
		}
		public int ZrodloID {
			get { return m_zrodloID; }
			set { m_zrodloID = value; }
		}
		public int WydrukID {
			get { return m_wydrukID; }
			set { m_wydrukID = value; }
		}
		public int ID {
			get { return m_ID; }
			set { m_ID = value; }
		}
		public string Nazwa { get { return m_nazwa; } }
		public int Lp { get { return m_lp; } }
		/// <summary>
		/// Setting FiltrTPS also overwrites FiltrSQL, and Wykonaj uses only m_filtrSQL, so a
		/// different SQL filter must be assigned after FiltrTPS.
		/// </summary>
		public string FiltrTPS { 
			get { return m_filtrTPS; }
			set { 
				m_filtrTPS = value;
				m_filtrSQL = value;
			}
		}
		public string FiltrSQL { 
			get { return m_filtrSQL; }
			set { m_filtrSQL = value;}
		}
		public string Sortowanie {
			get { return m_sortowanie; }
			set { m_sortowanie = value; }
		}
		public int Urzadzenie {
			get { return m_urzadzenie; }
			set { m_urzadzenie = value;}
		}
		public string Drukarka {
			get { return m_drukarka; }
			set { m_drukarka = value;}
		}
		public int IloscKopii {
			get { return m_iloscKopii; }
			set { m_iloscKopii = value;}
		}
		public int SortujKopie {
			get { return m_sortujKopie; }
			set { m_sortujKopie = value;}
		}
		/// <summary>
		/// Both server properties return 0 whatever the fields hold.
		/// </summary>
		public int DrukowaniePrzezSerwerDostepne {
			get { return 0; }
		}
		public int DostepnyPrzezSerwer {
			get { return 0; }
		}
		public int WysylanieMailaDostepne {
			get { return m_wysylanieMailaDostepne; }
		}
		public int WyslijMaila {
			get { return m_wyslijMaila; }
			set { m_wyslijMaila = value;}
		}
		public int MarginesL {
			get { return m_marginesL; }
			set { m_marginesL = value;}
		}
		public int MarginesG {
			get { return m_marginesG; }
			set { m_marginesG = value;}
		}
		public int ZrodloDanychFirmy {
			get { return m_zrodloDanychFirmy; }
			set { m_zrodloDanychFirmy = value;}
		}
		public Dict ParametryDyn {
			get { return m_zmienneDynamiczne; }
			set { m_zmienneDynamiczne = value; }
		}
		public int CacheUstDrukDomWin {
			get { return m_cacheUstDrukDomWin; }
			set { m_cacheUstDrukDomWin = value;}
		}
		public int Typ {
			get { return m_typ; }
		}
		/// <summary>
		/// Each of the three GenRap setters also raises its flag, which Wykonaj checks before
		/// forwarding the value.
		/// </summary>
		public int GenRapReportType {
			get { return m_genRapReportType; }
			set { m_genRapReportType = value;genRapReportTypeSet = true; }
		}
		public string GenRapNewReportInitObjects {
			get { return m_genRapNewReportInitObjects; }
			set { m_genRapNewReportInitObjects = value; genRapNewReportInitObjectsSet = true; }
		}
		public string GenRapContextAttribute {
			get { return m_genRapContextAttribute; }
			set { m_genRapContextAttribute = value; genRapContextAttributeSet = true; }
		}
		public int FormatPlikuDocelowego {
			get { return m_formatPlikuDocelowego; }
			set { m_formatPlikuDocelowego = value;}
		}
		public string PlikDocelowy {
			get { return m_plikDocelowy; }
			set { m_plikDocelowy = value;}
		}
		public int ZapiszDoBazy {
			get { return m_zapiszDoBazy; }
			set { m_zapiszDoBazy = value;}
		}
		public int DokumentTyp {
			get { return m_dokumentTyp; }
			set { m_dokumentTyp = value;}
		}				
		public int DokumentID {
			get { return m_dokumentID; }
			set { m_dokumentID = value;}
		}
		public int ParentZrodloID {
			get { return m_parentZrodloID; }
			set { m_parentZrodloID = value;}
		}
		public int ParentWydrukID {
			get { return m_parentWydrukID; }
			set { m_parentWydrukID = value;}
		}
		public int ParentID {
			get { return m_parentID; }
			set { m_parentID = value;}
		}	
		public string AdresEMail {
			get { return m_adresEMail; }
			set { m_adresEMail = value;}
		}
        public int PulpitM
        { 
            get { return m_pulpitM; } 
            set { m_pulpitM = value;} 
        }
		public string TabelaFiltraSQL {
			get { return m_tabelaFiltraSQL; }
			set { m_tabelaFiltraSQL = value;}
		}
		public string WatekID {
			get { return m_watekID; }
			set { m_watekID = value;}
		}		
		public string EMAIL_ATTACHFILEPREFIX {
			get { return m_EMAIL_ATTACHFILEPREFIX; }
			set { m_EMAIL_ATTACHFILEPREFIX = value; m_EMAIL_ATTACHFILEPREFIXSet = true; }
		}
        public object OptimaObjectTypeInfo
        {
            get { return m_optimaObjectTypeInfo; }
            // A failed snapshot is logged and leaves the snapshot null. An object that is not an
            // IOptimaObjectTypeInfo also gives null, and in both cases Wykonaj skips the object
            // data and the employee variables.
            set
            {
                m_optimaObjectTypeInfo = value;

                try
                {
                    m_optimaObjectTypeInfoSnapshot = MakeSnpashot(value);
                }
                catch (Exception ex)
                {
                    m_optimaObjectTypeInfoSnapshot = null;
                    LogToFile(true, string.Format("Nie udało się utworzyć migawki OptimaObjectTypeInfo: {0}", ex));
                }
            }
        }

		public int WywolanieZKaskady {
			get { return m_WywolanieZKaskady; }
			set { m_WywolanieZKaskady = value;}
		}
			
		/// <summary>
		/// Uses the same lazy creation as Wykonaj, so a later Wykonaj works on this loaded
		/// instance.
		/// </summary>
		public void WczytajDane() {
			if (m_Wydruk==null) 
				KreujWydruk();
			
			m_Wydruk.LadujDaneKompletne(false);
		}

        /// <summary>
        /// Skips exact duplicate strings and keeps insertion order. The list is not cleared, so
        /// each Wykonaj forwards every query queued so far.
        /// </summary>
        public void DodajZapytanieAktualizacjiDanychRecordsetu(string _query)
        {
            if(!_recordsetUpdateDataCommands.Contains(_query))
            {
                _recordsetUpdateDataCommands.Add(_query);
            }
        }

		/// <summary>
		/// Builds the variables, creates and configures the Wydruk, chooses the device, attaches
		/// the object snapshot, and finally calls Wydruk.Wykonaj with the device and variables.
		/// </summary>
		public void Wykonaj(Dict zmienneDynamiczne)
		{  
            LogInfoToFile("START", Common.Helpers.LogInfoLevel.AllMessages);

            // Keyed by each variable's Name. Dictionary.Add throws if two entries give the same
            // name or if InsertOtiVariables later adds a key that is already present.
            IDictionary<string, DynamicVariable> dynVariables = new Dictionary<string, DynamicVariable>();
            if (zmienneDynamiczne != null)
            {
                for (int i = 0; i < zmienneDynamiczne.Count; i++)
                {
                    // The CDNLib dictionary is walked by index through Key[i], and each value must
                    // be an IZmiennaDyn or the cast throws.
                    object key = zmienneDynamiczne.Key[i];
                    object value = ((IZmiennaDyn)zmienneDynamiczne[key]).Wartosc;
                    DynamicVariable dv =  new DynamicVariable(Convert.ToString(key), Convert.ToString(value), DynamicVariableValueType.Text, DynamicVariableValueRange.LocalDedicated);
                    
                    // Tries a boolean word first, then a number where any nonzero value is true,
                    // then falls back to false. For example "1" fails Convert.ToBoolean, gives 1
                    // from ToInt32 and becomes true, while "abc" becomes false.
                    try
                    {
                        dv.BooleanValue = Convert.ToBoolean(value);  
                    }
                    catch
                    {   
                        try
                        {
                            dv.BooleanValue = (Convert.ToInt32(value) != 0);   
                        }
                        catch
                        {
                            dv.BooleanValue = false;
                        }
                    }

                    // Text containing a dash goes to the date parser, so "-5" takes this path too.
                    // Other values are read as a Clarion day number, and years before 1900 are
                    // reset to MinValue. Non-numeric text without a dash throws in ToInt32 and
                    // also ends as MinValue.
                    try
                    {
                        var strValue = Convert.ToString(value);
                        if (strValue.Contains("-"))
                        {
                            var parser = new Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager();
                            DateTime parsedDate = DateTime.MinValue;
                            parser.Str2DateTime(strValue, ref parsedDate);
                            // The parser leaves parsedDate untouched when it cannot read the string, so
                            // MinValue here means no date was found.
                            if (parsedDate != DateTime.MinValue)
                            {
                                dv.DateTimeValue = parsedDate;
                            }
                        }
                        else
                        {
                            dv.DateTimeValue = Convert.ToInt32(value).ToDateTimeFromClarion();

                            if (dv.DateTimeValue.Year < 1900)
                            {
                                dv.DateTimeValue = DateTime.MinValue;
                            }
                        }
                    }
                    catch
                    {   
                        dv.DateTimeValue = DateTime.MinValue;
                    }
                    
                    dynVariables.Add(dv.Name, dv);
                }    
            }

            LogInfoToFile("After reading zmienneDynamiczne");

			if (m_Wydruk==null) 
				KreujWydruk();

            LogInfoToFile("After KreujWydruk");

			// The filter is always copied, even when empty, unlike the settings that follow.
			m_Wydruk.FiltrAplikacji =  m_filtrSQL;
			
			if (genRapReportTypeSet)
				m_Wydruk.GenRapReportType = GenRapReportType;
			if (genRapNewReportInitObjectsSet)
				m_Wydruk.GenRapNewReportInitObjects = GenRapNewReportInitObjects;
			if (genRapContextAttributeSet)
				m_Wydruk.GenRapContextAttribute = GenRapContextAttribute;

			
			// Each setting is copied only when it differs from its constructor marker, so unset
			// values keep the defaults the Wydruk loaded itself.
			if (!string.IsNullOrEmpty(m_drukarka))
				m_Wydruk.Drukarka = m_drukarka;
			if (m_iloscKopii != 0)
				m_Wydruk.IloscKopii = (short)m_iloscKopii;	
			if (m_marginesL != -1)
				m_Wydruk.MarginesL = m_marginesL;
			if (m_marginesG != -1)
				m_Wydruk.MarginesG = m_marginesG;
			if (m_zrodloDanychFirmy != -1)
				m_Wydruk.ZrodloDanychFirmy = (ZrodloDanychFirmyDlaWydrukow)m_zrodloDanychFirmy;
			if (!string.IsNullOrEmpty(m_sortowanie))
				m_Wydruk.SortowanieAplikacji = m_sortowanie;
			// Any nonzero value turns copy sorting on.
			if (m_sortujKopie != -1)
				m_Wydruk.SortujKopie = Convert.ToBoolean(m_sortujKopie);

            foreach (var dataSetUpdateQuery in _recordsetUpdateDataCommands)
            {
                m_Wydruk.DodajZapytanieAktualizacjiDanychRecordsetu(dataSetUpdateQuery);
            }

			// E-mail takes priority over saving to the database, which takes priority over
			// Urzadzenie. For example, WyslijMaila=1 with ZapiszDoBazy=1 gives EMail.
			UrzadzenieWydruku urz;
			if (m_wyslijMaila > 0) {
				urz = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.EMail);
				urz.ParametryUrzadzenia.ParametryEMaila.AdresDO = this.AdresEMail;
			}
			else if (m_zapiszDoBazy > 0) {
				urz = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.ZapisDoBazy);
			}
			else {
				urz = new UrzadzenieWydruku((UrzadzenieWydrukuTyp)Urzadzenie);
			    // The printer settings are read back from m_Wydruk after the overrides above, so
			    // the caller's printer, copies, sorting and margins reach the other-printer
			    // device.
			    if (urz.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
			    {
			        urz.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.PrinterName = m_Wydruk.Drukarka;			        
			        urz.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Copies = m_Wydruk.IloscKopii;
			        urz.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Collate = m_Wydruk.SortujKopie;
			        if (m_Wydruk.MarginesL > -1)
			            urz.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.DefaultPageSettings.Margins.Left = m_Wydruk.MarginesL;
			        if (m_Wydruk.MarginesG > -1)
			            urz.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.DefaultPageSettings.Margins.Top = m_Wydruk.MarginesG;
			        urz.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Duplex = m_Wydruk.Duplex;
			    }
			    // Both printer devices also get PDF export parameters with PlikDocelowy as the
			    // file.
			    if (urz.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna || urz.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna) {
				    urz.ParametryUrzadzenia.ParametryPlikuEksp.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
				    urz.ParametryUrzadzenia.ParametryPlikuEksp.Plik = PlikDocelowy;
			    }
			    // Only the file-export device uses FormatPlikuDocelowego, which defaults to 2.
			    if (urz.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp) {
                    urz.ParametryUrzadzenia.ParametryPlikuEksp.Format = (UrzadzenieWydrukuFormatEksportu)FormatPlikuDocelowego; 
				    urz.ParametryUrzadzenia.ParametryPlikuEksp.Plik = PlikDocelowy;
			    }
			}
			
			// Document and parent identifiers are always copied, so unset ones pass 0.
			m_Wydruk.DokumentTyp = this.DokumentTyp;
			m_Wydruk.DokumentID = this.DokumentID;
			m_Wydruk.ParentZrodloID = this.ParentZrodloID;
			m_Wydruk.ParentWydrukID = this.ParentWydrukID;
			m_Wydruk.ParentFormatID = this.ParentID; 

			if (m_EMAIL_ATTACHFILEPREFIXSet)
			{
				m_Wydruk.EMAIL_ATTACHFILEPREFIX = EMAIL_ATTACHFILEPREFIX;
			}

            LogInfoToFile("Before setting OOTI");

            if (m_optimaObjectTypeInfoSnapshot != null)
            {
                var ooti = m_optimaObjectTypeInfoSnapshot;

                // The save manager is created only when the Wydruk has none, so an existing one
                // keeps its other state.
                if(m_Wydruk.dbSavePrintoutManager == null)
                    m_Wydruk.dbSavePrintoutManager = new DBSavePrintoutManager();

                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjType = ooti.Type;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjSubType = ooti.SubType;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjId = ooti.ID;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjName = ooti.Name;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjFullNumber = ooti.FullNumber;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjDescription = ooti.Description;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjDate = ooti.Date;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjSubjectType = (PodmiotType)ooti.SubjectType;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjSubjectId = ooti.SubjectId;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.ObjModOpeId = ooti.ModOpeId;
                m_Wydruk.dbSavePrintoutManager.PrintoutCopyItem.OOTI = ooti;

                // This must run after the caller's variables are added, because Add throws on a
                // name that is already present.
                InsertOtiVariables(dynVariables, ooti);
            }

			m_Wydruk.TrybCOM = m_WywolanieZKaskady != 0;
			m_Wydruk.PulpitM = m_pulpitM != 0;
			m_Wydruk.TabelaFiltraSQL = m_tabelaFiltraSQL;
			m_Wydruk.WatekID = m_watekID;

            LogInfoToFile("Before m_Wydruk.Wykonaj(u, zmDynDict, null, null, null);");
			
			m_Wydruk.Wykonaj(urz, dynVariables,null,null,null);
		}

	    #endregion

		/// <summary>
		/// A ZrodloID of 0 selects a standard printout, as the first constructor argument. A
		/// nonzero WydrukID chooses the constructor that also takes the printout-set id.
		/// </summary>
		private void KreujWydruk()
		{	
			if (m_wydrukID != 0)
				m_Wydruk = new Wydruk(m_zrodloID == 0, m_wydrukID, m_ID);
			else
				m_Wydruk = new Wydruk(m_zrodloID == 0, m_ID);
		}

        /// <summary>
        /// Returns null for objects that are not IOptimaObjectTypeInfo. The view id comes from the
        /// kind and correction flag for Ha/Mag documents, from the declaration type and version for
        /// declarations, and from the type alone otherwise. It stays None when the document cast
        /// fails. DefaultFormProcedureID is set only when a procedure-view converter exists.
        /// </summary>
        private OptimaObjectTypeInfoClass MakeSnpashot(object optimaObjectTypeInfo)
        {
            var ooti = optimaObjectTypeInfo as CDNBase.IOptimaObjectTypeInfo;

            if(ooti == null)
            {
                return null;
            }
            
            var snapshot = new OptimaObjectTypeInfoClass(ooti);
            OptimaType type = (OptimaType)ooti.Type;
            ViewId vid = ViewId.None;

            // aktualizacja widoku z uwzględnieniem podtypu w typie Ha____Mag
            if (ViewIdForOptimaType.IsHaMag(type))
            {
                var dokHaMag = ooti as CDNHlmn.IDokumentHaMag;
                if (dokHaMag != null)
                    vid = ViewIdForOptimaType.FormViewId(type, (DocumentKind)dokHaMag.Rodzaj, dokHaMag.Korekta);
            }
            else
            {
                if (ViewIdForOptimaType.IsDeklar(type))
                {
                    var dokDeklaracje = ooti as CDNDeklaracje.IDeklaracja2;
                    if (dokDeklaracje != null)
                        vid = ViewIdForOptimaType.ViewIdForDeklNag(dokDeklaracje.TypDeklar, dokDeklaracje.Wersja);
                }
                else
                {
                    vid = ViewIdForOptimaType.FormViewId(type);
                }
            }

            if (OptimaContext.Instance.ProcedureViewConverter != null)
            {
                snapshot.DefaultFormProcedureID = OptimaContext.Instance.ProcedureViewConverter.GetProcedureId(vid);
            }

            return snapshot;
        }

        /// <summary>
        /// Adds up to three variables under upper-case keys. It skips an empty PESEL, a birth date
        /// in year 1900 or earlier, and an empty printout password.
        /// </summary>
        void InsertOtiVariables(IDictionary<string, DynamicVariable> dv, CDNBase.IOptimaObjectTypeInfo ooti)
        {
            if (ooti.Pesel != "")
            {
                dv.Add("PeselPracownika".ToUpper(), new DynamicVariable("PeselPracownika", ooti.Pesel, DynamicVariableValueType.Text, DynamicVariableValueRange.LocalDedicated));
            }
            if (ooti.BirthDate.Year > 1900)
            {
                dv.Add("DataUrodzeniaPracownika".ToUpper(), new DynamicVariable("DataUrodzeniaPracownika", ooti.BirthDate, DynamicVariableValueType.Date, DynamicVariableValueRange.LocalDedicated));
            }
            if (ooti.PasswordForPrintout != "")
            {
                dv.Add("HasloPracownika".ToUpper(), new DynamicVariable("HasloPracownika", ooti.PasswordForPrintout, DynamicVariableValueType.Text, DynamicVariableValueRange.LocalDedicated));
            }
        }
	}
}
