/*
 * Groups one register entry with lists of register invoices and schema definitions, so that they
 * serialize together as a single JSON object under the keys named in each attribute.
 */
using System.Collections.Generic;
using Optima.Base.Abstractions;

namespace App.Bundles
{
    class InvoiceBundle
    {
        [Newtonsoft.Json.JsonPropertyAttribute("invoice")]
        public App.Registers.RegisterEntry Invoice { get; set; }
        /// <summary>
        /// HistoricalInvoices and SubregisterInvoices use the same RegisterInvoice element type, so
        /// each item in either list also carries its own id and schemaId.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("historicalInvoices")]
        public System.Collections.Generic.List<App.Invoices.RegisterInvoice> HistoricalInvoices { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("subregisterInvoices")]
        public System.Collections.Generic.List<App.Invoices.RegisterInvoice> SubregisterInvoices { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("availableSchemas")]
        public System.Collections.Generic.List<App.Schemas.SchemaDefinition> AvailableSchemas { get; set; }
    }
}
