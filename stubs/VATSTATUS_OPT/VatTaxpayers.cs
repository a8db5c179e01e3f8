// Stands in for VATStatus.VatTaxpayers of the maker's VAT-payer register library (VATSTATUS_OPT), the client of the
// public register of VAT payers and their bank accounts. Written from 012's callers, which create it by reflection with
// one argument (true) and call it late-bound: the register is not reachable from here, so every question fails as a
// connection to an unreachable server does.
using System;
using System.Collections.Generic;
using System.Net;

namespace VATStatus
{
    public class VatTaxpayers
    {
        public VatTaxpayers(bool option)
        {
        }

        /// <summary>The VAT status of each tax id on the date (CustomerVatStatusCheckerFromServiceByAssembly).</summary>
        public object FindManyBasedOnNip(IEnumerable<string> nips, DateTime date)
        {
            throw Unreachable();
        }

        /// <summary>The holders of each bank account on the date (CustomersAccountNumbersCheckerFromServiceByAssembly).</summary>
        public object FindManyBasedOnBankAccount(List<string> accountNumbers, DateTime date)
        {
            throw Unreachable();
        }

        private static WebException Unreachable()
        {
            return new WebException("Unable to connect to the remote server", WebExceptionStatus.ConnectFailure);
        }
    }
}
