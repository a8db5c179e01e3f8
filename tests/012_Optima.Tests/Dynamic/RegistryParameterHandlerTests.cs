/*
 * Exercises the internal RegistryParameterHandler through IDynamicParameterHandler. Values are
 * saved under a unique parameter name in the current user's registry and read back in raw and
 * typed form. The keys are removed in finally whatever the outcome.
 */
using System;
using Microsoft.Win32;
using Optima.Common.Logic;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.Services;
using Xunit;

namespace Optima.Tests012.Dynamic
{
    public class RegistryParameterHandlerTests
    {
        /// <summary>
        /// Parameter keys live under this path in HKEY_CURRENT_USER, and boolean filter values sit
        /// under its Filtry subkey.
        /// </summary>
        private const string Root = @"SOFTWARE\CDN\CDN Opt!ma\ParametryDynamiczne\";

        [Fact]
        public void ParameterValuesGoToTheRegistryAndComeBack()
        {
            // The dynamic language's parameter store (internal): reached through its contract.
            var type = typeof(OptimaContext).Assembly.GetType("DynamicParameterStorage.RegistryParameterHandler", true);
            var handler = (IDynamicParameterHandler)Activator.CreateInstance(type, true);
            // A GUID suffix keeps each run's key apart from other runs and from existing
            // parameters.
            string name = "Test" + Guid.NewGuid().ToString("N");
            try
            {
                handler.SaveComplexValue(name, false, true, 3, "KONTRAHENT", new ComplexValue(15, "ABC"));
                handler.SaveDateValue(name, false, true, 3, "DATA", new DateTime(2024, 3, 5, 14, 7, 9));
                handler.SaveBooleanFilterValue(name, "Tabela", "Kolumna", "TYLKO", true);

                // user (USR), multi-value (Z), number 3; the complex value is kept as "id|code", a date without its time
                Assert.Equal("15|ABC", handler.ReadRawValue(name, false, true, 3, "KONTRAHENT"));
                ComplexValue complex = handler.ReadComplexValue(name, false, true, 3, "KONTRAHENT");
                Assert.Equal(15, complex.Id);
                Assert.Equal("ABC", complex.Code);
                Assert.Equal(new DateTime(2024, 3, 5), handler.ReadDateValue(name, false, true, 3, "DATA"));
                // The same name read with the first flag set to true finds nothing, so that flag
                // selects a different location, and a missing date reads as null.
                Assert.Null(handler.ReadDateValue(name, true, true, 3, "DATA"));
                Assert.True(handler.ReadBooleanFilterValue(name, "Tabela", "Kolumna", "TYLKO"));
            }
            finally
            {
                // The false argument stops DeleteSubKeyTree from throwing when a key was never
                // created, so cleanup after an early failure does not hide it.
                Registry.CurrentUser.DeleteSubKeyTree(Root + name, false);
                Registry.CurrentUser.DeleteSubKeyTree(Root + @"Filtry\" + name, false);
            }
        }

        [Fact]
        public void ANumberSavedAsObjectReadsBackAsText()
        {
            var type = typeof(OptimaContext).Assembly.GetType("DynamicParameterStorage.RegistryParameterHandler", true);
            var handler = (IDynamicParameterHandler)Activator.CreateInstance(type, true);
            string name = "Test" + Guid.NewGuid().ToString("N");
            try
            {
                handler.SaveObjectValue(name, false, false, 1, "ILOSC", 42);
                // The raw read returns the stored text, so the int 42 comes back as "42" and not
                // as a number.
                Assert.Equal("42", handler.ReadRawValue(name, false, false, 1, "ILOSC"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(Root + name, false);
            }
        }
    }
}
