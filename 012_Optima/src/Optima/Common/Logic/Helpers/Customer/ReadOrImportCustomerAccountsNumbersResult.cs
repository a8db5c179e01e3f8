/*
 * Carries the result of a webservice read or an account import: the numbers joined with ';', query
 * ID, result code, message and added count.
 */
namespace Optima.Common.Logic.Helpers.Customer
{
	public class ReadOrImportCustomerAccountsNumbersResult
	{
		public string readAccountNumbers { get; set; }

		public string queryID { get; set; }

		public int webserviceNipOperationResultInt { get; set; }

		/// <summary>
		/// Only codes 1 and -1 count as success.
		/// </summary>
		public bool isOK => webserviceNipOperationResultInt == 1 || webserviceNipOperationResultInt == -1;

		/// <summary>
		/// True only for codes 4, 5, 6, 8, 9 and 11.
		/// </summary>
		public bool isCriticalFail
		{
			get
			{
				if (webserviceNipOperationResultInt != 4 && webserviceNipOperationResultInt != 8 && webserviceNipOperationResultInt != 11 && webserviceNipOperationResultInt != 5 && webserviceNipOperationResultInt != 9)
				{
					return webserviceNipOperationResultInt == 6;
				}
				return true;
			}
		}

		public string outputMessage { get; set; }

		public int addedAccountNumbersCount { get; set; }

		public ReadOrImportCustomerAccountsNumbersResult()
		{
			readAccountNumbers = "";
			queryID = "";
			outputMessage = "";
			addedAccountNumbersCount = 0;
		}
	}
}
