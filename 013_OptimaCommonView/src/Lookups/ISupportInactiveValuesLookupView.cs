namespace Optima.Common.View.Lookups
{
    /// <summary>
    /// Not derived from ILookupView; a lookup view opts in by implementing this as well.
    /// </summary>
    public interface ISupportInactiveValuesLookupView
    {
        bool AllowAmbiguousInactiveDisplayValues { get; }

        string InactiveField { get; set; }
        string InactiveProperty { get; set; }
        object InactiveValue { get; set; }

        string InactiveFieldForObjectFilter { get; }
        /// <summary>
        /// Czy kontrolka lookup operuje wartościami irtualnymi
        /// </summary>
        bool InactiveValuesSupportEnabled { get; }
        /// <summary>
        /// Czy lookup operuje wartościami irtualnymi i czy została już ustawiona
        /// </summary>
        bool IsInactiveValueSet { get; }

        /// <summary>
        /// Two ways to set the inactive current item: by int key or by object.
        /// </summary>
        void SetInactiveCurrentKey(int value);
        void SetInactiveCurrentValue(object value);
    }
}
