/*
 * Creates desktop printouts for the generic printout factory base. Every printout it creates
 * shares the same dynamic-language factory and the one logger made in the constructor.
 */
using Microsoft.Extensions.Logging;
using Optima.Common.Logic.Wydruki.Web.sPrint;
using Optima.Common.Logic.Wydruki.Web.sPrint.Parameters;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Printouts;
using Optima.Utils.DynamicLanguage.Services;

namespace SPrintDesktopFactories
{
    internal class SPrintDesktopPrintoutFactory : PrintoutFactoryBase<SPrintDesktopPrintoutParameters>
    {
        private readonly IDynamicLanguageFactory _dynamicLanguageFactory;
        private readonly ILogger<SPrintDesktopPrintout> _logger;

        public SPrintDesktopPrintoutFactory(IDynamicLanguageFactory dynamicLanguageFactory, ILoggerFactory loggerFactory)
        {
            _dynamicLanguageFactory = dynamicLanguageFactory;
            // Typed for SPrintDesktopPrintout; ILogger<T> is covariant, so it can be passed where
            // the printout expects ILogger<SPrintPrintout>.
            _logger = loggerFactory.CreateLogger<SPrintDesktopPrintout>();
        }

        protected override IPrintout CreatePrintoutCore(SPrintDesktopPrintoutParameters printoutParameters, PrintoutData printoutData)
        {
            var printout = new SPrintDesktopPrintout(printoutParameters, printoutData, _dynamicLanguageFactory, _logger);
            return printout;
        }
    }
}
