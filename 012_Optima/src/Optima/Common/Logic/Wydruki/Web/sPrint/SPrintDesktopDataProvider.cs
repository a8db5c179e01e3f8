/*
 * Exposes the parameter list and SQL query of an already created document printer through the
 * asynchronous ISPrintDataProvider interface. Both calls do their work synchronously and return an
 * already completed task.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Common.Logic.Wydruki.Web.sPrint.Extensions;
using Optima.Printing.sPrint.Base;
using Optima.Printing.sPrint.Base.Document;
using Optima.Results;

namespace Optima.Common.Logic.Wydruki.Web.sPrint
{
    public class SPrintDesktopDataProvider : ISPrintDataProvider
    {
        private readonly Dalnerix.BI.sPrint.Integration.SPrintDocumentPrinter _sPrintDocumentPrinter;

        public SPrintDesktopDataProvider(Dalnerix.BI.sPrint.Integration.SPrintDocumentPrinter printer)
        {
            _sPrintDocumentPrinter = printer;
        }

        public Task<IEnumerable<SPrintDocumentParameter>> GetParameters()
        {
            // ToList runs the conversion at call time, so enumerating the returned sequence does
            // not call the printer again.
            return Task.FromResult(_sPrintDocumentPrinter.GetParameters().Select(p => p.ToSPrintDocumentParameter()).ToList().AsEnumerable());
        }

        public Task<string> GetSqlQuery()
        {
            return Task.FromResult(_sPrintDocumentPrinter.GetSqlQuery());
        }
    }
}
