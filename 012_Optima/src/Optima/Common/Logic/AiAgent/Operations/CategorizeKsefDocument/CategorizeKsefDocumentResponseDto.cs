/*
 * Describes the categorization result read from JSON. The top-level DTO either marks the document
 * as skipped, with a reason, or names a header category with a status and an overall score. It
 * also holds a nested CategorySignalsDto with four integer sub-scores and free-text reasoning.
 */
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument
{
	/// <summary>
	/// Scoring signals behind the category score.
	/// </summary>
	public class CategorySignalsDto
	{
		[JsonProperty("historyScore")]
		public int HistoryScore { get; set; }

		[JsonProperty("nameScore")]
		public int NameScore { get; set; }

		[JsonProperty("contractorScore")]
		public int ContractorScore { get; set; }

		[JsonProperty("gtuPkwiuScore")]
		public int GtuPkwiuScore { get; set; }
	}

	/// <summary>
	/// Response DTO with the categorization result.
	/// </summary>
	public class CategorizeKsefDocumentResponseDto
	{
		[JsonProperty("skipped")]
		public bool Skipped { get; set; }

		[JsonProperty("skipReason")]
		public string SkipReason { get; set; }

		/// <summary>
		/// Nullable, so the result can carry no category id instead of 0.
		/// </summary>
		[JsonProperty("headerCategoryId")]
		public int? HeaderCategoryId { get; set; }

		[JsonProperty("headerCategoryDescription")]
		public string HeaderCategoryDescription { get; set; }

		[JsonProperty("status")]
		public CategorizationStatus Status { get; set; }

		[JsonProperty("score")]
		public int Score { get; set; }

		/// <summary>
		/// Holds the individual scores behind Score; nothing here ties their sum to Score.
		/// </summary>
		[JsonProperty("signals")]
		public CategorySignalsDto Signals { get; set; }

		[JsonProperty("reasoning")]
		public string Reasoning { get; set; }
	}
}
