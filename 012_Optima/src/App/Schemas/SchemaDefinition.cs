/*
 * Describes one schema as JSON data: an int id plus the symbol, nazwa and warunek strings.
 * InvoiceBundle lists these under availableSchemas.
 */
using Optima.Base.Abstractions;

namespace App.Schemas
{
    class SchemaDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public int Id { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("symbol")]
        public string Symbol { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("nazwa")]
        public string Nazwa { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("warunek")]
        public string Warunek { get; set; }
    }
}
