/*
 * Holds one invoice as JSON data: the same register fields that RegisterEntry has, plus an id and
 * a schema id. Json.NET maps each property to the key in its attribute, so renaming a C# property
 * does not change the JSON key.
 */
using Optima.Base.Abstractions;

namespace App.Invoices
{
    class RegisterInvoice
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public int Id { get; set; }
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
        /// <summary>
        /// SchemaId is a plain int, so a missing JSON value reads as 0 rather than null, unlike the
        /// nullable SchemaId in MatchResult.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("schemaId")]
        public int SchemaId { get; set; }
    }
}
