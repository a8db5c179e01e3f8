/*
 * Builds a drop-down source from a dictionary, given the name of a property on its values and a
 * marker. An entry whose property equals the marker is treated as inactive. It is left out of
 * ActiveKeys but can still be looked up by its key.
 */
using System.Collections.Generic;
using System.Linq;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// A drop-down data source built from a dictionary marks inactive the entries whose value carries the inactive marker.
    /// </summary>
    public class OpDropDownDataSourceTests
    {
        /// <summary>
        /// The dictionary value type; its Nieaktywna property is the one named to Create.
        /// </summary>
        private class PaymentForm
        {
            public PaymentForm(string name, int inactive) { Name = name; Nieaktywna = inactive; }
            public string Name { get; }
            public int Nieaktywna { get; }
        }

        [Fact]
        public void AnEntryWhoseValueCarriesTheMarkerIsInactive()
        {
            // Key 1 holds 0 and key 2 holds the marker 1, so only key 2 should count as inactive.
            var forms = new Dictionary<int, PaymentForm> { { 1, new PaymentForm("Gotówka", 0) }, { 2, new PaymentForm("Czek", 1) } };

            var source = OpDropDownDataSource.Create(forms, "Nieaktywna", 1);

            Assert.Equal(new object[] { 1 }, source.ActiveKeys.Cast<object>().ToArray());
            Assert.True(source.IsValueInactive(2));
            // The inactive entry is still reachable by key and wraps the same value instance.
            Assert.Same(forms[2], source[2].Value);
        }
    }
}
