/*
 * Turns one package's response from an account-number check web service into per-customer,
 * per-account results, and raises an event for each one. ProcessOnePackageResponse first rejects a
 * null response, a plain string response or one carrying an Exception; each of these returns a
 * result with OK false and an error message. Otherwise it walks the response entries, matches each
 * entry's Identifier to every customer whose AccountNumbers contain it, and records Yes or No. It
 * then records No for requested numbers that got no entry at all. The helper methods share one
 * CustomersAccountNumbersCheckResult, and all writes go into it.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
	/// <summary>
	/// Przetwarza odpowiedź jednej paczki sprawdzania numerów rachunków klientów.
	/// </summary>
	public class CustomersAccountNumbersCheckerOnePackageResponseProcessor
	{
		/// <summary>
		/// One logger shared by all instances, created once in the static constructor.
		/// </summary>
		private static readonly ILog logger;

		static CustomersAccountNumbersCheckerOnePackageResponseProcessor()
		{
			logger = LogManager.GetLogger(typeof(CustomersAccountNumbersCheckerOnePackageResponseProcessor));
		}

		/// <summary>
		/// Raised once for each recorded Yes, with the customer and the message computed for that
		/// account.
		/// </summary>
		public event Action<CustomerWithAccountNumbersData, string> OnPackageResponseItemSucceed;
		/// <summary>
		/// Raised once for each recorded No, including accounts the response left out or returned
		/// without Subjects.
		/// </summary>
		public event Action<CustomerWithAccountNumbersData, string> OnPackageResponseItemFailed;

		/// <summary>
		/// Przetwarza odpowieź dla jednej paczki.
		/// </summary>
		public CustomersAccountNumbersCheckResult ProcessOnePackageResponse(List<CustomerWithAccountNumbersData> allCustomersWithAccountNumbersData,
			List<string> accountNumbersRequestedToCheckInThisPackage,
			dynamic entryListResponseOnThisPackage, DateTime checkedOnDate, int currentPackageNo, bool startUpperCase)
		{
			logger.Debug("Processing response for one package...");

			var result = new CustomersAccountNumbersCheckResult();
			// OK becomes true only after a non-error response has been fully processed, so every
			// early return reports failure.
			result.OK = false;

			// Null is tested first and the string case second, because reading .Exception through
			// dynamic on null, or on a string that has no such property, would throw at runtime.
			if (entryListResponseOnThisPackage == null)
			{
				logger.Debug("entryListResponse == null");

				result.ErrorMessage = CustomersAccountNumbersCheckerErrorHelper.ComputeResultMessage(CustomerAccountNumberCheckResult.None, null, null, startUpperCase);
				return result;
			}
			else if (entryListResponseOnThisPackage is string)
			{
				result.ErrorMessage = entryListResponseOnThisPackage as string;
				logger.Debug("entryListResponse.Exception == null; " + result.ErrorMessage);
				return result;
			}
			else if (entryListResponseOnThisPackage.Exception != null)
			{
				logger.Debug($"entryListResponse.Exception != null; {entryListResponseOnThisPackage?.Exception?.Message}");
				result.ErrorMessage = CustomersAccountNumbersCheckerErrorHelper.ComputeResultMessage(CustomerAccountNumberCheckResult.None, null, entryListResponseOnThisPackage?.Exception?.Message, startUpperCase);
				return result;
			}
			else
			{
				string requestId = entryListResponseOnThisPackage.RequestId;

				// The cast lets the entries be enumerated and queried with LINQ, since extension
				// methods are not bound on dynamic values.
				foreach (var entry in (IEnumerable<dynamic>)entryListResponseOnThisPackage.Entries) // primary iteration on the package
				{
					string accountNumberInEntry = entry.Identifier;

					// Entries with an empty Identifier are skipped here. They also cannot match a
					// requested number in the later missing-entry pass.
					if (!string.IsNullOrEmpty(entry.Identifier))
					{
						// An entry without Subjects counts as No for every customer holding that
						// number, through the same path used for missing entries.
						if (entry.Subjects == null)
						{
							allCustomersWithAccountNumbersData
								.SelectMany(c => c.AccountNumbers.Select(accountNumber => new { customer = c, accountNumber }))
								.Where(pair => pair.accountNumber == accountNumberInEntry)
								.ToList()
								.ForEach(pair => AddErrorReturnedFromWebserviceForOneCustomer(pair.customer, requestId, pair.accountNumber, checkedOnDate, startUpperCase, result));
						}
						else
						{
							allCustomersWithAccountNumbersData
								.Where(c => c.AccountNumbers.Contains(accountNumberInEntry))
								.ToList()
								.ForEach(customer => AddResultReturnedFromWebserviceForOneCustomer(entry, customer, requestId, checkedOnDate, startUpperCase, result));
						}
					}
				}

				// Requested numbers that no entry names are recorded as No. For example, if 111
				// and 222 were requested and only 111 came back, each customer holding 222 gets
				// No.
				allCustomersWithAccountNumbersData
					.SelectMany(c => c.AccountNumbers.Select(accountNumber => new { customer = c, accountNumber }))
					.Where(pair => accountNumbersRequestedToCheckInThisPackage.Contains(pair.accountNumber)
						&& !((IEnumerable<dynamic>)entryListResponseOnThisPackage.Entries).Any(entry => entry.Identifier == pair.accountNumber))
					.ToList()
					.ForEach(pair => AddErrorReturnedFromWebserviceForOneCustomer(pair.customer, requestId, pair.accountNumber, checkedOnDate, startUpperCase, result));

				result.OK = true;

				return result;
			}
		}

		private void AddResultReturnedFromWebserviceForOneCustomer(dynamic entry, CustomerWithAccountNumbersData customer, string requestId, DateTime checkedOnDate, bool startUpperCase, CustomersAccountNumbersCheckResult packageCheckResult)
		{
			// The customer gets a result entry before the subject lookup, so a No outcome is
			// stored too.
			var customerResult = GetOrAddCustomerResult(customer, packageCheckResult);
			var nip = customer.Nip;
			string accountNumberWillSave = entry.Identifier;

			CustomerAccountNumberCheckResult customerAccountNumberCheckResult;

			// Yes only when one of the entry's subjects has the same Nip as this customer. For
			// example, if the subjects carry Nips A and B, a customer with Nip C gets No.
			var subject0 = ((IEnumerable<dynamic>)entry.Subjects).FirstOrDefault(s => s.Nip == nip);

			if (subject0 == null)
			{
				customerAccountNumberCheckResult = CustomerAccountNumberCheckResult.No;
			}
			else
			{
				customerAccountNumberCheckResult = CustomerAccountNumberCheckResult.Yes;
			}

			AddResultReturnedFromWebserviceForOneCustomer(customer, accountNumberWillSave, customerAccountNumberCheckResult, checkedOnDate, requestId, customerResult, startUpperCase);
		}

		private void AddErrorReturnedFromWebserviceForOneCustomer(CustomerWithAccountNumbersData customer,
			string requestId, string ns, DateTime checkedOnDate, bool startUpperCase, CustomersAccountNumbersCheckResult packageCheckResult)
		{
			var result = GetOrAddCustomerResult(customer, packageCheckResult);

			// Recorded with result No, so the outcome cannot be told apart from a Nip mismatch
			// except through the message.
			AddResultReturnedFromWebserviceForOneCustomer(customer, ns, CustomerAccountNumberCheckResult.No, checkedOnDate, requestId, result, startUpperCase);
		}

		/// <summary>
		/// Per-customer results are keyed by Id, so two customers sharing a Nip each get their own
		/// result entry in this package.
		/// </summary>
		private CustomerAccountNumbersCheckResult GetOrAddCustomerResult(CustomerWithAccountNumbersData customer, CustomersAccountNumbersCheckResult packageCheckResult)
		{
			CustomerAccountNumbersCheckResult result = null;

			var customerNip = customer.Nip;

			// Any followed by Find scans the list twice, but it returns the same entry when the
			// customer is already present.
			if (packageCheckResult.PerCustomersResults.Any(r => r.CustomerId == customer.Id))
			{
				result = packageCheckResult.PerCustomersResults.Find(c1 => c1.CustomerId == customer.Id);
			}
			else
			{
				result = new CustomerAccountNumbersCheckResult()
				{
					CustomerId = customer.Id,
					CustomerNip = customerNip,
					CustomerAcronym = customer.Acronym,
					AccountNumbersCheckResults = new List<AccountNumberCheckResult>()
				};

				packageCheckResult.PerCustomersResults.Add(result);
			}

			return result;
		}

		private void AddResultReturnedFromWebserviceForOneCustomer(CustomerWithAccountNumbersData customer, string ns, CustomerAccountNumberCheckResult result, DateTime checkedOnDate, string requestId,
			CustomerAccountNumbersCheckResult customerResult, bool startUpperCase)
		{
			var accountNumber = ns;

			var customerAccountNumberInLocalDb = accountNumber;

			// The message is built without error text and is used both for storage and for the
			// event.
			var message = CustomersAccountNumbersCheckerErrorHelper.ComputeResultMessage(result, customerAccountNumberInLocalDb, null, startUpperCase);

			// If the same account number is met again for this customer, the later outcome
			// overwrites the earlier one rather than adding a duplicate.
			var existingResult = customerResult.AccountNumbersCheckResults.Find(c => c.AccountNumber == customerAccountNumberInLocalDb);

			if (existingResult == null)
			{
				customerResult.AccountNumbersCheckResults.Add(new AccountNumberCheckResult()
				{
					AccountNumberCheckResultSource = AccountNumberCheckResultSource.Webservice,
					AccountNumber = customerAccountNumberInLocalDb,
					CheckResult = result,
					CheckedOnDate = checkedOnDate,
					RequestId = requestId,
					Message = message
				});
			}
			else
			{
				existingResult.AccountNumberCheckResultSource = AccountNumberCheckResultSource.Webservice;
				existingResult.CheckedOnDate = checkedOnDate;
				existingResult.CheckResult = result;
				existingResult.RequestId = requestId;
				existingResult.Message = message;
			}

			// Exceptions thrown by event handlers are logged and swallowed, so one faulty
			// subscriber cannot stop the rest of the package from being recorded.
			try
			{
				if (result == CustomerAccountNumberCheckResult.Yes)
				{
					OnPackageResponseItemSucceed?.Invoke(customer, message);
				}
				else
				{
					OnPackageResponseItemFailed?.Invoke(customer, message);
				}
			}
			catch (Exception ex)
			{
				logger.Error("Błąd obsługi zdarzenia OnPackageResponseItemSucceed/Failed", ex);
			}
		}
	}
}
