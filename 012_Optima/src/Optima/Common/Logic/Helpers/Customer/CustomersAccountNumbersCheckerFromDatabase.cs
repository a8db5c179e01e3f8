using System;
using System.Collections.Generic;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.Helpers.Customer
{
    /// <summary>
    /// Reads verification results already saved for a given date and splits the input into accounts
    /// with a saved result and accounts that still need checking.
    /// </summary>
    public class CustomersAccountNumbersCheckerFromDatabase
    {
        /// <summary>
        /// GetCheckResultFromDatabase
        /// </summary>
        /// <param name="dataContext">dataContext</param>
        /// <param name="checkOnDate">Data na dzien ktora sprawdzamy czy wpis istnieje, np 2026-05-01</param>
        /// <param name="customersWithAccountNumbersData">lista kontrahentow KntID, dla ktorych sprawdzamy czy wpis istnieje</param>
        /// <param name="customersWithAccountNumbersDataNotFoundInDb">lista kontrahentow KntID, dla ktorych nie znaleziono wpisu w bazie danych</param>
        public static CustomersAccountNumbersCheckResult GetCheckResultFromDatabase(IDataContext dataContext, List<CustomerWithAccountNumbersData> customersWithAccountNumbersData, DateTime checkOnDate, out List<CustomerWithAccountNumbersData> customersWithAccountNumbersDataNotFoundInDb)
        {
            // inicjalizacja list wynikowych oraz obiektu przechowuj¹cego wynik weryfikacji dla wszystkich kontrahentow
            var result = new CustomersAccountNumbersCheckResult();
            // Built one entry per missing account, so a customer with three accounts of which two
            // are missing appears twice, each time with a one-item account list.
            customersWithAccountNumbersDataNotFoundInDb = new List<CustomerWithAccountNumbersData>();
            // The return value is discarded; only the side effect of the call is relied on here.
            CustomerWebservicesHelper.GetTodaySQL(dataContext);
            // dla kazdego kontrahenta z listy pobieramy unikalny identyfikator KntID
            foreach (var customerWithAccountNumbersData in customersWithAccountNumbersData)
            {
                int customerID = customerWithAccountNumbersData.Id;
                var customerNip = customerWithAccountNumbersData.Nip;
                // sprawdzenie wszystkich numerow rachunkow podanych do weryfikacji
                foreach (var checkedAccountNumber in customerWithAccountNumbersData.AccountNumbers)
                {
                    // normalizacja numeru rachunku (usuniecie zbednych znakow)
                    string normizedAccountNumber = CustomerHelperUtils.NormalizedAccountNumberWithoutPLPrefix(checkedAccountNumber);

                    // KWRH_IdOdpytania is selected twice; only the column by name is read below.
                    string sql = @"SELECT KWRH_Status, KWRH_IdOdpytania, KWRH_IdOdpytania 
                                FROM cdn.KntWeryfRachHist 
                                WHERE KWRH_KntID = @KntID 
                                AND KWRH_Nip = @KntNIP 
                                AND KWRH_RachunekNr = @KntRachunek 
                                AND KWRH_Data = @OnDate";

                    // Values are passed as SQL parameters, so doubling apostrophes changes the
                    // stored value being compared, e.g. a NIP of O'1 is searched as O''1.
                    System.Data.SqlClient.SqlParameter[] parameters = new System.Data.SqlClient.SqlParameter[]
                    {
                        new System.Data.SqlClient.SqlParameter("@KntID", customerID),
                        new System.Data.SqlClient.SqlParameter("@KntNIP", customerNip.Replace("'", "''")),
                        new System.Data.SqlClient.SqlParameter("@KntRachunek", normizedAccountNumber?.Replace("'", "''")),
                        new System.Data.SqlClient.SqlParameter("@OnDate", checkOnDate)
                    };

                    // wykonanie polecenia sql
                    System.Data.DataTable dt = dataContext.SqlUtils.GetSqlDataTable(sql, false, parameters);

                    // jesli wynik zawiera jakikolwiek wiersz, odczytujemy wartosci potrzebne do dodatnia dodpowiedniego wyniku
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first matching row is used; if several rows share the same
                        // customer, NIP, account and date, the rest are ignored.
                        System.Data.DataRow dr = dt.Rows[0];
                        var status = (CustomerAccountNumberCheckResult)Convert.ToInt32(dr["KWRH_Status"]);
                        var requestId = Convert.ToString(dr["KWRH_IdOdpytania"]);
                        AddResult(result, customerID, customerNip, checkedAccountNumber, status, checkOnDate, requestId);
                    }
                    else
                    {
                        // jesli nie znaldziono wpisu w bazie danych, dodajemy kontrahenta do listy customersWithAccountNumbersDataNotFoundInDb
                        customersWithAccountNumbersDataNotFoundInDb.Add(new CustomerWithAccountNumbersData(customerID, customerNip, customerWithAccountNumbersData.Acronym, new List<String>() { checkedAccountNumber }));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Groups results per customer: a customer is matched by both Id and NIP, so the same Id
        /// with a different NIP gets a separate entry.
        /// </summary>
        private static void AddResult(CustomersAccountNumbersCheckResult result, int customerId, string customerNip, string accountNumber, CustomerAccountNumberCheckResult status, DateTime checkedOnDate, string requestId)
        {
            // pobranie istniejacego wpisu dla kontrahenta
            var existingCustomerResult = result.PerCustomersResults.Find(r => r.CustomerId == customerId && r.CustomerNip == customerNip);

            // przygotowanie obiektu reprezentujacego wynik weryfikacji pojedynczego rachunku
            var accountNumberCheckResult = new AccountNumberCheckResult()
            {
                AccountNumberCheckResultSource = AccountNumberCheckResultSource.Database,   // wskazanie zrodla wyniku weryfikacji ustawione na baze danych
                AccountNumber = accountNumber,                                              // zapisanie numeru rachunku
                CheckResult = status,                                                       // zapisanie statusu weryfikacji
                CheckedOnDate = checkedOnDate,                                              // zapisanie daty weryfikacji
                RequestId = requestId,                                                      // zapisanie id zapytania w bazie danych
                // utworzenie komunikatu opisujacego wynik weryfikacji na podstawie statusu, numeru rachunku i flagi startUpperCase
                Message = CustomersAccountNumbersCheckerErrorHelper.ComputeResultMessage(status, accountNumber, null, false)
            };

            if (existingCustomerResult != null)
            {
                // jeœli kontrahent posiada ju¿ wczeœniejszy wynik weryfikacji dodajemy nowy wynik do istniej¹cej listy wynikow
                existingCustomerResult.AccountNumbersCheckResults.Add(accountNumberCheckResult);
            }
            else
            {
                // jesli dla danego kontrahenta nie bylo dotychczas zadnego wyniku tworzymy nowy wpis i dodajemy do wynikow
                var newCustomerResult = new CustomerAccountNumbersCheckResult
                {
                    CustomerId = customerId,
                    CustomerNip = customerNip,
                    AccountNumbersCheckResults = new List<AccountNumberCheckResult>() { accountNumberCheckResult }
                };
                result.PerCustomersResults.Add(newCustomerResult);
            }
        }
    }
}
