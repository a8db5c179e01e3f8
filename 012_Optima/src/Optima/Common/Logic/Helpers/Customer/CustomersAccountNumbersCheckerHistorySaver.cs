/*
 * Writes every per-account check result of every customer to the account-number status history,
 * with one SaveHistoryItem call each. All calls go through a single
 * CustomerAccountNumberStatusHistorySaver built from the given data context and login, using the
 * caller's save session.
 */
using CDNBase;
using CDNKlie;
using CDNProd;
using IOP_KALB;
using IOP_SLOW;
using Optima.Common.Logic.Helpers;
using Optima.Common.DataAccess;


namespace Optima.Common.Logic.Helpers.Customer
{
	public class CustomersAccountNumbersCheckerHistorySaver
	{
		public static void SaveCheckResultToHistory(
			CustomersAccountNumbersCheckResult customersAccountNumbersCheckResults,
			IAdoSession saveSession,
			ILogin login,
			IDataContext dataContext )
		{
			var customerAccountNumberStatusHistoryEntry = new CustomerAccountNumberStatusHistorySaver( dataContext, login );

			// Zapis historii.
			foreach( var customerResults in customersAccountNumbersCheckResults.PerCustomersResults )
			{
				foreach( var accountNumberResult in customerResults.AccountNumbersCheckResults )
				{
					// Acronym and Message are not passed, so they never reach the history.
					customerAccountNumberStatusHistoryEntry.SaveHistoryItem(
						saveSession,
						customerResults.CustomerId,
						customerResults.CustomerNip,
						accountNumberResult.AccountNumber,
						accountNumberResult.CheckedOnDate,
						accountNumberResult.CheckResult,
						accountNumberResult.RequestId );
				}
			}
		}
	}
}
