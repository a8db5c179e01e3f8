using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Optima.Common.View.WinForms.Common.Converters;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// Klasa rozszerzająca działania związane z DataBindigngami Control-Object
    /// Używać w ramach rozwiązywania problemu z wrażliwością DataBindingu na zmianę własności obiektu
    /// Rozszerzenia dodawane są w miarę potrzeb
    /// </summary>
    public static class BindingExtensions
    {
        /// <summary>
        /// Metoda rzutująca jak najbardziej wszystko
        /// Używana w przypadku gdy istnieje różnica w typie danych na kontrolce i obiekcie
        /// </summary>
        public static CastConverter<TControlProperty, TObjectProperty> CreateCastConverter<TControlProperty, TObjectProperty>(this Binding binding)
        {
            return new CastConverter<TControlProperty, TObjectProperty>(binding);
        }

        /// <summary>
        /// Metoda tworząca konwerter binujący obiekt z kontrolką poprzez mapowanie dwóch słowników wartości
        /// Używana w przypadku gdy wartości na kontrolce i obiekcie są inne - ale w sposób logiczny można je zmapować
        /// np. x = 2 oznacza y = 1, x = 4 oznacza y = 2 itp.
        /// </summary>
        public static DictionaryBindingConverter<TControlProperty, TObjectProperty> CreateDictionaryConverter<TControlProperty, TObjectProperty>(this Binding binding,
            IDictionary<TControlProperty, TObjectProperty> controlToObjectDictionary,
            IDictionary<TObjectProperty, TControlProperty> objectToControlDictonary)
        {
            // The two maps are used as given, one per direction; keeping them inverse of each
            // other is up to the caller.
            return new DictionaryBindingConverter<TControlProperty, TObjectProperty>(binding, controlToObjectDictionary, objectToControlDictonary);
        }

        /// <summary>
        /// Metoda tworząca konwerter binujący obiekt z kontrolką na zasadzie wykonywania funkcji definiowanych w innej klasie
        /// Używana w przypadku przypadku w którym trzeba przekonwertować dużo więcej niż typ bazowy (cast)
        /// lub gdy trzeba rozdzielić zachowania w klasie
        /// </summary>
        public static FunctionBindingConverter<TControlProperty, TObjectProperty> CreateFunctionConverter<TControlProperty, TObjectProperty>(this Binding binding,
            Func<TControlProperty, TObjectProperty> controlToObjectFunction,
            Func<TObjectProperty, TControlProperty> objectToControlFunction)
        {
            return new FunctionBindingConverter<TControlProperty, TObjectProperty>(binding, controlToObjectFunction, objectToControlFunction);
        }

        /// <summary>
        /// Metoda do bindowania obiektu DateTime oraz StringControla, stosowana głównie gdy masz formatke w formie readonly
        /// Tak samo w przypadku binowania atrybutów opisowych on Grid
        /// </summary>
        /// <param name="binding"></param>
        /// <returns></returns>
        public static StringDateConverter CreateStringDateConverter(this Binding binding)
        {
            return new StringDateConverter(binding);
        }

        /// <summary>
        /// Metoda do binowania dla atrybutów decimali - df, db, wal itp.
        /// </summary>
        /// <param name="binding"></param>
        /// <returns></returns>
        public static FunctionBindingConverter<decimal, string> CreateStringDecimalForAttributeConverter(this Binding binding)
        {
            // The control side is the decimal and the object side a string. Toward the object the
            // value gets four decimals, no digit grouping and always a dot: 1234.5 under comma
            // decimals and space grouping becomes "1234.5000". Toward the control, null or empty
            // reads as zero, and both dot and comma become the current decimal separator, so "2,5"
            // and "2.5" both give 2.5; the stored string must therefore hold no digit grouping.
            return binding.CreateFunctionConverter<decimal, string>(
                 v => v.ToString("n4").Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, string.Empty).Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "."),
                 p => Convert.ToDecimal(string.IsNullOrEmpty(p) ? 0m.ToString("n4") : p.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
            );
        }

        /// <summary>
        /// Metoda pozwalająca na konwerterowanie obiektu boolowskiego w int na zasadzie True = 1, False = 0
        /// </summary>
        /// <param name="binding"></param>
        /// <returns></returns>
        public static BoolIntConverter CreateBoolIntConverter(this Binding binding, bool intInObject)
        {
            return new BoolIntConverter(binding, intInObject);
        }

        /// <summary>
        /// Metoda pozwalająca na binowanie wybranej części daty (DateTime) obiektu z kontrolką
        /// </summary>
        /// <param name="binding"></param>
        /// <returns></returns>
        public static DateTimePartConverter CreateDateTimePartConverter(this Binding binding, Func<DateTime> currentObjectDateTime, DateTimePartType dateTimePartType)
        {
            return new DateTimePartConverter(binding, currentObjectDateTime, dateTimePartType);
        }

        /// <summary>
        /// Metoda pozwalająca na odświeżanie kontrolki po wystąpieniu zmiany obiekcie związanym z kontrolką
        /// Ważne jest dla sytuacji reagowania na zmianę w formatkach niemodalnych
        /// oraz przypadku w którym kontrolka jest wykorzystywana w kilku różnych bindingach
        /// </summary>
        public static void RefreshControlOnObjectUpdate(this Binding binding)
        {
            var refreshBinding = binding;

            // Each call adds another handler that is never removed, so calling this twice on one
            // binding reads the value back twice.
            refreshBinding.BindingComplete += (o, e) =>
            {
                // Only after a successful write into the object. ReadValue then pulls the object's
                // value back into the control, so any change the object's setter made shows up.
                if (e.BindingCompleteState == BindingCompleteState.Success &&
                    e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate)
                {
                    refreshBinding.ReadValue();
                }
            };
        }

        /// <summary>
        /// Metoda pozwalająca na anulowanie zmiany w obiekcie na podstawie zdarzenie Bindingu
        /// W tym przypadku jeżeli binding wykonuje próbę zmiany obiektu to możliwe jest zastopowanie binowania danych
        /// <seealso cref="Optima.Common.View.Common.Binding.BindingCanceller" />
        /// </summary>
        public static BindingCanceller OnBeforeDataSourceUpdate(this Binding binding, BeforeUpdateEventHandler handler)
        {
            // The handler is tied to writes into the object; OnBeforeControlUpdate ties it to
            // writes into the control instead.
            return new BindingCanceller(binding, handler, BindingCompleteContext.DataSourceUpdate);
        }

        /// <summary>
        /// Metoda pozwalająca na anulowanie zmiany w kontrolce na podstawie zdarzenie Bindingu
        /// W tym przypadku jeżeli binding wykonuje próbę zmiany obiektu to możliwe jest zastopowanie binowania danych
        /// <seealso cref="Optima.Common.View.Common.Binding.BindingCanceller" />
        /// </summary>
        public static BindingCanceller OnBeforeControlUpdate(this Binding binding, BeforeUpdateEventHandler handler)
        {
            return new BindingCanceller(binding, handler, BindingCompleteContext.ControlUpdate);
        }

        public static void SetModified(this Binding binding, bool value)
        {
            // Sets the private field named "modified" inside the WinForms Binding by reflection,
            // so this depends on that internal field name.
            global::Optima.Common.Helpers.ReflectionHelper.SetField(typeof(Binding), binding, "modified", value);
        }
    }
}
