using System;
using Optima.Common;
using Optima.Common.Helpers;
using CDNBase;
using System.Diagnostics;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Serializable record of one saved printout. The ooti field is marked NonSerialized, so after
    /// deserialization OOTI is null while the flattened Obj* values survive.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ObjType = {ObjType}, ObjSubType = {ObjSubType}, ObjId = {ObjId}, PrnFileName = {PrnFileName}")]
    public class PrintoutCopy
    {
        /// <summary>
        /// Puts every field into its empty state: zero ids, empty strings, NullDateTime for dates
        /// and a null PrnContent. ObjFullNumber is not set here, so it stays null until SetInfo or
        /// ResetInfo runs.
        /// </summary>
        private void Initialize()
        {
            Id = 0;
            CallProcId = ProcedureId.None;
            ProcId = ProcedureId.None;
            ObjType = 0;
            ObjSubType = 0;
            ObjId = 0;
            ObjName = string.Empty;
            ObjDescription = string.Empty;
            ObjDate = DateTimeExtensions.NullDateTime;
            ObjDateLimit = DateTimeExtensions.NullDateTime;
            ObjSubjectType = PodmiotType.None;
            ObjSubjectId = 0;
            ObjValue = 0m;
            ObjCurrency = string.Empty;
            ObjEMailTo = string.Empty;
            ObjEMailCC = string.Empty;
            ObjModOpeId = 0;
            PrnFileName = string.Empty;
            PrnContent = null;
            PrnDate = DateTimeExtensions.NullDateTime;
            PrnOpeId = 0;
            PrnId = 0;
            PrnName = string.Empty;
            PrnFlag = 0;
            PrnEPracownik = false;
            PrnEPracownikDate = DateTimeExtensions.NullDateTime;
			BIPoint = false;
			IBardId = 0;
			IBardSciezka = string.Empty;
            IBardLink = string.Empty;
            Udostepnil_LoginSSO = string.Empty;
            DostepnyDla_LoginSSO = string.Empty;
        }

        public PrintoutCopy()
        {
            Initialize();
        }

        /// <summary>
        /// ProcId starts equal to CallProcId, and ObjSubType is fixed at 0. Chaining to this() runs
        /// Initialize first, so every other field keeps its empty value.
        /// </summary>
        public PrintoutCopy(ProcedureId callProcId, int objType, int objId) : this()
        {
            CallProcId = callProcId;
            ProcId = CallProcId;
            ObjType = objType;
            ObjSubType = 0;
            ObjId = objId;
        }

        /// <summary>
        /// Same as the three-argument constructor, except that the subtype is given by the caller.
        /// </summary>
        public PrintoutCopy(ProcedureId callProcId, int objType, int objSubType, int objId) : this()
        {
            CallProcId = callProcId;
            ProcId = CallProcId;
            ObjType = objType;
            ObjSubType = objSubType;
            ObjId = objId;
        }

        /// <summary>
        /// The setter is private, so outside code can never change Id. In the shown code it is only
        /// ever set to 0.
        /// </summary>
        public int Id
        {
            get;
            private set;
        }

        /// <summary>
        /// to jest procedura, która została wywołana w Optimie i w wyniku tego wywołania został utworzony wydruk
        /// 
        /// PrintoutCopy.CallProcId jest uzupełneny w wywołąniu metody PrintFormManager.AddPrintout(PrintoutCopy printout) lub PrintFormManager.AddPrintout(ProcedureId callProcId, int objType, int objId);
        /// ale tylko wtedy, gdy nie został wcześniej uzupełniony
        /// </summary>
        public ProcedureId CallProcId
        {
            get;
            set;
        }

        /// <summary>
        /// to jest procedura, która utworzyła dany wydruk
        /// 
        /// nieustawiona w definicji wydruku użyta jest ta sama procedura co CallProcId (która została uzupełniona)
        /// </summary>
        public ProcedureId ProcId
        {
            get;
            set;
        }

        /// <summary>
        /// Typ obiektu, którego wydruk dotyczy.
        /// </summary>
        public int ObjType
        {
            get;
            set;
        }

        /// <summary>
        /// SubType obiektu, którego wydruk dotyczy.
        /// </summary>
        public int ObjSubType
        {
            get;
            set;
        }

        /// <summary>
        /// ID obiektu, którego wydruk dotyczy.
        /// </summary>
        public int ObjId
        {
            get;
            set;
        }

        /// <summary>
        /// Nazwa obiektu, którego wydruk dotyczy.
        /// </summary>
        public string ObjName
        {
            get;
            set;
        }

        /// <summary>
        /// Pełny numer obiektu, którego wydruk dotyczy
        /// </summary>
        public string ObjFullNumber
        {
            get;
            set;
		}

        /// <summary>
        /// Opis obiektu, którego wydruk dotyczy.
        /// </summary>
        public string ObjDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Data obiektu, którego wydruk dotyczy
        /// </summary>
        public DateTime ObjDate
        {
            get;
            set;
        }

        /// <summary>
        /// Data obiektu, którego wydruk dotyczy
        /// </summary>
        public DateTime ObjDateLimit
        {
            get;
            set;
        }

        /// <summary>
        /// Typ podmiotu widniejącego na dokumencie wydruku.
        /// </summary>
        public PodmiotType ObjSubjectType
        {
            get;
            set;
        }

        /// <summary>
        /// Wskaźnik uczestnika widniejącego na dokumencie wydruku.
        /// </summary>
        public int ObjSubjectId
        {
            get;
            set;
        }

        /// <summary>
        /// Wartość obiektu, którego wydruk dotyczy.
        /// </summary>
        public decimal ObjValue
        {
            get;
            set;
        }

        /// <summary>
        /// Waluta obiektu, którego wydruk dotyczy.
        /// </summary>
        public string ObjCurrency
        {
            get;
            set;
        }

        /// <summary>
        /// Adres e-mail odbiorcy obiektu, którego wydruk dotyczy.
        /// </summary>
        public string ObjEMailTo
        {
            get;
            set;
        }

        /// <summary>
        /// Adres e-mail CC odbiorcy obiektu, którego wydruk dotyczy.
        /// </summary>
        public string ObjEMailCC
        {
            get;
            set;
        }

        /// <summary>
        /// Operator, który utworzył obiekt, którego wydruk dotyczy.
        /// </summary>
        public int ObjModOpeId
        {
            get;
            set;
		}

		/// <summary>
		/// przekazane informacje o obiekcie (klasa OptimaObjectTypeInfoClass, która jest serializowalna) 
		/// </summary>
		[NonSerialized]
		private OptimaObjectTypeInfoClass ooti;
		public OptimaObjectTypeInfoClass OOTI
		{
			get { return ooti; }
			set { ooti = value; }
		}

        /// <summary>
        /// Nazwa pliku wydruku.
        /// </summary>
        public string PrnFileName
        {
            get;
            set;
        }

        /// <summary>
        /// Treść wydruku.
        /// </summary>
        public byte[] PrnContent
        {
            get;
            set;
        }

        /// <summary>
        /// Data wydruku.
        /// </summary>
        public DateTime PrnDate
        {
            get;
            set;
		}

        /// <summary>
        /// Operator, który utworzył wydruk.
        /// </summary>
        public int PrnOpeId
        {
            get;
            set;
        }

        /// <summary>
        /// ID typu wydruku.
        /// </summary>
        public int PrnId
        {
            get;
            set;
        }

        /// <summary>
        /// Nazwa typu wydruku.
        /// </summary>
        public string PrnName
        {
            get;
            set;
        }

        private bool prnEPracownik;
        /// <summary>
        /// Status publikacji w Moim Circle.
        /// </summary>
        public bool PrnEPracownik
        {
            get
            {
                return prnEPracownik;
            }
            set
            {
                prnEPracownik = value;
                // Setting true stamps the local time of the call on every assignment, so setting
                // true again moves the date. Setting false clears it to NullDateTime.
                // PrnEPracownikDate can still be set directly afterwards.
                PrnEPracownikDate = value ? DateTime.Now : DateTimeExtensions.NullDateTime;
            }
        }

        /// <summary>
        /// Data publikacji w Moim Circle.
        /// </summary>
        public DateTime PrnEPracownikDate
        {
            get;
            set;
        }

        /// <summary>
        /// Flaf dokumentu 
        /// 0x1 - drukować orygina
        /// 0x2 - drukować kopiię
        /// </summary>
        public int PrnFlag
        {
            get;
            set;
        }

		/// <summary>
		/// Info czy był tworzony Eksport BI o możliwości wydruków z punktu widzenia konfiguracji systemu
		/// </summary>
		public bool BIPoint
		{
			get;
			set;
		}

		/// <summary>
		/// Id wydruku w IBardzie
		/// </summary>
		public long IBardId
		{
			get;
			set;
		}

		/// <summary>
		/// ścieżka wykresu w sprzężonym IBardzie (przedostatnia część w sensie: Góra\Dół\Wykres = Góra\Dół\)
		/// </summary>
		public string IBardSciezka
		{
			get;
			set;
		}

        /// <summary>
        /// Bezpośredni link do raportu w sprzężonym iBard
        /// </summary>
		public string IBardLink
		{
			get;
			set;
		}

        /// <summary>
        /// Login SSO użytkownika, który udostępnił wydruk.
        /// </summary>
        public string Udostepnil_LoginSSO
        {
            get;
            set;
        }

        /// <summary>
        /// Login SSO użytkownika, dla którego udostępniony jest wydruk.
        /// </summary>
        public string DostepnyDla_LoginSSO
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("CallProcId: {0}, ProcId: {1}, PrnFileName: {2}, PrnDate: {3}, PrnOpeId: {4}", CallProcId, ProcId, PrnFileName, PrnDate, PrnOpeId);
        }

        /* METODY OPERUJĄCE NA PRZEKAZYWANYCH INFORMACJACH O PODMIOCIE*/

        /// <summary>
        /// teraz metoda deleguje na metodę przyjmującą OptimaObjectTypeInfoClass
        /// </summary>
        /// <param name="_optimaObjectTypeInfo"></param>
        public void SetFromOptimaObjectTypeInfo(IOptimaObjectTypeInfo _optimaObjectTypeInfo)
        {
            // Wraps the interface in an OptimaObjectTypeInfoClass first, so the printout always
            // keeps the class form in OOTI.
            SetFromOOTIClass(new OptimaObjectTypeInfoClass(_optimaObjectTypeInfo));
        }

        /// <summary>
        /// A null argument resets the Obj* fields, while any other value copies them from it. The
        /// Prn*, iBard and SSO fields are never touched here.
        /// </summary>
        public void SetFromOOTIClass(OptimaObjectTypeInfoClass _ooti)
        {
            if (_ooti == null)
            {
                ResetInfo();
            }
            else
            {
                SetInfo(_ooti);
            }
        }

        /// <summary>
        /// Copies the object's fields into the flat Obj* properties and keeps the reference as
        /// well, so later changes to _ooti show through OOTI but not in the copied values.
        /// </summary>
        private void SetInfo(OptimaObjectTypeInfoClass _ooti)
        {
            ObjType = _ooti.Type;
            ObjSubType = _ooti.SubType;
            ObjId = _ooti.ID;
            ObjFullNumber = _ooti.FullNumber;
            ObjName = _ooti.Name;
            ObjDescription = _ooti.Description;
            ObjDate = _ooti.Date;
            ObjDateLimit = _ooti.DateLimit;
            ObjSubjectId = _ooti.SubjectId;
            // The raw subject type is cast to PodmiotType as is. A number with no matching member
            // still passes and becomes an unnamed enum value.
            ObjSubjectType = (PodmiotType)_ooti.SubjectType;
            // Convert.ToDecimal can throw if Value is out of decimal range or not convertible.
            ObjValue = Convert.ToDecimal(_ooti.Value);
            ObjCurrency = _ooti.Currency;
            ObjEMailTo = _ooti.EMailTo;
            ObjEMailCC = _ooti.EMailCC;
            ObjModOpeId = _ooti.ModOpeId;

            //kopiuję też całą strukturę
            ooti = _ooti;
        }

        /// <summary>
        /// Unlike Initialize, this sets the object dates to DateTime.Now rather than NullDateTime,
        /// and ObjFullNumber to an empty string.
        /// </summary>
        private void ResetInfo()
        {
            ObjType = 0;
            ObjSubType = 0;
            ObjId = 0;
            ObjFullNumber = string.Empty;
            ObjName = string.Empty;
            ObjDescription = string.Empty;
            ObjDate = DateTime.Now;
            ObjDateLimit = DateTime.Now;
            ObjSubjectType = PodmiotType.None;
            ObjSubjectId = 0;
            ObjValue = 0m;
            ObjCurrency = string.Empty;
            ObjEMailTo = string.Empty;
            ObjEMailCC = string.Empty;
            ObjModOpeId = 0;

            OOTI = null;
        }

		/// <summary>
		/// stan wizualizacji
		/// </summary>
		public void ClearIBard()
		{
			IBardId = 0;
			IBardSciezka = string.Empty;
            Udostepnil_LoginSSO = string.Empty;
            DostepnyDla_LoginSSO = string.Empty;
			IBardLink = string.Empty;
		}
	}

}
