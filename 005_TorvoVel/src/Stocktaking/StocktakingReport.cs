/*
 * Serializable row of a stocktaking report comparing recorded and collected stock for each article
 * and location, with document and user details; ErrorMessage is derived from ArticleIsActive
 * alone.
 */
using System;
using System.Runtime.Serialization;

namespace TorvoVel.Stocktaking
{
    [Serializable]
    public class StocktakingReport: IStocktakingReport
    {
		[OptionalField] public string _articleName;

		public string ArticleName
		{
			get { return this._articleName; }
			set { this._articleName = value; }
		}

		public string ArticleCode { get; set; }

        public string ArticleEAN { get; set; }

        public int? ArticleId { get; set; }

        /// <summary>
        /// Stored as given; nothing here computes it from Stock and StockCollected.
        /// </summary>
        public decimal? Difference { get; set; }

        public DateTime? LastUpdateDate { get; set; }

        public string LocalizationEan { get; set; }

        public int? LocalizationId { get; set; }

        public string Status { get; set; }

        public decimal? Stock { get; set; }

        public decimal? StockCollected { get; set; }

        public string User { get; set; }

        public int? UserId { get; set; }

		[OptionalField] public string _documentNumber;
		
		public string DocumentNumber
		{
			get { return this._documentNumber; }
			set { this._documentNumber = value; }
		}

		[OptionalField] private int? _documentId;
		
		public int? DocumentId
		{
			get { return this._documentId; }
			set { this._documentId = value; }
		}

		/// <summary>
		/// OptionalField means data serialized without this field loads it as false, and
		/// ErrorMessage then reports the article as inactive.
		/// </summary>
		[OptionalField] private bool _articleIsActive;

		public bool ArticleIsActive
		{
			get { return this._articleIsActive; }
			set { this._articleIsActive = value; }
		}

		public string ErrorMessage
		{
			get
			{
				// Returns the fixed inactive-article text when ArticleIsActive is false and an
				// empty string otherwise, never null.
				if(!this.ArticleIsActive)
				{
					return "Towar jest nieaktywny";
				}
				return "";
			}
		}
    }
}
