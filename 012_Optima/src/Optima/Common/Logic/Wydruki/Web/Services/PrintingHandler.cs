using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;
using Optima.Printing.Abstractions.Services;
using Optima.Printing.DevicePrinting;
using Optima.Printing.Parameters;
using Optima.Results;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DynamicParameter = Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter;

namespace Optima.Common.Logic.Wydruki.Web.Services
{
    public class PrintingHandler : IPrintingHandler
    {
		private readonly IGeneralPrintoutFactory printoutFactory;
		private readonly IPrintoutParametersProvider printoutParametersProvider;
		private readonly IDynamicLanguageFactory dynamicLanguageFactory;

		public PrintingHandler(
			IGeneralPrintoutFactory printoutFactory,
			IPrintoutParametersProvider printoutParametersProvider,
			IDynamicLanguageFactory dynamicLanguageFactory)
		{
			this.printoutFactory = printoutFactory;
			this.printoutParametersProvider = printoutParametersProvider;
			this.dynamicLanguageFactory = dynamicLanguageFactory;
		}

		/// <summary>
		/// Wywołuje wydruk zapisany w bazie danych bez prezentowania jego podglądu.
		/// </summary>
		/// <param name="printoutInfo">Informacje na temat wydruku.</param>
		/// <param name="dynamicVariables">Zmienne przekazywane do wydruku.</param>
		/// <param name="dynamicParameters">Parametry wydruku (z okna parametrów wydruku).</param>
		/// <param name="devicePrintingSettings">Ustawienia drukowania na drukarce.</param>
		/// <param name="options">Różnego rodzaju opcje.</param>
		/// <returns>Obiekt klasy <see cref="Result"/> informujący o wyniku wywołania.</returns>
		public Result PrintToDevice(
			PrintoutDefinitionInfo printoutInfo,
			IDictionary<string, DynamicVariable> dynamicVariables,
			IDictionary<string, DynamicParameter> dynamicParameters,
			DevicePrintingSettings devicePrintingSettings,
			PrintingOptions options = null)
		{
			((ICascadeSubPrintoutParametersProviderExtended)this.printoutParametersProvider).SetDynamicVariables(dynamicVariables);
			// Variables are pushed into the provider before parameters are built, so they must be
			// set first; the provider is shared state, so concurrent calls on one handler can
			// overwrite each other's variables.
			var printoutParams = this.printoutParametersProvider.GetPrintoutParameters(printoutInfo);

			// Stays a failure if creating the printout throws before any print call assigns it;
			// the exception then surfaces from Wait as an AggregateException.
			Result result = Result.Fail();

			// The async printout API is run on a pool thread and blocked on, so callers get a
			// synchronous Result; running it inline and waiting could deadlock on a UI
			// synchronization context.
			Task.Run(async () =>
			{
				// Disposing the printout after the await ends ensures it outlives the asynchronous
				// print.
				using (var printout = await this.printoutFactory.CreatePrintout(printoutParams))
				{
					// Overrides must be applied before printing, and before missing parameters are
					// resolved, so the run uses them.
					this.SetFilterOrSorting(options, printout);
					printout.ProvideMissingParameters(this.GetAutomatorParameters(dynamicParameters, printout));
					result = await printout.PrintToDeviceAsync(devicePrintingSettings);
				}
			}).Wait();

			return result;
		}

		/// <summary>
		/// Wywołuje podgląd wydruku zapisany w bazie danych.
		/// </summary>
		/// <param name="printoutInfo">Informacje na temat wydruku.</param>
		/// <param name="dynamicVariables">Zmienne przekazywane do wydruku.</param>
		/// <param name="dynamicParameters">Parametry wydruku (z okna parametrów wydruku).</param>
		/// <param name="options">Opcjonalne parametry powodujące nadpisanie zdefiniowanego na wydruku filtru lub sortowania.</param>
		/// <returns>Obiekt klasy <see cref="Result" /> informujący o wyniku wywołania.</returns>
		public Result Preview(
			PrintoutDefinitionInfo printoutInfo,
			IDictionary<string, DynamicVariable> dynamicVariables,
			IDictionary<string, DynamicParameter> dynamicParameters,
			PrintingOptions options = null)
        {
			((ICascadeSubPrintoutParametersProviderExtended)this.printoutParametersProvider).SetDynamicVariables(dynamicVariables);
			var printoutParams = this.printoutParametersProvider.GetPrintoutParameters(printoutInfo);

			Result result = Result.Fail();

			// Same synchronous wrapper as in PrintToDevice.
			Task.Run(async () =>
			{
				using (var printout = await this.printoutFactory.CreatePrintout(printoutParams))
				{
					this.SetFilterOrSorting(options, printout);
					printout.ProvideMissingParameters(this.GetAutomatorParameters(dynamicParameters, printout));
					// A fresh temp name per call keeps concurrent previews from writing to the
					// same file.
					string tempPdfFileName = Common.Helpers.FileHelper.GetSafeTempFileName("pdf");
					result = await printout.ExportToFileAsync(Printing.Enums.PrintoutFileFormat.PDF, tempPdfFileName);
					// The viewer is started only for a written PDF; on failure the export result
					// is returned unchanged.
					if (result.IsSuccess)
					{
						AnalizyWydrukiService.UruchomProgram(string.Empty, tempPdfFileName, false);
					}
				}
			}).Wait();

			return result;
		}

		/// <summary>
		/// Wywołuje wydruk zapisany w bazie danych i zapisuje jego wynik w pliku
		/// </summary>
		/// <param name="printoutInfo">Informacje na temat wydruku</param>
		/// <param name="dynamicVariables">Zdefiniowane zmienne dynamiczne</param>
		/// <param name="dynamicParameters">Parametry z okna parametrów wydruku</param>
		/// <param name="filepath">Ścieżka pliku docelowego</param>
		/// <param name="options">Opcjonalne ustawienia wydruku</param>
		/// <returns>Obiekt klasy <see cref="Optima.Results.Result"/> informujący o wyniku wywołania</returns>
		public Result ExportToFile(
			PrintoutDefinitionInfo printoutInfo,
			IDictionary<string, DynamicVariable> dynamicVariables,
			IDictionary<string, DynamicParameter> dynamicParameters,
			string filepath,
			PrintingOptions options = null)
        {
			((ICascadeSubPrintoutParametersProviderExtended)this.printoutParametersProvider).SetDynamicVariables(dynamicVariables);
			var printoutParams = this.printoutParametersProvider.GetPrintoutParameters(printoutInfo);

			Result result = Result.Fail();

			Task.Run(async () =>
			{
				using (var printout = await this.printoutFactory.CreatePrintout(printoutParams))
				{
					// Same order as the other entry points: overrides, then missing parameters,
					// then export.
					this.SetFilterOrSorting(options, printout);
					printout.ProvideMissingParameters(this.GetAutomatorParameters(dynamicParameters, printout));
					result = await printout.ExportToFileAsync(Printing.Enums.PrintoutFileFormat.PDF, filepath);
				}
			}).Wait();

			return result;
		}

		private void SetFilterOrSorting(PrintingOptions options, Optima.Printing.Abstractions.Printouts.IPrintout printout)
		{
			// A null options object or an empty string leaves the filter defined on the printout
			// untouched.
			if (!string.IsNullOrEmpty(options?.Filter))
				printout.SetFilter(options.Filter, false);

			if (!string.IsNullOrEmpty(options?.Sorting))
				printout.SetSorting(options.Sorting, false);
		}

		/// <summary>
		/// Passes only the supplied parameters the printout still reports as missing, matching
		/// names case-insensitively, so extra entries are ignored; the result keeps the caller's
		/// key spelling. Two caller keys differing only in case that match one missing parameter
		/// both pass through.
		/// </summary>
		private IDictionary<string, Utils.DynamicLanguage.DynamicParameters.DynamicParameter> GetAutomatorParameters(
			IDictionary<string, DynamicParameter> parameters,
			Optima.Printing.Abstractions.Printouts.IPrintout printout)
        {
			return parameters
				.Where(parameter => printout.MissingParameters.Any(missingParameter => string.Equals(parameter.Key, missingParameter.Key, System.StringComparison.OrdinalIgnoreCase)))
				.ToDictionary(x => x.Key, x => x.Value.ToUtilsDynamicParameter(this.dynamicLanguageFactory));
        }
	}
}
