/*
 * Base for the printout classes, holding the shared context: OptimaContext.Instance for the
 * parameterless constructor, otherwise the caller's context.
 */
using Optima.Common.Logic.DynamicParametersLanguage;
using log4net;

namespace Optima.Common.Logic.Wydruki.AccountingOfficeClientsPrintouts
{
    public class PrintoutsBase
    {
        protected OptimaContext _optimaContext;

        public PrintoutsBase()
        {
            _optimaContext = OptimaContext.Instance;
        }

        public PrintoutsBase(OptimaContext optimaContext)
        {
            _optimaContext = optimaContext;
        }
    }
}
