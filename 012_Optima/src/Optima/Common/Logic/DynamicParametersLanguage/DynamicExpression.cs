/*
 * Evaluates the small expression language of dynamic parameters with a recursive-descent parser.
 * StripBraces trims the outer braces, and Parse stores the text in _text and _pos. ParseOr then
 * calls down through the AND, NOT, comparison, additive, multiplicative, unary and primary levels,
 * and each level returns a plain object: decimal, string, bool, DateTime or null. Names resolve
 * against DynamicVariables and calls go to CallFunction, while ToNumber, ToText, ToBool and
 * Compare coerce mixed operands. Every call rewrites _text, _pos, DynamicVariables and
 * TemporaryCalculations, so one instance evaluates one expression at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    /// <summary>
    /// Evaluator of the expressions standing between braces in dynamic parameters and printout
    /// texts ("{Today()}", "{eData}", "Cla2DateTime(80000)", conditions such as "{X} > 3 AND 1=1").
    /// Knows literals ('text', numbers), dynamic variables by name, + - * / &amp;, comparisons
    /// (= &lt;&gt; != &lt; &gt; &lt;= &gt;=), AND/OR/NOT, parentheses and the date functions
    /// Today(), Now(), Clock(), Date(y,m,d), DT(y,m,d[,h,mi,s]) and Cla2DateTime(n) (Clarion day
    /// number to DateTime). Written from its callers (DynamicExpressionManager, Wydruk.DynamicParametersAndDevice,
    /// the Crystal engines, the parameter wizards).
    /// </summary>
    public class DynamicExpression
    {
        /// <summary>
        /// May be null; SystemCurrencySymbol and PobierzZmKonfig then return an empty string
        /// without touching the database or the configuration.
        /// </summary>
        private readonly ILogin _login;
        /// <summary>
        /// Expression used by Evaluate(bool); only the three-argument constructor sets it.
        /// </summary>
        private readonly string _src;

        /// <summary>
        /// _text and _pos are the parser's cursor: Parse resets them, and every Parse*, Take and
        /// Peek method reads and advances them in place.
        /// </summary>
        private string _text;
        private int _pos;

        public DynamicExpression(ILogin login)
        {
            _login = login;
            // Starts with an empty dictionary so a name lookup has entries to search; a null
            // dictionary assigned later makes every name unknown.
            DynamicVariables = new Dictionary<string, DynamicVariable>();
        }

        public DynamicExpression(ILogin login, string src, IDictionary<string, DynamicVariable> dynamicVariables)
        {
            _login = login;
            _src = src;
            DynamicVariables = dynamicVariables ?? new Dictionary<string, DynamicVariable>();
        }

        /// <summary>Variables the expression's names are looked up in.</summary>
        public IDictionary<string, DynamicVariable> DynamicVariables { get; set; }

        /// <summary>The text being evaluated when the last evaluation stopped.</summary>
        public string TemporaryCalculations { get; private set; }

        /// <summary>System currency: the first three characters of company setting 3.</summary>
        public string SystemCurrencySymbol
        {
            get
            {
                if (_login == null)
                    return string.Empty;
                // The read connection is borrowed from the login and handed back in the finally
                // block, so it goes back even when the query throws.
                ADODB.Connection connection = _login.GetConnection((int)enumConnection.conRead);
                try
                {
                    object affected;
                    ADODB.Recordset rs = ((ADODB._Connection)connection).Execute(
                        "SELECT SUBSTRING(Fir_Wartosc,1,3) FROM cdn.Firma WHERE Fir_Numer = 3", out affected);
                    // A missing, closed or empty recordset gives an empty string, which Trim below
                    // leaves empty.
                    string value = rs == null || rs.State == 0 || rs.EOF ? string.Empty : Convert.ToString(rs.Fields[0].Value);
                    if (rs != null && rs.State != 0)
                        rs.Close();
                    return value.Trim();
                }
                finally
                {
                    _login.PushBackConnection(connection, (int)enumConnection.conRead);
                }
            }
        }

        /// <summary>
        /// Value of a configuration variable (a key of the program's configuration) read like ConfigAccess reads it:
        /// through the login's CDNKonfig.Konfiguracja object; an empty string without a login or name, or when the key
        /// has no value.
        /// </summary>
        public object PobierzZmKonfig(string nazwa)
        {
            if (_login == null || string.IsNullOrEmpty(nazwa))
                return string.Empty;
            // A new configuration object is created through the login on every call; nothing is
            // cached.
            CDNKONFIGLib.IKonfiguracja konfiguracja = (CDNKONFIGLib.IKonfiguracja)_login.CreateObject("CDNKonfig.Konfiguracja");
            // The name is trimmed before lookup, and a null value becomes an empty string, so
            // callers never get null.
            return konfiguracja.get_Value(nazwa.Trim()) ?? string.Empty;
        }

        /// <summary>Evaluates the expression given to the constructor.</summary>
        public object Evaluate(bool forFileName)
        {
            return Evaluate(_src, DynamicVariables, forFileName);
        }

        public object Evaluate(string expression, IDictionary<string, DynamicVariable> variables, bool forFileName)
        {
            bool evaluated;
            // With forFileName true the inner call reports a failure through evaluated, and this
            // overload turns it into an InvalidOperationException carrying the error text from
            // TemporaryCalculations. With forFileName false the original exception propagates from
            // the inner call.
            object result = Evaluate(expression, variables, forFileName, out evaluated);
            if (!evaluated)
                throw new InvalidOperationException(TemporaryCalculations);
            return result;
        }

        /// <summary>
        /// Evaluates <paramref name="expression"/>. In file-name mode an expression that does not
        /// evaluate gives null with <paramref name="evaluated"/> false instead of an error.
        /// </summary>
        public object Evaluate(string expression, IDictionary<string, DynamicVariable> variables, bool forFileName, out bool evaluated)
        {
            // A non-null dictionary replaces DynamicVariables for this and later evaluations; null
            // keeps the current one.
            if (variables != null)
                DynamicVariables = variables;
            // Recorded before parsing so it names the expression if parsing throws; in file-name
            // mode it is then overwritten with the exception message.
            TemporaryCalculations = expression;
            try
            {
                object result = Parse(StripBraces(expression));
                evaluated = true;
                return result;
            }
            catch (Exception ex)
            {
                if (!forFileName)
                    throw;
                TemporaryCalculations = ex.Message;
                evaluated = false;
                return null;
            }
        }

        public bool EvaluateCondition(string condition)
        {
            // Unlike Evaluate, errors always propagate here. The result goes through ToBool, so 2
            // counts as true and '0' as false.
            TemporaryCalculations = condition;
            return ToBool(Parse(StripBraces(condition)));
        }

        /// <summary>Removes white space standing outside quoted text.</summary>
        public string UsunBialeZnaki(string text)
        {
            if (text == null)
                return null;
            // quote holds the open quote character, or '\0' outside quotes, and only the same
            // character closes it. So "x = 'a b'" becomes "x='a b'", and a doubled '' closes and
            // reopens the quote with its content intact.
            StringBuilder sb = new StringBuilder(text.Length);
            char quote = '\0';
            foreach (char c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                    sb.Append(c);
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                    sb.Append(c);
                }
                else if (!char.IsWhiteSpace(c))
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Clarion day number of a date.</summary>
        public int ClarionDateInt(DateTime date)
        {
            // .Date drops the time part before conversion, so any time of the same day gives the
            // same number.
            return date.Date.ToClarionInt();
        }

        private static string StripBraces(string expression)
        {
            // Null becomes empty. Outer braces are peeled pair by pair with trimming, so "{
            // {Today()} }" becomes "Today()".
            string s = (expression ?? string.Empty).Trim();
            while (s.Length >= 2 && s[0] == '{' && s[s.Length - 1] == '}')
                s = s.Substring(1, s.Length - 2).Trim();
            return s;
        }

        #region parser

        private object Parse(string text)
        {
            _text = text;
            _pos = 0;
            // ParseOr is the lowest precedence level. After it returns, anything left except white
            // space means the text was not one complete expression, so "1 2" fails at '2'.
            object value = ParseOr();
            SkipSpaces();
            if (_pos < _text.Length)
                throw Error("unexpected '" + _text.Substring(_pos) + "'");
            return value;
        }

        private Exception Error(string what)
        {
            // All parse errors are FormatException carrying the whole text, and file-name mode
            // stores that message in TemporaryCalculations.
            return new FormatException(string.Format("Expression '{0}': {1}", _text, what));
        }

        private void SkipSpaces()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
                _pos++;
        }

        private bool TakeWord(string word)
        {
            SkipSpaces();
            // Keywords match case-insensitively and only as whole words: the character after them
            // must not be a letter, digit or underscore. So ORDER is read as a name, not as OR
            // followed by DER, and _pos moves only on a match.
            if (string.Compare(_text, _pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            int end = _pos + word.Length;
            if (end < _text.Length && (char.IsLetterOrDigit(_text[end]) || _text[end] == '_'))
                return false;
            _pos = end;
            return true;
        }

        private bool Take(string symbol)
        {
            SkipSpaces();
            // Symbols match ordinally with no word check; a failed match moves _pos past the
            // skipped white space only.
            if (string.CompareOrdinal(_text, _pos, symbol, 0, symbol.Length) != 0)
                return false;
            _pos += symbol.Length;
            return true;
        }

        private object ParseOr()
        {
            object left = ParseAnd();
            // Both operands are always parsed and evaluated, so an error on the right, such as an
            // unknown name, surfaces even when the left side already decides the result.
            while (TakeWord("OR") || Take("||"))
            {
                object right = ParseAnd();
                // Operands convert through ToBool and the result is a bool, so 'a' OR 0 fails in
                // ToNumber with FormatException.
                left = ToBool(left) || ToBool(right);
            }
            return left;
        }

        private object ParseAnd()
        {
            object left = ParseNot();
            while (TakeWord("AND") || Take("&&"))
            {
                object right = ParseNot();
                left = ToBool(left) && ToBool(right);
            }
            return left;
        }

        private object ParseNot()
        {
            // '!' counts as NOT only when '=' does not follow it, which leaves '!=' to
            // ParseComparison. NOT recurses, so NOT NOT x works, and NOT binds looser than
            // comparisons: NOT a = b negates the comparison.
            if (TakeWord("NOT") || (Peek('!') && !PeekAt(1, '=') && Take("!")))
                return !ToBool(ParseNot());
            return ParseComparison();
        }

        private bool Peek(char c)
        {
            SkipSpaces();
            return _pos < _text.Length && _text[_pos] == c;
        }

        private bool PeekAt(int offset, char c)
        {
            // Reads at _pos plus offset without skipping white space; Peek has just skipped it, so
            // offset 1 is the character right after '!'.
            return _pos + offset < _text.Length && _text[_pos + offset] == c;
        }

        private object ParseComparison()
        {
            object left = ParseAdditive();
            // Two-character operators come before their one-character prefixes, so "<=" is not
            // read as "<" followed by "=value", and "==" is not read as "=" twice.
            string[] operators = { "<>", "!=", "<=", ">=", "==", "=", "<", ">" };
            foreach (string op in operators)
            {
                if (!Take(op))
                    continue;
                // Only one comparison is read per level, because the method returns after the
                // first operator; a <= b <= c therefore needs parentheses. Compare decides the
                // ordering for mixed types.
                int c = Compare(left, ParseAdditive());
                switch (op)
                {
                    case "<>":
                    case "!=": return c != 0;
                    case "<=": return c <= 0;
                    case ">=": return c >= 0;
                    case "<": return c < 0;
                    case ">": return c > 0;
                    default: return c == 0;
                }
            }
            return left;
        }

        private object ParseAdditive()
        {
            object left = ParseMultiplicative();
            while (true)
            {
                // '&' always joins text, and decimals print in invariant culture, so 1.5 & 'x'
                // gives "1.5x".
                if (Take("&"))
                    left = ToText(left) + ToText(ParseMultiplicative());
                else if (Take("+"))
                {
                    object right = ParseMultiplicative();
                    // '+' joins text when either side is a string, so 'Nr ' + 5 gives "Nr 5". A
                    // DateTime on the left gets the right side added as days, so Today() + 7 is a
                    // week later. Otherwise both sides add as decimals, with null counting as 0.
                    if (left is string || right is string)
                        left = ToText(left) + ToText(right);
                    else if (left is DateTime)
                        left = ((DateTime)left).AddDays((double)ToNumber(right));
                    else
                        left = ToNumber(left) + ToNumber(right);
                }
                else if (Take("-"))
                {
                    object right = ParseMultiplicative();
                    // Date minus date gives the difference in days as a decimal, fractions
                    // included; date minus a number goes back that many days.
                    if (left is DateTime && right is DateTime)
                        left = (decimal)((DateTime)left - (DateTime)right).TotalDays;
                    else if (left is DateTime)
                        left = ((DateTime)left).AddDays(-(double)ToNumber(right));
                    else
                        left = ToNumber(left) - ToNumber(right);
                }
                else
                    return left;
            }
        }

        private object ParseMultiplicative()
        {
            object left = ParseUnary();
            while (true)
            {
                // Arithmetic is in decimal; a zero divisor throws DivideByZeroException.
                if (Take("*"))
                    left = ToNumber(left) * ToNumber(ParseUnary());
                else if (Take("/"))
                    left = ToNumber(left) / ToNumber(ParseUnary());
                else
                    return left;
            }
        }

        private object ParseUnary()
        {
            // Unary signs recurse, so --5 gives 5. The operand is forced to a number, so -Today()
            // gives the negated day number from ToNumber.
            if (Take("-"))
                return -ToNumber(ParseUnary());
            if (Take("+"))
                return ToNumber(ParseUnary());
            return ParsePrimary();
        }

        private object ParsePrimary()
        {
            SkipSpaces();
            if (_pos >= _text.Length)
                throw Error("value missing");
            char c = _text[_pos];
            // '{' opens a group like '(' but must be closed by '}', so a braced reference such as
            // {X} can stand inside a larger expression.
            if (c == '(' || c == '{')
            {
                _pos++;
                object inner = ParseOr();
                if (!Take(c == '(' ? ")" : "}"))
                    throw Error("missing closing bracket");
                return inner;
            }
            if (c == '\'' || c == '"')
                return ParseText(c);
            // A leading '.' also starts a number, so .5 reads as 0.5.
            if (char.IsDigit(c) || c == '.')
                return ParseNumber();
            // After the first character a name may also hold digits and '.'. A '(' after the name
            // makes it a function call, with white space allowed before it since Take skips
            // spaces; otherwise it is a variable.
            if (char.IsLetter(c) || c == '_' || c == '@')
            {
                int start = _pos;
                while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_' || _text[_pos] == '@' || _text[_pos] == '.'))
                    _pos++;
                string name = _text.Substring(start, _pos - start);
                if (Take("("))
                    return CallFunction(name, ParseArguments());
                return Variable(name);
            }
            throw Error("unexpected '" + c + "'");
        }

        private string ParseText(char quote)
        {
            StringBuilder sb = new StringBuilder();
            // Skips the opening quote. A doubled quote stands for one quote character, so 'it''s'
            // gives it's, and the text ends at the first single closing quote.
            _pos++;
            while (true)
            {
                if (_pos >= _text.Length)
                    throw Error("missing closing quote");
                char c = _text[_pos++];
                if (c == quote)
                {
                    if (_pos < _text.Length && _text[_pos] == quote)
                    {
                        sb.Append(quote);
                        _pos++;
                        continue;
                    }
                    return sb.ToString();
                }
                sb.Append(c);
            }
        }

        private decimal ParseNumber()
        {
            int start = _pos;
            while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
                _pos++;
            // Only digits and dots are consumed, so a second dot makes decimal.Parse throw
            // FormatException; exponents and thousands separators are not accepted.
            return decimal.Parse(_text.Substring(start, _pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        private List<object> ParseArguments()
        {
            List<object> args = new List<object>();
            // An empty list for f(). Otherwise the arguments are comma-separated full expressions
            // read at OR level, so they may hold comparisons or calls.
            if (Take(")"))
                return args;
            do
            {
                args.Add(ParseOr());
            }
            while (Take(","));
            if (!Take(")"))
                throw Error("missing ')'");
            return args;
        }

        private object Variable(string name)
        {
            IDictionary<string, DynamicVariable> variables = DynamicVariables;
            DynamicVariable variable = null;
            // Lookup tries the exact key, then the key in upper case, then a case-insensitive scan
            // of all entries, so edata finds an entry stored as eData. A null dictionary leaves
            // variable null and gives the unknown-name error.
            if (variables != null && !variables.TryGetValue(name, out variable) && !variables.TryGetValue(name.ToUpperInvariant(), out variable))
            {
                foreach (KeyValuePair<string, DynamicVariable> pair in variables)
                {
                    if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase))
                    {
                        variable = pair.Value;
                        break;
                    }
                }
            }
            if (variable == null)
                throw Error("unknown name '" + name + "'");
            object value = variable.Value;
            // DBNull becomes null, which ToNumber treats as 0 and ToText as an empty string.
            if (value is DBNull)
                return null;
            // Date-typed variables give their DateTimeValue instead of Value. Other integral and
            // floating values become decimal, so all arithmetic stays in one numeric type.
            if (variable.ValueType == DynamicVariableValueType.Date)
                return variable.DateTimeValue;
            if (value is int || value is long || value is short || value is double || value is float || value is byte)
                return Convert.ToDecimal(value);
            return value;
        }

        private object CallFunction(string name, List<object> args)
        {
            // Function names match case-insensitively. Today() has no time part, while Now() and
            // Clock() both give the current date and time; arguments passed to these three are
            // ignored.
            switch (name.ToUpperInvariant())
            {
                case "TODAY":
                    return DateTime.Today;
                case "NOW":
                case "CLOCK":
                    return DateTime.Now;
                case "DATE":
                case "DT":
                    if (args.Count < 3)
                        throw Error(name + "() needs year, month and day");
                    // The decimal casts truncate the arguments to int. Hours, minutes and seconds
                    // are added afterwards, so an hour argument of 25 rolls into the next day. An
                    // invalid year, month or day throws ArgumentOutOfRangeException from the
                    // DateTime constructor.
                    DateTime date = new DateTime((int)ToNumber(args[0]), (int)ToNumber(args[1]), (int)ToNumber(args[2]));
                    if (args.Count > 3)
                        date = date.AddHours((double)ToNumber(args[3]));
                    if (args.Count > 4)
                        date = date.AddMinutes((double)ToNumber(args[4]));
                    if (args.Count > 5)
                        date = date.AddSeconds((double)ToNumber(args[5]));
                    return date;
                case "CLA2DATETIME":
                    if (args.Count != 1)
                        throw Error("Cla2DateTime() needs one argument");
                    return ClarionToDateTime(args[0]);
                default:
                    throw Error("unknown function '" + name + "'");
            }
        }

        #endregion

        private DateTime ClarionToDateTime(object value)
        {
            // A DateTime passes through, and text that is not a number parses as a date in the
            // current culture. Anything else, numeric text included, is a day count added to
            // DefaultClarionDate, so ToNumber of the result of Cla2DateTime(n) gives back n.
            if (value is DateTime)
                return (DateTime)value;
            string text = value as string;
            decimal number;
            if (text != null && !decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                return DateTime.Parse(text, CultureInfo.CurrentCulture);
            return DateTimeExtensions.DefaultClarionDate.AddDays((double)ToNumber(value));
        }

        private static decimal ToNumber(object value)
        {
            if (value == null)
                return 0m;
            if (value is bool)
                return (bool)value ? 1m : 0m;
            // Dates become days since DefaultClarionDate, the inverse of Cla2DateTime; this is
            // what lets Compare and arithmetic mix dates and numbers.
            if (value is DateTime)
                return (decimal)((DateTime)value - DateTimeExtensions.DefaultClarionDate).TotalDays;
            string text = value as string;
            if (text != null)
            {
                decimal d;
                // Invariant culture is tried first, so "1.5" always reads as 1.5; the current
                // culture is the fallback for text the invariant rules reject.
                if (decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d)
                    || decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out d))
                    return d;
                throw new FormatException("'" + text + "' is not a number");
            }
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        private static string ToText(object value)
        {
            if (value is decimal)
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            // Other values use the current culture, so a DateTime prints in the user's format and
            // null gives an empty string.
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static bool ToBool(object value)
        {
            if (value is bool)
                return (bool)value;
            string text = value as string;
            if (text != null)
            {
                bool b;
                // Text such as "True" or "false" parses as a bool. Any other value is true when
                // its number is not zero, so null and "0" are false and unreadable text throws
                // FormatException.
                if (bool.TryParse(text, out b))
                    return b;
            }
            return ToNumber(value) != 0m;
        }

        private static int Compare(object left, object right)
        {
            // The rules apply in order. Any DateTime compares by day number, two strings compare
            // case-insensitively in the current culture, and a bool on either side compares as
            // bools with false first. Then numbers compare when both convert, and otherwise the
            // text forms do. So '10' = 10 is true numerically, but '10' < '9' is true because two
            // strings compare as text.
            if (left is DateTime || right is DateTime)
                return ToNumber(left).CompareTo(ToNumber(right));
            if (left is string && right is string)
                return string.Compare((string)left, (string)right, StringComparison.CurrentCultureIgnoreCase);
            if (left is bool || right is bool)
                return ToBool(left).CompareTo(ToBool(right));
            decimal l, r;
            if (TryNumber(left, out l) && TryNumber(right, out r))
                return l.CompareTo(r);
            return string.Compare(ToText(left), ToText(right), StringComparison.CurrentCultureIgnoreCase);
        }

        private static bool TryNumber(object value, out decimal number)
        {
            // Only FormatException means not a number; other errors from ToNumber, such as
            // InvalidCastException from Convert.ToDecimal, still propagate.
            try
            {
                number = ToNumber(value);
                return true;
            }
            catch (FormatException)
            {
                number = 0m;
                return false;
            }
        }
    }
}
