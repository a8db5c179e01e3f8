/*
 * Holds one batch's outcome: its customers, the raw service response (null on failure) and an
 * error message, which is null unless one is given.
 */
using System.Collections.Generic;

namespace Optima.Common.Logic.Helpers.Customer
{
	public class CustomerVatStatusCheckerOnePackageResponse
	{
		public List<CustomerBasicData> Customers;
		public object ServiceResponse;
        public string ErrorMessage;

		public CustomerVatStatusCheckerOnePackageResponse(List<CustomerBasicData> customers, object serviceResponse, string errorMessage = null)
        {
			Customers = customers;
			ServiceResponse = serviceResponse;
            ErrorMessage = errorMessage;
        }
	}
}
