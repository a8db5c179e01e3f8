/*
 * Defines the JSON shape of a request to categorize one KSeF document. CategorizationRequest is
 * the root: it nests one KsefDocument, whose Pozycje list holds DocumentLineItem rows, and adds a
 * list of CategorySummary entries and a list of CategoryDefinition entries. Every property has an
 * explicit Newtonsoft.Json JsonProperty key, so the JSON keys do not depend on the C# property
 * names. The classes hold data only, with no validation or defaults. The using directives at the
 * top let each type refer to the others across their separate namespaces.
 */
using CategoryCatalog;
using CategorySummaries;
using KsefDocumentLines;
using KsefDocuments2;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace KsefDocumentLines
{
	/// <summary>
	/// One line of the document to be categorized.
	/// </summary>
	internal class DocumentLineItem
	{
		/// <summary>
		/// The key is fixed by the attribute, so renaming Nazwa in C# leaves the JSON unchanged,
		/// while editing the string changes what the consumer receives.
		/// </summary>
		[JsonProperty("nazwa")]
		public string Nazwa { get; set; }

		[JsonProperty("stawkaVAT")]
		public decimal StawkaVAT { get; set; }

		[JsonProperty("flagaStawki")]
		public short FlagaStawki { get; set; }

		[JsonProperty("netto")]
		public decimal Netto { get; set; }

		[JsonProperty("ilosc")]
		public decimal Ilosc { get; set; }

		[JsonProperty("jm")]
		public string Jm { get; set; }

		[JsonProperty("gtu")]
		public string Gtu { get; set; }

		/// <summary>
		/// This key is emitted exactly as "PKWiU", not camelCased like its neighbours.
		/// </summary>
		[JsonProperty("PKWiU")]
		public string PKWiU { get; set; }
	}
}

namespace KsefDocuments2
{
	/// <summary>
	/// Categorization-relevant subset of the KSeF document header.
	/// </summary>
	internal class KsefDocument
	{
		[JsonProperty("id")]
		public int Id { get; set; }

		[JsonProperty("typ")]
		public short Typ { get; set; }

		/// <summary>
		/// Nullable, so the JSON can say a document has no category yet; a plain int would send 0
		/// instead.
		/// </summary>
		[JsonProperty("existingCategoryId")]
		public int? ExistingCategoryId { get; set; }

		[JsonProperty("waluta")]
		public string Waluta { get; set; }

		[JsonProperty("kodKontrahenta")]
		public string KodKontrahenta { get; set; }

		[JsonProperty("nipKontrahenta")]
		public string NipKontrahenta { get; set; }

		[JsonProperty("pelnaNazwaKontrahenta")]
		public string PelnaNazwaKontrahenta { get; set; }

		[JsonProperty("numerDokumentu")]
		public string NumerDokumentu { get; set; }

		[JsonProperty("opis")]
		public string Opis { get; set; }

		/// <summary>
		/// Lines travel nested inside the document object; a null list is serialized as it stands
		/// rather than as an empty array.
		/// </summary>
		[JsonProperty("pozycje")]
		public List<DocumentLineItem> Pozycje { get; set; }
	}
}

namespace CategorySummaries
{
	/// <summary>
	/// One header category summarized for the AI.
	/// </summary>
	internal class CategorySummary
	{
		[JsonProperty("kategoriaId")]
		public int KategoriaId { get; set; }

		[JsonProperty("kategoria")]
		public string Kategoria { get; set; }

		[JsonProperty("count")]
		public int Count { get; set; }

		/// <summary>
		/// Kept as text, so whatever format the caller puts here is passed through without parsing.
		/// </summary>
		[JsonProperty("ostatnieUzycie")]
		public string OstatnieUzycie { get; set; }
	}
}

namespace CategoryCatalog
{
	/// <summary>
	/// A category offered to the AI as a selection option.
	/// </summary>
	internal class CategoryDefinition
	{
		[JsonProperty("id")]
		public int Id { get; set; }

		[JsonProperty("typ")]
		public short Typ { get; set; }

		[JsonProperty("poziom")]
		public short Poziom { get; set; }

		[JsonProperty("kodOgolny")]
		public string KodOgolny { get; set; }

		[JsonProperty("kodSzczegolowy")]
		public string KodSzczegolowy { get; set; }

		[JsonProperty("opis")]
		public string Opis { get; set; }

		[JsonProperty("stawkaVAT")]
		public decimal StawkaVAT { get; set; }

		[JsonProperty("flagaVAT")]
		public short FlagaVAT { get; set; }

		/// <summary>
		/// As a byte, the column number is limited to 0–255.
		/// </summary>
		[JsonProperty("kolumnaKPIR")]
		public byte KolumnaKPIR { get; set; }

		[JsonProperty("kolumnaRyczalt")]
		public byte KolumnaRyczalt { get; set; }

		[JsonProperty("odliczenia")]
		public short Odliczenia { get; set; }

		[JsonProperty("rodzajZakupu")]
		public short RodzajZakupu { get; set; }

		[JsonProperty("kontoWN")]
		public string KontoWN { get; set; }

		[JsonProperty("kontoMA")]
		public string KontoMA { get; set; }

		/// <summary>
		/// An int rather than a bool, so this flag goes out as a number, not true/false.
		/// </summary>
		[JsonProperty("nieaktywna")]
		public int Nieaktywna { get; set; }
	}
}

namespace CategorizationModels
{
	/// <summary>
	/// Request DTO for categorizing a KSeF document.
	/// </summary>
	internal class CategorizationRequest
	{
		/// <summary>
		/// Root of the request: the document plus the category context it is judged against.
		/// </summary>
		[JsonProperty("document")]
		public KsefDocument Document { get; set; }

		[JsonProperty("headerCategorySummary")]
		public List<CategorySummary> HeaderCategorySummary { get; set; }

		[JsonProperty("availableCategories")]
		public List<CategoryDefinition> AvailableCategories { get; set; }
	}
}
