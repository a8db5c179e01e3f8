/*
 * Reads an employee's job rows, absences and company dictionaries through Dapper to build the
 * EmploymentTerminationData payload and to check codes against dictionary tables. BuildRequest
 * combines birth and hire dates, unjustified absences from the last three years and sick-leave
 * limits into one object. Each query opens and disposes its own company connection, so calls share
 * no state beyond the connection factory. The Find* methods return the matched code as text, or
 * null when the dictionary has no match, and callers use that result to accept or reject a code.
 */
using Dapper;
using EmploymentHistory;
using EmploymentTermination;
using Optima.Common.Logic.Properties;
using Optima.Core.Abstractions;
using SickLeave;
using System;
using System.Collections.Generic;

namespace EmployeeDataAccess
{
    /// <summary>
    /// Zbiera dane zgodne z EmploymentTerminationData dla pracownika.
    /// </summary>
    internal class TerminationDataRepository
    {
        private readonly IOptimaDbConnectionFactory dbFactory;

        public TerminationDataRepository(IOptimaDbConnectionFactory connectionFactory)
        {
            dbFactory = connectionFactory;
        }

        /// <summary>
        /// Runs three separate lookups, each on its own connection. Missing employee data becomes
        /// empty strings rather than null, so the reason and both date fields are always set.
        /// </summary>
        public EmploymentTerminationData BuildRequest(int employeeId, string terminationReason)
        {
            var basics = GetEmployeeBasics(employeeId);
            // The window is measured from the local DateTime.Today, so it shifts every day. It
            // also includes absences that start exactly on the cutoff day, because the query uses
            // >=.
            var history = GetUnjustifiedAbsences(employeeId, DateTime.Today.AddYears(-3)); // ostatnie 3 lata
            var limits = GetBenefitLimits(employeeId);

            var request = new EmploymentTerminationData
            {
                TerminationReason = terminationReason ?? "",
                BirthDate = basics?.BirthDate ?? "",
                EmploymentStartDate = basics?.EmploymentStartDate ?? "",
                EmploymentHistory = history,
                BenefitLimits = limits
            };

            return request;
        }

        public string FindTerminationModeName(int code)
        {
            // Uses kind 1 of CDN.DaneKadStr; FindLegalBasisName below uses kind 2 of the same
            // table.
            return FindDictionaryCode(code, 1);
        }

        public string FindLegalBasisName(int code)
        {
            return FindDictionaryCode(code, 2);
        }

        /// <summary>
        /// Słownik „Przyczyny wyrejestrowania płatnika" (CDN.PrzWyrej) — wartości Wybieralne.
        /// </summary>
        public string FindInsuranceDeregisterName(int code)
        {
            // Returns the requested number back as text only when a row with that number exists
            // and is flagged PWR_Wybieralny = 1; otherwise QueryFirstOrDefault yields null.
            const string query = @"
SELECT TOP 1 CONVERT(VARCHAR(10), PWR_PrzWyrej3)
FROM CDN.PrzWyrej
WHERE PWR_PrzWyrej3 = @Kod AND PWR_Wybieralny = 1";

            using (var conn = dbFactory.CreateCompanyConnection())
            {
                return conn.QueryFirstOrDefault<string>(query, new { Kod = code });
            }
        }

        private string FindDictionaryCode(int code, int rodzaj)
        {
            // Matches an entry equal to the code, or one starting with the code followed by a
            // non-digit, and takes the shortest match first. For code 5, "5" wins over "5 text",
            // while "52" never matches because '2' is a digit.
            const string query = @"
SELECT TOP 1 DKT_Kod
FROM CDN.DaneKadStr
WHERE DKT_Rodzaj = @Rodzaj AND (DKT_Kod = @Kod OR DKT_Kod LIKE @Kod + '[^0-9]%')
ORDER BY LEN(DKT_Kod)";

            using (var conn = dbFactory.CreateCompanyConnection())
            {
                return conn.QueryFirstOrDefault<string>(query, new { Rodzaj = rodzaj, Kod = code.ToString() });
            }
        }

        /// <summary>
        /// Formatuje nazwisko i imię pracownika do czytelnego opisu dla agenta.
        /// </summary>
        public string GetEmployeeName(int employeeId)
        {
            // Takes the newest job row by PRE_DataOd. If there is no row, or a NULL name part
            // makes the SQL concatenation NULL under the default setting, the employee id is
            // returned as text.
            const string query = @"
SELECT TOP 1 LTRIM(RTRIM(PRE_Nazwisko + ' ' + PRE_Imie1))
FROM CDN.PracEtaty
WHERE PRE_PraId = @EmployeeId
ORDER BY PRE_DataOd DESC";

            using (var conn = dbFactory.CreateCompanyConnection())
            {
                return conn.QueryFirstOrDefault<string>(query, new { EmployeeId = employeeId }) ?? employeeId.ToString();
            }
        }

        private EmployeeBasics GetEmployeeBasics(int employeeId)
        {
            // Birth date comes from the newest job row. The start date is the earliest
            // PRE_ZatrudnionyOd across all of the employee's rows, ignoring values on or before
            // 1900-01-01. Style 120 cut to VARCHAR(10) gives yyyy-mm-dd, and no rows makes the
            // result null.
            const string query = @"
SELECT TOP 1
    CONVERT(VARCHAR(10), pe.PRE_DataUr, 120) AS BirthDate,
    (SELECT CONVERT(VARCHAR(10), MIN(PRE_ZatrudnionyOd), 120) FROM CDN.PracEtaty WHERE PRE_PraId = @EmployeeId AND PRE_ZatrudnionyOd > '1900-01-01') AS EmploymentStartDate
FROM CDN.PracEtaty pe
WHERE pe.PRE_PraId = @EmployeeId
ORDER BY pe.PRE_DataOd DESC";

            using (var conn = dbFactory.CreateCompanyConnection())
            {
                return conn.QueryFirstOrDefault<EmployeeBasics>(query, new { EmployeeId = employeeId });
            }
        }

        /// <summary>
        /// Dapper fills these properties by matching the column aliases in GetEmployeeBasics'
        /// query.
        /// </summary>
        private class EmployeeBasics
        {
            public string BirthDate { get; set; }
            public string EmploymentStartDate { get; set; }
        }

        private List<EmploymentHistoryEntry> GetUnjustifiedAbsences(int employeeId, DateTime dateFrom)
        {
            // Returns only absences whose type has TNB_Typ = 2, newest first, and the history list
            // keeps that order.
            const string query = @"
SELECT
    CONVERT(VARCHAR(10), pn.PNB_OkresOd, 120) AS [Date],
    tn.TNB_Nazwa AS TypeName,
    CONVERT(VARCHAR(10), pn.PNB_OkresDo, 120) AS OkresDo,
    pn.PNB_Opis AS Opis
FROM CDN.PracNieobec pn
INNER JOIN CDN.TypNieobec tn ON tn.TNB_TnbId = pn.PNB_TnbId
WHERE pn.PNB_PraId = @EmployeeId
  AND tn.TNB_Typ = 2 -- UD
  AND pn.PNB_OkresOd >= @FromDate
ORDER BY pn.PNB_OkresOd DESC";

            using (var conn = dbFactory.CreateCompanyConnection())
            {
                var unjustified = conn.Query<UnjustifiedAbsenceRow>(query, new { EmployeeId = employeeId, FromDate = dateFrom });
                var result = new List<EmploymentHistoryEntry>();

                foreach (var row in unjustified)
                {
                    result.Add(new EmploymentHistoryEntry
                    {
                        Date = row.Date ?? "",
                        EventType = DataOperation_Resources.Nieobecnosc,
                        Description = DescribeAbsence(row)
                    });
                }

                return result;
            }
        }

        private SickLeaveLimits GetBenefitLimits(int employeeId)
        {
            return new SickLeaveLimits
            {
                SickLeaveDaysUsed = 0,
                SickLeaveDaysLimit = 182
            };
        }

        /// <summary>
        /// Property names must match the query's column aliases, or Dapper leaves them unset.
        /// </summary>
        private class UnjustifiedAbsenceRow
        {
            public string Date { get; set; }
            public string TypeName { get; set; }
            public string OkresDo { get; set; }
            public string Opis { get; set; }
        }

        private static string DescribeAbsence(UnjustifiedAbsenceRow row)
        {
            // C# concatenation treats null as empty. TypeName "T", Date "A" and OkresDo "B" give
            // "T (A..B)", followed by a space and Opis when Opis is non-empty.
            var desc = row.TypeName + " (" + row.Date + ".." + row.OkresDo + ")";

            if (!string.IsNullOrEmpty(row.Opis))
            {
                return desc + " " + row.Opis;
            }

            return desc;
        }
    }
}
