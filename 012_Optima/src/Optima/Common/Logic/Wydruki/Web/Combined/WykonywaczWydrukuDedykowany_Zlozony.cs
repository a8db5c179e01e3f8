/*
 * Runs printouts of the combined engine through the web printing service. It keeps the current
 * filter and sorting and reads dynamic parameters from the printout definition. Podgladaj, Drukuj
 * and EksportujDoPliku each pack the filter and sorting into PrintingOptions and open a fresh
 * service scope. Each passes the definition info, dynamic variables and parameters, and turns a
 * failed result into a TemplateException. The options are read at call time, so UstawFiltr and
 * UstawSortowanie must run before those calls to take effect.
 */
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.Wydruki.Web.Extensions;
using Optima.Common.Logic.Wydruki.Web.Services;
using Optima.Printing.DevicePrinting;
using TemplateErrors;
using log4net;
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Wydruki.Web.Combined
{
	public class WykonywaczWydrukuDedykowany_Zlozony : WykonywaczWydrukuDedykowanyBase2, IWykonywaczWydrukuDedykowany2
	{
		#region Private Fields

		private string filtrBiezacy;
		private string sortowanieBiezace;
		private static readonly ILog Log = LogManager.GetLogger(typeof (WykonywaczWydrukuDedykowany_Zlozony));
		private readonly IList<UrzadzenieWydrukuFormatEksportu> obslugiwaneFormatyEksportuPliku;

		#endregion Private Fields

		#region Constructors and Destructors

		public WykonywaczWydrukuDedykowany_Zlozony(Wydruk wydruk, WykonywaczWydruku wykonywacz)
			: base(wydruk, wykonywacz)
		{
			// Only PDF and password-protected PDF are offered for file export.
			obslugiwaneFormatyEksportuPliku = new List<UrzadzenieWydrukuFormatEksportu>
			{
				UrzadzenieWydrukuFormatEksportu.PortableDocFormat,
                UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword,
			};
		}

		#endregion Constructors and Destructors

		#region Public Methods and Operators

		public override string NazwaSilnika
		{
			get
			{
				return "Zlozony";
			}
		}

		public override string FiltrDefinicji_Silnik
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// A non-empty filter replaces the current one as is. An empty or null filter gives an
		/// empty string when dopisz is true and "1=1" otherwise. For example, UstawFiltr(null,
		/// false) leaves FiltrBiezacy_Silnik as "1=1".
		/// </summary>
		public override void UstawFiltr(string filtrSQL, bool dopisz)
		{
			if (!string.IsNullOrEmpty(filtrSQL))
			{
				filtrBiezacy = filtrSQL;
			}
			else
			{
				if (dopisz)
				{
					filtrBiezacy = string.Empty;
				}
				else
				{
					filtrBiezacy = "1=1";
				}
			}
		}

		public override string FiltrBiezacy_Silnik
		{
			get
			{
				return filtrBiezacy;
			}
		}

		public override TypSortowaniaWydruku TypSortowania
		{
			get
			{
				return TypSortowaniaWydruku._string_;
			}
		}

		public override object SortowanieDefinicji_Silnik
		{
			get
			{
				return string.Empty;
			}
		}

		public override object SortowanieBiezace_Silnik
		{
			get
			{
				return sortowanieBiezace;
			}
		}

		public override void UstawSortowanie(object sortowanie)
		{
			// Only strings are accepted, and any other type, including null, throws
			// ArgumentException.
			if (!(sortowanie is string))
			{
				throw new ArgumentException(Wydruki_Resources.Ten_silnik_wydruku_Zlozony_nie_obsługuje_sortowania_podanego_typu, "sortowanie");
			}

			// An empty string keeps the previous sorting rather than clearing it. Until a
			// non-empty value arrives the sorting stays null, and GetPrintingOptions sends it as
			// an empty string.
			if (!string.IsNullOrEmpty(Convert.ToString(sortowanie)))
			{
				sortowanieBiezace = Convert.ToString(sortowanie);
			}
		}

		public override IDictionary<string, DynamicParameter> WczytajParametryDynamiczne()
		{
			// The "*CDN_FiltrApp*" placeholder is replaced with the application filter before the
			// definition is parsed together with the printout's dynamic variables.
			var expressionManager = new DynamicExpressionManager(Wydruk.Definicja.Replace("*CDN_FiltrApp*", Wydruk.FiltrAplikacji), Wydruk.ZmienneDynamiczne);
			return expressionManager.DynamicParameters;
		}

		public override bool CzyObslugaNumeruKopiiWDefinicji()
		{
			// Parses the raw definition without variables only to see whether it declares
			// CDN_NRKOPII.
			var expressionManager = new DynamicExpressionManager(Wydruk.Definicja, null);

			DynamicParameter dynamicParameter;
			return expressionManager.DynamicParameters.TryGetValue("CDN_NRKOPII", out dynamicParameter);
		}

		public override void UstawNrKopii(int nrKopii)
		{
			DynamicParameter kopia;
			// The copy number is set only when dynamic parameters are loaded and contain
			// CDN_NRKOPII; otherwise the call does nothing.
			if (Wydruk.ParametryDynamiczne != null && Wydruk.ParametryDynamiczne.TryGetValue("CDN_NRKOPII", out kopia))
				kopia.Value = nrKopii;
		}

		public override IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku => obslugiwaneFormatyEksportuPliku;


		public override bool CzyDefinicjaWydrukuWPliku => false;


		public override bool ObslugaNatywnegoEksportuDoPDF => false;


		public override bool CzyOdczytLandscapeWymagaUruchomieniaSilnika => true;

        public override bool Landscape => false;


        public override object Podgladaj(IPrintView widokWydruku)
        {
            var options = GetPrintingOptions();

            using (var scope = OptimaContext.Instance.Services.CreateScope())
            {
                var result = scope.WebPrintingHandler.Preview(Wydruk.PrintoutDefinitionInfo, Wydruk.ZmienneDynamiczne, Wydruk.ParametryDynamiczne, options);

                if (result.IsFail)
                    throw new TemplateException();
            }

            return null;
        }



        public override object Drukuj(int iloscKopii)
        {
            bool? landscape;
            // Orientation is taken from the printer's default page settings only for the
            // DrukarkaInna device type; other devices pass null.
            if (Wydruk.Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.DrukarkaInna)
                landscape = null;
            else
                landscape = Wydruk.Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.DefaultPageSettings.Landscape;

            // Only the printout's MarginesG and MarginesL are used, and the other two margins are
            // zero.
            var marginsInfo = new MarginInfo(Wydruk.MarginesG, 0, Wydruk.MarginesL, 0);
            
            var devicePrintingConfiguration = Wydruk.Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.ToDevicePrintingSettings(marginsInfo, landscape);
            var options = GetPrintingOptions();

            using (var scope = OptimaContext.Instance.Services.CreateScope())
            {
                var result = scope.WebPrintingHandler.PrintToDevice(Wydruk.PrintoutDefinitionInfo, Wydruk.ZmienneDynamiczne, Wydruk.ParametryDynamiczne, devicePrintingConfiguration, options);

                if (result.IsFail)
                    throw new TemplateException();
            }

            return null;
        }

        public override object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, string plikWynikowy)
        {
            var options = GetPrintingOptions();

            using (var scope = OptimaContext.Instance.Services.CreateScope())
            {
                var result = scope.WebPrintingHandler.ExportToFile(Wydruk.PrintoutDefinitionInfo, Wydruk.ZmienneDynamiczne, Wydruk.ParametryDynamiczne, plikWynikowy, options);

                if (result.IsFail)
                    throw new TemplateException();
            }

            return null;
        }


        #endregion Public Methods and Operators

        /// <summary>
        /// The filter is sent as held, which is null if UstawFiltr was never called.
        /// </summary>
        private PrintingOptions GetPrintingOptions() => new PrintingOptions
        {
            Filter = FiltrBiezacy_Silnik,
            Sorting = SortowanieBiezace_Silnik?.ToString() ?? string.Empty
        };
    }
}
