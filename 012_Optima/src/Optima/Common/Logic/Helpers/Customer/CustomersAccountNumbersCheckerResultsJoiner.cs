/*
 * Combines a database-derived check result with a web-service one into a new result. Where both
 * hold the same account number for a customer, the database entry wins.
 */
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
	public class CustomersAccountNumbersCheckerResultsJoiner
	{
		public static CustomersAccountNumbersCheckResult JoinFinalCheckResults(
			CustomersAccountNumbersCheckResult checkResultFromDb,
			CustomersAccountNumbersCheckResult checkResultFromWebservice )
		{
			// OK needs both sources OK. Null messages join as empty and the trim drops leftover
			// separators: null and "x" give "; x" then "x", and two nulls give an empty string.
			var finalResult = new CustomersAccountNumbersCheckResult()
			{
				OK = checkResultFromDb.OK && checkResultFromWebservice.OK,
				ErrorMessage = string.Join(
					"; ", checkResultFromDb.ErrorMessage, checkResultFromWebservice.ErrorMessage ).Trim( new char[] { ';', ' ' } ) // Trim.
			};

			// Order matters: database results are copied in first, so mergeMissing only adds what
			// they lack.
			merge( checkResultFromDb, finalResult );
			mergeMissing( checkResultFromWebservice, finalResult );

			return finalResult;
		}

		private static void merge(
			CustomersAccountNumbersCheckResult a,
			CustomersAccountNumbersCheckResult b )
		{
			foreach( var customerWebResult in a.PerCustomersResults )
			{
				// A fresh customer object and list copy keep mergeMissing's additions from
				// changing the database result's own lists.
				var newCustResult = new CustomerAccountNumbersCheckResult()
				{
					CustomerId = customerWebResult.CustomerId,
					CustomerNip = customerWebResult.CustomerNip,
					AccountNumbersCheckResults = new List<AccountNumberCheckResult>( customerWebResult.AccountNumbersCheckResults )
				};

				b.PerCustomersResults.Add( newCustResult );
			}
		}

		private static void mergeMissing(
			CustomersAccountNumbersCheckResult a,
			CustomersAccountNumbersCheckResult b )
		{
			foreach( var customerWebResult in a.PerCustomersResults )
			{
				// Customers match only when both id and NIP are equal.
				var customerDbResults = b.PerCustomersResults.Find(
					r => r.CustomerId == customerWebResult.CustomerId &&
						r.CustomerNip == customerWebResult.CustomerNip );

				if( customerDbResults != null )
				{
					foreach( var webAcc in customerWebResult.AccountNumbersCheckResults )
					{
						if( !customerDbResults.AccountNumbersCheckResults.Any( dbAcc => dbAcc.AccountNumber == webAcc.AccountNumber ) )
						{
							customerDbResults.AccountNumbersCheckResults.Add( webAcc );
						}
					}
				}
				else
				{
					// An unmatched web customer is added as the same object rather than a copy.
					b.PerCustomersResults.Add( customerWebResult );
				}
			}
		}
	}
}
