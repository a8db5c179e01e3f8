namespace Optima.Common.Logic.DynamicParametersLanguage
{
    /// <summary>
    /// A smaller set than the parameter value types: times and date-times are the date kind (Time, DateTime = Date).
    /// </summary>
    public enum DynamicVariableValueType
    {
        None,
        Text,
        IntegerNumber,
        DecimalNumber,
        Date,
        Boolean,
        Complex,

        // Names 013's and 014's screens use for the same kinds (same values as the members above).
        Null = None,
        Undefined = None,
        Unknown = None,
        String = Text,
        StringValue = Text,
        Int = IntegerNumber,
        Integer = IntegerNumber,
        IntValue = IntegerNumber,
        Numeric = DecimalNumber,
        Number = DecimalNumber,
        Double = DecimalNumber,
        Decimal = DecimalNumber,
        Float = DecimalNumber,
        DateTime = Date,
        DateTimeValue = Date,
        Bool = Boolean,
        Logical = Boolean,
        ComplextDynamicValue = Complex,
        Id = Complex,
        // 014's control registrations: a time editor gives the date kind (as OpTimeSpanEdit), a drop-down its item
        // key, an ID (as OpLookupInPlaceEdit), which fills the parameter's ComplexValueID.
        Time = Date,
        Process = IntegerNumber,

        // 013's parameter lists mark a variable standing for several parameters with this kind.
        MixedParameter
    }
}
