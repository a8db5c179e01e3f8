/*
 * Tree provider over CDN.KasaPit rows, where a row with a parent id is a settlement under a root
 * document row. Root rows take their number and amount from a VAT register header when KPt_VaNId
 * is set, and otherwise from an additional-records header. Both headers are left-joined, so either
 * can be missing. No mandatory filter is applied.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
	#region using areas
	
	using Optima.Common.Helpers;
	using System.Collections.Generic;

	#endregion

    public class PitKasowyListaDataProvider : TreeDataProviderBase
    {
		#region Fields
        /// <summary>
        /// Declared here but not referenced by any member of this class.
        /// </summary>
        protected long dokumentTyp;
        #endregion
		#region Properties

		/// <summary>
		/// Key column written as an aliased SQL select expression, A.KPt_KPtId as KPtId.
		/// </summary>
		public string[] KeyFields { get; protected set; }
		#endregion

		#region Constructors
		public PitKasowyListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
            this.KeyFields = new string[] { "A.KPt_KPtId as KPtId" };

            this.KeyField = "KPt_KPtId";
            this.ParentKeyField = "KPt_ParentId";
            this.AddFields("KPt_ParentId",
                        "KPt_DataWystawienia",
                        "KPt_Data",
                        "KPt_NumerRozliczenia",
                        "KPt_KwotaRozliczenia",
                        "KPt_VanId",
                        "KPt_EdNId",
                        "KPt_BRkId",
                        "KPt_KPRId",
                        "KPt_RycId");
            // Root rows (KPt_ParentId NULL) show VaN_Dokument when linked to a VAT header,
            // otherwise EDN_NumerPelny; child rows show their own KPt_NumerRozliczenia.
            this.AddExpression("case when A.KPt_ParentId is null then case when A.KPt_VaNid is not null then VaN_Dokument else EDN_NumerPelny end else A.KPt_NumerRozliczenia end", "NumerDokumentu");
            // Mirrors NumerDokumentu, with the conditions in reverse order: child rows use
            // KPt_KwotaRozliczenia, and root rows use VaN_RazemBrutto or EDN_KwotaRazemSys.
            this.AddExpression("case when A.KPt_ParentId is not null then A.KPt_KwotaRozliczenia else case when A.KPt_VaNid is not null then VaN_RazemBrutto else EDN_KwotaRazemSys end end", "KwotaDokumentu");

            this.AddExpression("A.KPt_NumerRozliczenia", "NumerRozliczenia");
            this.AddExpression("A.KPt_DataWystawienia", "DataWystawienia");
            this.AddExpression("A.KPt_KwotaRozliczenia", "KwotaRozliczenia");
            // A NULL KPt_Data is replaced by a fixed placeholder datetime, so DataRozliczenia is
            // never NULL.
            this.AddExpression("IsNull(A.KPt_Data,convert(datetime,'1899-12-31',120))", "DataRozliczenia");
            // VaN_Typ is used when present; otherwise abs(EDN_Typ-103) is used, for example
            // EDN_Typ 104 or 102 gives 1.
            this.AddExpression("IsNull(VaN_Typ, abs(EDN_Typ-103))", "TypRejestru");
		}

		#endregion

		#region Overrides

		protected override string From
		{
			get
			{
				string result = string.Format("CDN.KasaPit A {0} {1}",
                                                                    /*{0}*/ "left outer join cdn.VaTNag on (A.KPt_VaNId = VaN_VaNID)",
                                                                    /*{1}*/ "left outer join cdn.EwidDodNag on (A.KPt_EDNId = EDN_EDNID)");
			return result;
			}
		}

		protected override string MandatoryFilter
		{
            get
            {
                return "";
            }
		}
		/// <summary>
		/// The columns are added before the base call, so the base implementation receives a list
		/// that already contains them.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{			
            fields.AddIfNotContains("KPt_ParentId");
            fields.AddIfNotContains("KPt_DataWystawienia");
            fields.AddIfNotContains("KPt_Data");
            fields.AddIfNotContains("KPt_NumerRozliczenia");
            fields.AddIfNotContains("KPt_KwotaRozliczenia");
            fields.AddIfNotContains("KPt_VanId");
            fields.AddIfNotContains("KPt_EdNId");
            fields.AddIfNotContains("KPt_BRkId");
            fields.AddIfNotContains("KPt_KPRId");
            fields.AddIfNotContains("KPt_RycId");

            
			base.UpdateRequiredFields(fields);
		}
		#endregion
	}

}
