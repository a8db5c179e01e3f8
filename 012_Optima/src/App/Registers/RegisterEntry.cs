/*
 * Holds an invoice's rejestr, kategoria, rodzaj, waluta and rodzajTransakcji values for JSON, with
 * the same keys as RegisterInvoice but without id or schemaId. InvoiceBundle uses it for its
 * single invoice.
 */
using Optima.Base.Abstractions;

namespace App.Registers
{
    class RegisterEntry
    {
        [Newtonsoft.Json.JsonPropertyAttribute("rejestr")]
        public string Rejestr { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("kategoriaId")]
        public int KategoriaId { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("kategoria")]
        public string Kategoria { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("rodzaj")]
        public int Rodzaj { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("waluta")]
        public string Waluta { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("rodzajTransakcji")]
        public int RodzajTransakcji { get; set; }
    }
}
