using System;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    /// <summary>
    /// Zmienna dynamiczna: nazwana wartość (z typem i zakresem), którą wyrażenia, parametry,
    /// filtry i wydruki czytają po nazwie pisanej wielkimi literami.
    /// </summary>
    public class DynamicVariable
    {
        private object _value;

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
            get { return _value; }
            set
            {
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
                        ComplexValueCode = Convert.ToString(value);
                        break;
                }
            }
        }

        public bool BooleanValue { get; set; }

        public DateTime DateTimeValue { get; set; }

        public int ComplexValueID { get; set; }

        public string ComplexValueCode { get; set; }

        public override string ToString()
        {
            return Convert.ToString(_value);
        }
    }
}
