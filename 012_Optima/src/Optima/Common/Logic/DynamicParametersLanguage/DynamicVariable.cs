using System;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    /// <summary>
    /// Zmienna dynamiczna: nazwana wartość (z typem i zakresem), którą wyrażenia, parametry,
    /// filtry i wydruki czytają po nazwie pisanej wielkimi literami.
    /// </summary>
    public class DynamicVariable : IDisposable
    {
        private object _value;
        private Func<string, object> _getValue;
        private bool _valueRead;

        public DynamicVariable(string name, object value, DynamicVariableValueType valueType)
            : this(name, value, valueType, DynamicVariableValueRange.Local)
        {
        }

        public DynamicVariable(string name, object value, DynamicVariableValueType valueType, DynamicVariableValueRange range)
        {
            OrgName = name;
            Name = name == null ? null : name.ToUpper();
            ValueType = valueType;
            Range = range;
            Value = value;
        }

        /// <summary>
        /// Zmienna, której wartość czyta getValue (dostaje nazwę zmiennej) przy pierwszym odczycie po utworzeniu
        /// lub po Reset; odczytana wartość zostaje do następnego Reset.
        /// </summary>
        public DynamicVariable(string name, Func<string, object> getValue, DynamicVariableValueType valueType, DynamicVariableValueRange range)
            : this(name, (object)null, valueType, range)
        {
            _getValue = getValue;
            _valueRead = false;
        }

        /// <summary>Zmienna z czytnikiem wartości odczyta ją ponownie przy następnym odczycie.</summary>
        public void Reset()
        {
            _valueRead = false;
        }

        /// <summary>Odłącza czytnik wartości; zostaje wartość ostatnio odczytana.</summary>
        public void Dispose()
        {
            _getValue = null;
        }

        /// <summary>Nazwa zmiennej wielkimi literami (klucz w słownikach zmiennych).</summary>
        public string Name { get; private set; }

        /// <summary>Nazwa zmiennej tak, jak ją podano.</summary>
        public string OrgName { get; private set; }

        public DynamicVariableValueType ValueType { get; set; }

        public DynamicVariableValueRange Range { get; set; }

        /// <summary>
        /// Wartość zmiennej. Ustawienie jej odświeża wartość logiczną, datę i - dla wartości
        /// złożonej - kod, o ile daje się je z niej odczytać.
        /// </summary>
        public object Value
        {
            get
            {
                ReadValue();
                return _value;
            }
            set
            {
                _valueRead = true;
                _value = value;
                if (value == null || value is DBNull)
                    return;
                switch (ValueType)
                {
                    case DynamicVariableValueType.Boolean:
                        try { BooleanValue = Convert.ToBoolean(value); } catch (Exception) { }
                        break;
                    case DynamicVariableValueType.Date:
                        try { DateTimeValue = Convert.ToDateTime(value); } catch (Exception) { }
                        break;
                    case DynamicVariableValueType.Complex:
                        // "id|kod" (FormatComplexValue, postać zapisu parametru) wypełnia identyfikator i kod
                        string text = Convert.ToString(value);
                        int bar = text.IndexOf('|');
                        int id;
                        if (bar >= 0 && int.TryParse(text.Substring(0, bar), out id))
                        {
                            ComplexValueID = id;
                            ComplexValueCode = text.Substring(bar + 1);
                        }
                        else
                        {
                            ComplexValueCode = text;
                        }
                        break;
                }
            }
        }

        public bool BooleanValue { get; set; }

        public DateTime DateTimeValue { get; set; }

        public int ComplexValueID { get; set; }

        public string ComplexValueCode { get; set; }

        /// <summary>Wartość złożona z identyfikatora i pokazanego tekstu w postaci "id|tekst".</summary>
        public static object FormatComplexValue(string text, object id)
        {
            return Convert.ToString(id) + "|" + text;
        }

        public override string ToString()
        {
            ReadValue();
            return Convert.ToString(_value);
        }

        private void ReadValue()
        {
            if (_getValue != null && !_valueRead)
                Value = _getValue(OrgName);
        }
    }
}
