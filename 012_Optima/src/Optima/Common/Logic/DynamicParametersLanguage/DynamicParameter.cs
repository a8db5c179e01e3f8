/*
 * Models one dynamic parameter. ParseSource reads its declaration text into properties, MakeSource
 * writes the properties back as declaration text, and the registry methods store and restore the
 * chosen value per user. Parsing strips the @PAR/PAR@ frame and hands the part between ?@ and @?
 * to ParseDefinition, which calls ParseFormat to set the control and value types before
 * SetValueFromText reads the default. The text after @? goes to ParseOptions. The text helpers
 * search and split only outside apostrophe quotes and brackets, so separators inside quoted text
 * or nested arguments are left alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Microsoft.Win32;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    /// <summary>
    /// Parametr dynamiczny zadeklarowany w tekście wyrażenia (analizy, wydruku, filtra):
    /// "@PAR ?@[H]Format[(argumenty)]|Nazwa|Etykieta:Wartość@? OPCJA(...) ... PAR@".
    /// Format to obraz pola (S255 tekst, n-14.4 liczba, D17 data, T czas, X znacznik,
    /// Fs255(File|Dir, Open|Save, 'filtr', rozszerzenie) plik/katalog), H na początku ukrywa
    /// parametr; argumenty w postaci "(zrodlo|PROCEDURA(...))" opisują listę wyboru.
    /// Specjalne deklaracje: "?@EOL" (koniec wiersza) i "?@ABC('tekst')" (etykieta).
    /// Opcje po "@?": MSG, TIP (TIP(=MSG) powtarza MSG), HIDE, DISABLE, UPPER, VALID, FORMAT
    /// (wyrażenia), MIN, MAX, STEP (zakres wartości) i REG (wartość czytana z rejestru).
    /// </summary>
    [Serializable]
    public class DynamicParameter : INotifyPropertyChanged
    {
        /// <summary>
        /// Every registry key used here lies under this path in HKEY_CURRENT_USER.
        /// </summary>
        private const string RegistryRoot = @"SOFTWARE\CDN\CDN Opt!ma\ParametryDynamiczne";

        /// <summary>
        /// The variable dictionary and checked IDs are left out of serialization, so a deserialized
        /// parameter has them null until they are set again.
        /// </summary>
        [NonSerialized]
        private IDictionary<string, DynamicVariable> _dynamicVariables;
        [NonSerialized]
        private IList<object> _checkedIDs;

        private string _name;
        private object _value;
        private bool _hidden;
        private bool _disabled;
        /// <summary>
        /// Starts empty so DropItems is not null unless a caller assigns null.
        /// </summary>
        private IDictionary<object, string> _dropItems = new Dictionary<object, string>();

        public DynamicParameter()
        {
            // Declaration strings start empty and ValidationResult starts true, so a parameter
            // that was never validated counts as valid.
            Format = string.Empty;
            Prompt = string.Empty;
            ValueExpression = string.Empty;
            Options = new Dictionary<string, object>();
            ValidationResult = true;
        }

        public DynamicParameter(string source) : this(source, null, null)
        {
        }

        /// <summary>Parametr o podanej nazwie i wartości, bez deklaracji (np. CDN_PrzerwijZapis ustawiany przez skrypt).</summary>
        public DynamicParameter(string name, object value) : this()
        {
            Name = name;
            Value = value;
        }

        public DynamicParameter(string source, IDictionary<string, DynamicVariable> dynamicVariables, IList<object> checkedIDs) : this()
        {
            // Source must be set before ParseSource, which reads it; the variables and checked IDs
            // are only stored here.
            _dynamicVariables = dynamicVariables;
            _checkedIDs = checkedIDs;
            Source = source;
            ParseSource();
        }

        /// <summary>
        /// Subscribers are not serialized with the parameter.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Deklaracja

        /// <summary>Tekst deklaracji, z którego parametr powstał (ParseSource go czyta, MakeSource tworzy).</summary>
        public string Source { get; set; }

        /// <summary>Nazwa wielkimi literami (klucz w słownikach parametrów).</summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // OrgName keeps the spelling as given, and MakeSource writes it back. Name is
                // upper-cased in the current culture, so Kwota is stored as KWOTA.
                OrgName = value;
                _name = value == null ? null : value.ToUpper();
            }
        }

        /// <summary>Nazwa tak, jak ją zapisano w deklaracji.</summary>
        public string OrgName { get; private set; }

        /// <summary>
        /// Identyfikator parametru; filtr pyta użytkownika o parametry, których ID to "x" (deklaracja go nie niesie:
        /// ustawia go ten, kto oznacza parametr jako czekający na wartość).
        /// </summary>
        public string ID { get; set; }

        /// <summary>Etykieta pola ('&amp;' wskazuje klawisz skrótu).</summary>
        public string Prompt { get; set; }

        /// <summary>Etykieta bez znaku klawisza skrótu.</summary>
        public string DisplayPrompt
        {
            // Every '&' is removed, so "&Kod" is shown as "Kod".
            get { return (Prompt ?? string.Empty).Replace("&", string.Empty); }
        }

        /// <summary>Obraz pola, np. S255, n-14.4, D17.</summary>
        public string Format { get; set; }

        /// <summary>Tekst w nawiasach za obrazem pola (argumenty okna pliku/katalogu).</summary>
        public string FormatArguments { get; set; }

        public DynamicParameterControlType ControlType { get; set; }

        public DynamicParameterValueType ValueType { get; set; }

        /// <summary>Nazwa typu (obraz pola bez rozmiaru, np. S, n, D).</summary>
        public string Type
        {
            // Gives the first character of Format with its case kept, so n-14.4 gives "n"; an
            // empty Format gives an empty string.
            get { return string.IsNullOrEmpty(Format) ? string.Empty : Format.Substring(0, 1); }
        }

        public int Size { get; set; }

        public int DecimalPrecision { get; set; }

        public bool CanBeNegative { get; set; }

        public DynamicParameterLookup Lookup { get; set; }

        public DynamicParameterFileDirDialogMode FileDirDialogMode { get; set; }

        public string FileDirFilters { get; set; }

        public string FileDirDefaultExt { get; set; }

        /// <summary>Pozycje opcji (etykieta, wartość).</summary>
        public IDictionary<string, object> Options { get; set; }

        /// <summary>Pozycje listy rozwijanej (wartość, etykieta).</summary>
        public IDictionary<object, string> DropItems
        {
            get { return _dropItems; }
            set
            {
                // Assigning a new dictionary raises PropertyChanged; changing entries inside the
                // current dictionary does not.
                _dropItems = value;
                OnPropertyChanged("DropItems");
            }
        }

        public string SQLQuery { get; set; }

        public string Msg { get; set; }

        public string Tip { get; set; }

        public string HideExpression { get; set; }

        public string DisableExpression { get; set; }

        public string UpperCaseExpression { get; set; }

        public string ValidationExpression { get; set; }

        public string ValidationErrorMessage { get; set; }

        public string FormatExpression { get; set; }

        /// <summary>
        /// These flags test for null, so an option written with empty parentheses, such as HIDE(),
        /// still counts as present.
        /// </summary>
        public bool HasHIDEExpression { get { return HideExpression != null; } }

        public bool HasDISABLEExpression { get { return DisableExpression != null; } }

        public bool HasUPPERExpression { get { return UpperCaseExpression != null; } }

        public bool HasValueRange { get; set; }

        public decimal ValueRangeMin { get; set; }

        public decimal ValueRangeMax { get; set; }

        public decimal ValueStep { get; set; }

        /// <summary>Czy wartość parametru jest pamiętana w rejestrze (opcja REG).</summary>
        public bool ValueReadFromRegistry { get; set; }

        #endregion

        #region Wartość

        /// <summary>Wyrażenie (lub stała) po dwukropku deklaracji.</summary>
        public string ValueExpression { get; set; }

        /// <summary>Wartość domyślna to wyrażenie ({...}) albo odwołanie do innego parametru (??).</summary>
        public bool ValueExpressionContainsParametersCalls
        {
            get
            {
                // True when the value part holds '{' or '??' outside apostrophes and brackets. A
                // quoted constant such as '{x}' does not count.
                return !string.IsNullOrEmpty(ValueExpression) &&
                       (IndexOutside(ValueExpression, "{", 0) >= 0 || IndexOutside(ValueExpression, "??", 0) >= 0);
            }
        }

        public object Value
        {
            get { return _value; }
            set
            {
                // Only this setter raises PropertyChanged. BooleanValue, DateTimeValue and the
                // complex ID and code are separate properties that SetValueFromText sets alongside
                // Value.
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public object DefaultValue { get; set; }

        public bool BooleanValue { get; set; }

        public DateTime DateTimeValue { get; set; }

        public int ComplexValueID { get; set; }

        public string ComplexValueCode { get; set; }

        public bool ValueSetByInheritance { get; set; }

        public bool ValueReadFromRegistrySet { get; set; }

        public bool ValidationResult { get; set; }

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; OnPropertyChanged("Hidden"); }
        }

        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; OnPropertyChanged("Disabled"); }
        }

        public bool UpperCase { get; set; }

        /// <summary>Wartość do pokazania: kod dla wartości złożonej, inaczej tekst wartości.</summary>
        public string DisplayValue
        {
            get
            {
                // Complex values show the code, not the ID, and booleans show "1" or "0" from
                // BooleanValue whatever Value holds. Other values use invariant culture, so a
                // decimal 2.5 shows as "2.5" and null as an empty string.
                switch (ValueType)
                {
                    case DynamicParameterValueType.Complex:
                        return ComplexValueCode;
                    case DynamicParameterValueType.Boolean:
                        return BooleanValue ? "1" : "0";
                    default:
                        return Convert.ToString(_value, CultureInfo.InvariantCulture);
                }
            }
        }

        public IDictionary<string, DynamicVariable> DynamicVariables
        {
            get { return _dynamicVariables; }
            set { _dynamicVariables = value; }
        }

        public IList<object> CheckedIDs
        {
            get { return _checkedIDs; }
            set { _checkedIDs = value; }
        }

        #endregion

        #region Parsowanie

        /// <summary>Odczytuje deklarację z Source.</summary>
        public void ParseSource()
        {
            string body = (Source ?? string.Empty).Trim();
            // The @PAR and PAR@ markers are matched case-sensitively and are optional, so a bare
            // "S20|KOD|Kod:" also parses.
            if (body.StartsWith("@PAR", StringComparison.Ordinal))
                body = body.Substring(4);
            if (body.EndsWith("PAR@", StringComparison.Ordinal))
                body = body.Substring(0, body.Length - 4);
            body = body.Trim();

            string definition = body;
            string options = string.Empty;
            // ?@ is searched only outside quotes and brackets, and @? only after it, so the same
            // characters inside a quoted prompt do not split the text. Without ?@ the whole body
            // is the definition, and without @? there are no options.
            int start = IndexOutside(body, "?@", 0);
            if (start >= 0)
            {
                int end = IndexOutside(body, "@?", start + 2);
                if (end >= 0)
                {
                    definition = body.Substring(start + 2, end - start - 2);
                    options = body.Substring(end + 2);
                }
                else
                {
                    definition = body.Substring(start + 2);
                }
            }

            ParseDefinition(definition.Trim());
            ParseOptions(options);
        }

        private void ParseDefinition(string definition)
        {
            // EOL and ABC(...) are special declarations with no value. They return before the
            // field parsing and leave Format empty.
            if (string.Equals(definition, "EOL", StringComparison.OrdinalIgnoreCase))
            {
                Name = "EOL";
                ControlType = DynamicParameterControlType.EOL;
                ValueType = DynamicParameterValueType.None;
                return;
            }

            if (definition.StartsWith("ABC(", StringComparison.OrdinalIgnoreCase))
            {
                Name = "ABC";
                ControlType = DynamicParameterControlType.Label;
                ValueType = DynamicParameterValueType.None;
                // Index 3 is the '(' after ABC. The label runs to its matching ')' and is
                // unquoted, so ABC('Range') gives the prompt Range.
                Prompt = Unquote(InsideParentheses(definition, 3));
                return;
            }

            // Fields split on '|' outside quotes and brackets, so lookup arguments such as (a|b)
            // stay in the format field. "n-14.4|KWOTA|&Kwota:0" gives Format n-14.4, Name KWOTA,
            // Prompt &Kwota and ValueExpression 0.
            List<string> parts = SplitOutside(definition, '|');
            // ParseFormat must run first, because SetValueFromText below picks its conversion from
            // the ValueType it sets.
            ParseFormat(parts.Count > 0 ? parts[0].Trim() : string.Empty);
            Name = parts.Count > 1 ? parts[1].Trim() : string.Empty;

            // Any further fields are joined back with '|', so a bare '|' in the prompt or value is
            // kept.
            string promptAndValue = parts.Count > 2 ? string.Join("|", parts.GetRange(2, parts.Count - 2).ToArray()) : string.Empty;
            // The first ':' outside quotes and brackets ends the prompt; a prompt with no ':' gets
            // an empty value expression.
            int colon = IndexOutside(promptAndValue, ":", 0);
            if (colon >= 0)
            {
                Prompt = promptAndValue.Substring(0, colon);
                ValueExpression = promptAndValue.Substring(colon + 1).Trim();
            }
            else
            {
                Prompt = promptAndValue;
                ValueExpression = string.Empty;
            }

            // A value that holds an expression or refers to another parameter is left for later
            // evaluation, so Value, and with it DefaultValue, are not set here.
            if (!ValueExpressionContainsParametersCalls)
                SetValueFromText(ValueExpression);
            // DefaultValue keeps the value read from the declaration, before a registry read or
            // user input changes Value.
            DefaultValue = Value;
        }

        private void ParseFormat(string spec)
        {
            string args = null;
            // The format arguments are the text inside the first '(' outside quotes; the format
            // itself is what stands before it.
            int open = IndexOutside(spec, "(", 0);
            if (open >= 0)
            {
                args = InsideParentheses(spec, open);
                spec = spec.Substring(0, open).Trim();
            }

            // "H" przed obrazem pola ukrywa parametr (np. HS255)
            if (spec.Length > 1 && (spec[0] == 'H' || spec[0] == 'h') && char.IsLetter(spec[1]))
            {
                // An 'H' counts only when another letter follows, so a one-letter format "H" is
                // read as a text type, not as hiding.
                Hidden = true;
                spec = spec.Substring(1);
            }
            Format = spec;
            FormatArguments = args;
            // An empty format gives a plain text box.
            if (spec.Length == 0)
            {
                ControlType = DynamicParameterControlType.TextBox;
                ValueType = DynamicParameterValueType.Text;
                return;
            }

            // Everything after the type letter is the size part; the letter is upper-cased, so n
            // and N mean the same.
            string size = spec.Substring(1);
            switch (char.ToUpperInvariant(spec[0]))
            {
                case 'N':
                    // A '-' anywhere in the size allows negatives, and '_' is ignored. n-14.4
                    // gives size 14, 4 decimals and DecimalNumber, while n10 gives size 10 and
                    // IntegerNumber; unreadable numbers give 0 through ParseInt.
                    CanBeNegative = size.IndexOf('-') >= 0;
                    string digits = size.Replace("-", string.Empty).Replace("_", string.Empty);
                    int dot = digits.IndexOf('.');
                    Size = ParseInt(dot >= 0 ? digits.Substring(0, dot) : digits);
                    DecimalPrecision = dot >= 0 ? ParseInt(digits.Substring(dot + 1)) : 0;
                    ValueType = DecimalPrecision > 0 ? DynamicParameterValueType.DecimalNumber : DynamicParameterValueType.IntegerNumber;
                    ControlType = DynamicParameterControlType.Spin;
                    break;
                case 'D':
                    Size = ParseInt(size);
                    ValueType = DynamicParameterValueType.Date;
                    ControlType = DynamicParameterControlType.Date;
                    break;
                case 'T':
                    Size = ParseInt(size);
                    ValueType = DynamicParameterValueType.Time;
                    ControlType = DynamicParameterControlType.Time;
                    break;
                case 'X':
                    ValueType = DynamicParameterValueType.Boolean;
                    ControlType = DynamicParameterControlType.CheckBox;
                    break;
                case 'F':
                    // Leading 's' letters are dropped from the size, so Fs255 gives size 255; the
                    // control type comes from the arguments.
                    Size = ParseInt(size.TrimStart('s', 'S'));
                    ValueType = DynamicParameterValueType.Text;
                    ParseFileDirArguments(args);
                    break;
                default:
                    // Any other letter, S included, is text in a text box.
                    Size = ParseInt(size);
                    ValueType = DynamicParameterValueType.Text;
                    ControlType = DynamicParameterControlType.TextBox;
                    break;
            }

            // argumenty "(zrodlo|PROCEDURA(...))" przy polu tekstowym lub liczbowym opisują listę wyboru
            if (args != null && ControlType != DynamicParameterControlType.FileDialog && ControlType != DynamicParameterControlType.DirDialog
                && IndexOutside(args, "|", 0) >= 0)
            {
                // Only arguments with a '|' outside quotes and brackets describe a list, and never
                // for file or directory fields. Text parameters become LookupText and all others
                // LookupNum. The value type turns Complex, so the default is then read as
                // "id|code".
                Lookup = new DynamicParameterLookup("(" + args + ")");
                ControlType = ValueType == DynamicParameterValueType.Text ? DynamicParameterControlType.LookupText : DynamicParameterControlType.LookupNum;
                ValueType = DynamicParameterValueType.Complex;
            }
        }

        private void ParseFileDirArguments(string args)
        {
            // Arguments are comma-separated outside quotes and brackets, as in (Dir, Save,
            // '*.txt', txt). Missing entries give a file dialog with mode None and an empty filter
            // and extension, and any kind other than Dir means a file dialog.
            List<string> a = args == null ? new List<string>() : SplitOutside(args, ',');
            string kind = a.Count > 0 ? a[0].Trim() : "File";
            ControlType = string.Equals(kind, "Dir", StringComparison.OrdinalIgnoreCase)
                ? DynamicParameterControlType.DirDialog
                : DynamicParameterControlType.FileDialog;
            string mode = a.Count > 1 ? a[1].Trim() : string.Empty;
            FileDirDialogMode = string.Equals(mode, "Save", StringComparison.OrdinalIgnoreCase)
                ? DynamicParameterFileDirDialogMode.Save
                : string.Equals(mode, "Open", StringComparison.OrdinalIgnoreCase) ? DynamicParameterFileDirDialogMode.Open : DynamicParameterFileDirDialogMode.None;
            // The filter loses its apostrophes; the extension is kept as written.
            FileDirFilters = a.Count > 2 ? Unquote(a[2].Trim()) : string.Empty;
            FileDirDefaultExt = a.Count > 3 ? a[3].Trim() : string.Empty;
        }

        private void ParseOptions(string options)
        {
            // Each option is a keyword followed by parenthesized text. The keyword is whatever
            // stands before the next '(', trimmed and upper-cased, and the argument runs to the
            // matching ')' with apostrophe quotes respected. Text with no further '(' ends the
            // scan.
            int pos = 0;
            while (pos < options.Length)
            {
                while (pos < options.Length && char.IsWhiteSpace(options[pos]))
                    pos++;
                int open = options.IndexOf('(', pos);
                if (open < 0)
                    break;
                string keyword = options.Substring(pos, open - pos).Trim().ToUpperInvariant();
                int close = MatchingParenthesis(options, open);
                // An unclosed option takes the rest of the text as its argument and ends the loop.
                if (close < 0)
                    close = options.Length;
                string arg = options.Substring(open + 1, Math.Max(0, close - open - 1));
                pos = close + 1;

                // Unknown keywords are skipped, and a repeated keyword overwrites the earlier one.
                switch (keyword)
                {
                    case "MSG":
                        Msg = arg;
                        break;
                    case "TIP":
                        // =MSG copies Msg as parsed so far, so it gets MSG's text only when MSG
                        // stands before TIP.
                        Tip = string.Equals(arg.Trim(), "=MSG", StringComparison.OrdinalIgnoreCase) ? Msg : arg;
                        break;
                    case "HIDE":
                        HideExpression = arg;
                        break;
                    case "DISABLE":
                        DisableExpression = arg;
                        break;
                    case "UPPER":
                        UpperCaseExpression = arg;
                        break;
                    case "VALID":
                        ValidationExpression = arg;
                        break;
                    case "FORMAT":
                        FormatExpression = arg;
                        break;
                    case "MIN":
                        // MIN or MAX alone turns the range on and leaves the other bound at 0;
                        // unreadable numbers give 0.
                        HasValueRange = true;
                        ValueRangeMin = ParseDecimal(arg);
                        break;
                    case "MAX":
                        HasValueRange = true;
                        ValueRangeMax = ParseDecimal(arg);
                        break;
                    case "STEP":
                        ValueStep = ParseDecimal(arg);
                        break;
                    case "REG":
                        // Any argument except "0", an empty one included, switches REG on.
                        ValueReadFromRegistry = arg.Trim() != "0";
                        break;
                }
            }
        }

        /// <summary>Ustawia wartość ze stałej zapisanej w deklaracji (lub odczytanej z rejestru).</summary>
        private void SetValueFromText(string text)
        {
            // One surrounding pair of apostrophes is removed and doubled ones are undone, so
            // 'a''b' gives a'b.
            string plain = Unquote(text ?? string.Empty);
            switch (ValueType)
            {
                case DynamicParameterValueType.Boolean:
                    // Only "1" or "true" in any case mean checked; Value then holds int 1 or 0.
                    BooleanValue = plain.Trim() == "1" || string.Equals(plain.Trim(), "true", StringComparison.OrdinalIgnoreCase);
                    Value = BooleanValue ? 1 : 0;
                    break;
                case DynamicParameterValueType.IntegerNumber:
                    // The cast truncates toward zero, so "3.7" gives 3; unreadable text gives 0.
                    Value = (int)ParseDecimal(plain);
                    break;
                case DynamicParameterValueType.DecimalNumber:
                    Value = ParseDecimal(plain);
                    break;
                case DynamicParameterValueType.Date:
                case DynamicParameterValueType.Time:
                case DynamicParameterValueType.DateTime:
                    DateTime dt;
                    // Dates are read in invariant culture, which matches the format SaveValue
                    // writes. Unreadable text is kept as the Value string, and DateTimeValue is
                    // left unchanged.
                    if (DateTime.TryParse(plain, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    {
                        DateTimeValue = dt;
                        Value = dt.ToLegacyDate();
                    }
                    else
                    {
                        Value = plain;
                    }
                    break;
                case DynamicParameterValueType.Complex:
                    // Text "15|ABC" gives ID 15, code ABC and Value 15. A non-numeric ID gives 0,
                    // and a missing code gives an empty string.
                    string[] idCode = plain.Split('|');
                    int id;
                    int.TryParse(idCode[0], out id);
                    ComplexValueID = id;
                    ComplexValueCode = idCode.Length > 1 ? idCode[1] : string.Empty;
                    Value = id;
                    break;
                default:
                    Value = plain;
                    break;
            }
        }

        /// <summary>Tworzy tekst deklaracji z bieżących właściwości.</summary>
        public string MakeSource()
        {
            // Writes the same frame that ParseSource strips; EOL and labels return early.
            StringBuilder sb = new StringBuilder("@PAR ?@");
            if (ControlType == DynamicParameterControlType.EOL)
                return sb.Append("EOL PAR@").ToString();
            if (ControlType == DynamicParameterControlType.Label)
                return sb.Append("ABC('").Append(Prompt).Append("')@? PAR@").ToString();

            // A parameter with a HIDE expression gets no fixed H prefix, whatever Hidden holds at
            // the moment.
            if (Hidden && HideExpression == null)
                sb.Append('H');
            sb.Append(Format);
            if (Lookup != null)
                sb.Append(Lookup.Source);
            else if (!string.IsNullOrEmpty(FormatArguments))
                sb.Append('(').Append(FormatArguments).Append(')');
            // The ':' is always written, so an empty value comes back as an empty ValueExpression;
            // OrgName keeps the name's original spelling.
            sb.Append('|').Append(OrgName).Append('|').Append(Prompt).Append(':').Append(ValueExpression).Append("@?");

            // MSG is written before TIP, so TIP(=MSG) reads the message back when the text is
            // parsed again.
            AppendOption(sb, "MSG", Msg);
            if (Tip != null)
                AppendOption(sb, "TIP", Msg != null && Tip == Msg ? "=MSG" : Tip);
            AppendOption(sb, "HIDE", HideExpression);
            AppendOption(sb, "DISABLE", DisableExpression);
            AppendOption(sb, "UPPER", UpperCaseExpression);
            AppendOption(sb, "VALID", ValidationExpression);
            AppendOption(sb, "FORMAT", FormatExpression);
            // Both bounds are written when the range is on, even if only one was declared.
            if (HasValueRange)
            {
                AppendOption(sb, "MIN", ValueRangeMin.ToString(CultureInfo.InvariantCulture));
                AppendOption(sb, "MAX", ValueRangeMax.ToString(CultureInfo.InvariantCulture));
            }
            // STEP is left out at 0, and REG is written as 1, which ParseOptions reads as on.
            if (ValueStep != 0)
                AppendOption(sb, "STEP", ValueStep.ToString(CultureInfo.InvariantCulture));
            if (ValueReadFromRegistry)
                AppendOption(sb, "REG", "1");
            return sb.Append(" PAR@").ToString();
        }

        private static void AppendOption(StringBuilder sb, string keyword, string arg)
        {
            // Null options are left out. An empty string still writes the keyword with empty
            // parentheses, which keeps the Has...Expression flags true on reparse.
            if (arg != null)
                sb.Append(' ').Append(keyword).Append('(').Append(arg).Append(')');
        }

        #endregion

        #region Rejestr

        /// <summary>
        /// Czyta zapamiętaną wartość z "ParametryDynamiczne\{obszar}\{STD|USR}\[Z]{id}" (HKCU), nazwa
        /// wartości to nazwa parametru. ValueReadFromRegistrySet mówi, czy ją znaleziono.
        /// </summary>
        public void ReadValueFromRegistry(string area, bool standard, bool collection, int id)
        {
            // With area "A", standard true, collection true and id 12, this reads the value named
            // after Name under RegistryRoot\A\STD\Z12.
            ReadValue(ParameterKey(area, standard, collection, id));
        }

        public void SaveValueInRegistry(string area, bool standard, bool collection, int id)
        {
            SaveValue(ParameterKey(area, standard, collection, id));
        }

        public void ReadValueFromRegistryFiltersArea(bool standard, string procName, string listName, string filterName)
        {
            // Filter values live under RegistryRoot\Filtry\{STD|USR}\procedure\list\filter, with
            // the same value name.
            ReadValue(FilterKey(standard, procName, listName, filterName));
        }

        public void SaveValueInRegistryFiltersArea(bool standard, string procName, string listName, string filterName)
        {
            SaveValue(FilterKey(standard, procName, listName, filterName));
        }

        private static string ParameterKey(string area, bool standard, bool collection, int id)
        {
            return string.Format(@"{0}\{1}\{2}\{3}{4}", RegistryRoot, area, standard ? "STD" : "USR", collection ? "Z" : string.Empty, id);
        }

        private static string FilterKey(bool standard, string procName, string listName, string filterName)
        {
            return string.Format(@"{0}\Filtry\{1}\{2}\{3}\{4}", RegistryRoot, standard ? "STD" : "USR", procName, listName, filterName);
        }

        private void ReadValue(string keyPath)
        {
            // Reset first, so a missing key or value leaves the flag false.
            ValueReadFromRegistrySet = false;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                // OpenSubKey gives null when the key is missing, and non-string values are treated
                // as absent. The value name is Name, upper-cased.
                string stored = key?.GetValue(Name) as string;
                if (stored == null)
                    return;
                // The stored text goes through the same conversion as a declared default, chosen
                // by ValueType.
                SetValueFromText(stored);
                ValueReadFromRegistrySet = true;
            }
        }

        private void SaveValue(string keyPath)
        {
            string stored;
            // Each type is written in the form SetValueFromText reads back. Booleans become 1 or
            // 0, dates yyyy-MM-dd, and times carry seconds and milliseconds. Complex values become
            // id|code, and the rest invariant text, so decimals keep '.' as separator.
            switch (ValueType)
            {
                case DynamicParameterValueType.Boolean:
                    stored = BooleanValue ? "1" : "0";
                    break;
                case DynamicParameterValueType.Date:
                    stored = DateTimeValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    break;
                case DynamicParameterValueType.Time:
                case DynamicParameterValueType.DateTime:
                    stored = DateTimeValue.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    break;
                case DynamicParameterValueType.Complex:
                    stored = ComplexValueID + "|" + ComplexValueCode;
                    break;
                default:
                    stored = Convert.ToString(Value, CultureInfo.InvariantCulture) ?? string.Empty;
                    break;
            }
            // CreateSubKey creates any missing keys on the path and opens the key for writing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue(Name, stored);
            }
        }

        #endregion

        #region Narzędzia tekstu

        /// <summary>
        /// Pozycja tekstu poza apostrofami i nawiasami (okrągłymi i klamrowymi) albo -1.
        /// </summary>
        internal static int IndexOutside(string text, string what, int startFrom)
        {
            // The match is tested before the current character updates the quote and depth state,
            // so a search for '(' or '{' finds the first one at depth 0. Apostrophes toggle
            // quoting, brackets count only outside quotes, and a closing bracket at depth 0 is
            // ignored. In a('x|y')|b the '|' found is at index 8, after the ')'.
            if (text == null)
                return -1;
            bool quoted = false;
            int depth = 0;
            for (int i = Math.Max(0, startFrom); i < text.Length; i++)
            {
                if (!quoted && depth == 0 && string.CompareOrdinal(text, i, what, 0, what.Length) == 0)
                    return i;
                char c = text[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && (c == '(' || c == '{'))
                    depth++;
                else if (!quoted && (c == ')' || c == '}') && depth > 0)
                    depth--;
            }
            return -1;
        }

        internal static List<string> SplitOutside(string text, char separator)
        {
            List<string> parts = new List<string>();
            int start = 0;
            int pos;
            // Every part is kept, empty ones too: "a||b" gives a, an empty part and b, and text
            // with no separator gives a single part.
            while ((pos = IndexOutside(text, separator.ToString(), start)) >= 0)
            {
                parts.Add(text.Substring(start, pos - start));
                start = pos + 1;
            }
            parts.Add(text.Substring(start));
            return parts;
        }

        private static int MatchingParenthesis(string text, int open)
        {
            // Counting starts at open, which is expected to be '(': it raises depth to 1, and the
            // ')' that brings depth back to 0 is returned. Only round brackets count, apostrophe
            // text is skipped, and -1 means none closes.
            bool quoted = false;
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && c == '(')
                    depth++;
                else if (!quoted && c == ')' && --depth == 0)
                    return i;
            }
            return -1;
        }

        private static string InsideParentheses(string text, int open)
        {
            int close = MatchingParenthesis(text, open);
            // With no matching ')', the rest of the text after '(' is returned.
            return close < 0 ? text.Substring(open + 1) : text.Substring(open + 1, close - open - 1);
        }

        private static string Unquote(string text)
        {
            // Returns the untouched input, not its trimmed form, when it is not wrapped in
            // apostrophes.
            string t = text.Trim();
            if (t.Length >= 2 && t[0] == '\'' && t[t.Length - 1] == '\'')
                return t.Substring(1, t.Length - 2).Replace("''", "'");
            return text;
        }

        private static int ParseInt(string text)
        {
            int i;
            // A failed parse leaves i at 0, so bad or empty text reads as 0.
            int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i);
            return i;
        }

        private static decimal ParseDecimal(string text)
        {
            decimal d;
            // Null or unreadable text gives 0; invariant culture makes '.' the decimal separator.
            decimal.TryParse((text ?? string.Empty).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d);
            return d;
        }

        #endregion

        public override string ToString()
        {
            // Shows the upper-cased Name and the value in invariant culture, such as KWOTA = 2.5.
            return Name + " = " + Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }
}
