using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Optima.Common.SqlValidator
{
    /// <summary>
    /// Walidator bezpieczeństwa zapytań SQL.
    /// Blokuje operacje zapisu do bazy danych w ograniczonych kontekstach (tylko do odczytu).
    /// </summary>
    /// <remarks>
    /// To jest dodatkowa warstwa zabezpieczeń — parametry odpowiedzialne za bezpieczeństwo po stronie SQL
    /// (uprawnienia użytkownika DB, separacja logiczna) powinny być zawsze pierwszą linią obrony.
    /// </remarks>
    public static class SqlValidator
    {
        /// <summary>
        /// Predefiniowana lista słów kluczowych modyfikujących dane (DDL, DML).
        /// </summary>
        private static readonly IReadOnlyList<string> ForbiddenKeywords = new List<string>
        {
            "INSERT", "UPDATE", "DELETE", "TRUNCATE", "DROP", "CREATE", "ALTER",
            "GRANT", "REVOKE", "EXEC", "EXECUTE", "SP_EXECUTESQL", "MERGE",
            "BACKUP", "RESTORE", "DISABLE", "ENABLE", "RECONFIGURE", "SHUTDOWN",
            "KILL", "DBCC", "BULK"
        };

        // Wyrażenia (?<!\w) i (?!\w) gwarantują dopasowanie wyłącznie do pełnego słowa,
        // zapobiegając blokowaniu np. kolumny "Create_Date"
        private static readonly Regex ForbiddenKeywordsRegex = new Regex(
                @"(?<!\w)(" + string.Join("|", ForbiddenKeywords) + @")(?!\w)",
                RegexOptions.IgnoreCase | RegexOptions.Compiled
            );

        /// <summary>
        /// Waliduje, czy zapytanie SQL nie zawiera zakazanych komend modyfikujących dane (np. DROP, DELETE).
        /// </summary>
        /// <param name="sqlQuery">Zapytanie SQL w postaci tekstu.</param>
        /// <param name="invalidKeyword">Zwrócony tekst wykrytej niedozwolonej frazy.</param>
        /// <returns>Brak zabronionych komend modyfikujących zwraca true.</returns>
        public static bool ValidateSqlQuery(string sqlQuery, out string invalidKeyword)
        {
            // Stays empty whenever the method returns true.
            invalidKeyword = string.Empty;

            // Null, empty and whitespace-only input counts as valid.
            if (string.IsNullOrWhiteSpace(sqlQuery))
            {
                return true;
            }

            // Usuwa komentarze jednoliniowe i blokowe oraz zawartość literałów tekstowych w apostrofach
            string sqlToValidate = RemoveCommentsAndStrings(sqlQuery);

            // Only the first match by position is reported. For "DELETE …; DROP …" the result is
            // DELETE.
            Match match = ForbiddenKeywordsRegex.Match(sqlToValidate);
            if (match.Success)
            {
                // Upper-cased, so "drop" is reported as "DROP".
                invalidKeyword = match.Value.ToUpper();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Usuwa komentarze SQL i zawartość ciągów znaków, aby słowa kluczowe w nich zawarte nie były wykrywane.
        /// </summary>
        /// <param name="sql">Wejściowe źródło zapytania SQL.</param>
        /// <returns>Oczyszczone logicznie zapytanie.</returns>
        private static string RemoveCommentsAndStrings(string sql)
        {
            // Quote characters are kept but the text between them is dropped, so 'DROP' becomes
            // ''.
            StringBuilder sb = new StringBuilder();
            bool insideString = false;

            // "--" inside a quoted literal does not start a comment, because that check requires
            // insideString to be false.
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];

                // Usuwanie komentarzy jednoliniowych (-- ...)
                if (!insideString && c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n' && sql[i] != '\r') i++;
                    i--; // Cofnięcie indeksu, aby znak nowej linii został dołączony w kolejnej iteracji
                    continue;
                }

                // Usuwanie komentarzy blokowych (/* ... */)
                if (!insideString && c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    i += 2;
                    while (i + 1 < sql.Length && !(sql[i] == '*' && sql[i + 1] == '/')) i++;
                    i++; // Ustawienie indeksu na '/', pętla przejdzie za koniec komentarza
                    sb.Append(' ');
                    continue;
                }

                // Początek literału tekstowego
                if (c == '\'' && !insideString)
                {
                    insideString = true;
                    sb.Append(c);
                    continue;
                }
                if (c == '\'' && insideString)
                {
                    // Zdublowany apostrof wewnątrz stringa (escapowany apostrof)
                    if (i + 1 < sql.Length && sql[i + 1] == '\'')
                    {
                        // Both apostrophes are skipped and the literal stays open. For example,
                        // 'it''s DROP' is removed as one literal.
                        i++;
                        continue;
                    }
                    // If a literal is never closed, everything after its opening quote is dropped.
                    insideString = false;
                    sb.Append(c);
                    continue;
                }

                if (!insideString)
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }
    }
}
