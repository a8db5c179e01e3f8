/*
 * Lists rows of CDN.BnkNazwy keyed by BNa_BNaId, showing the acronym, both name columns, city,
 * number and inactive flag, sorted by BNa_Akronim. Because it derives from AllItemDataProvider,
 * two overrides supply that base class's all-item settings: a gender value and the column
 * BNa_Akronim. The mandatory filter keeps whatever condition the base class returns and adds
 * BNa_BNaID>1. BNa_Nieaktywny is always requested, even when a caller does not ask for it.
 */
namespace Optima.Common.DataAccess.KasaBank
{
    using System.Collections.Generic;
    using Optima.Common.Enums;
    using Optima.Common.Helpers;
    using Optima.Common.DataAccess.Helper;
    using static Optima.Common.DataAccess.Helper.AllItem;

    public class BNaListaDataProvider : AllItemDataProvider
    {
        /// <summary>
        /// DefaultSorting returns this one array instance on every call.
        /// </summary>
        private readonly string[] sortByFields;

        public BNaListaDataProvider( IDataContext dataContext ) : base(dataContext)
		{
            
			sortByFields = new string[] { "BNa_Akronim" };
            KeyField = "BNa_BNaId";
            AddFields( new string[]
					  {
						  "BNa_Akronim", 
						  "BNa_Nazwa1", 
						  "BNa_Miasto",
						  "BNa_Numer",
						  "BNa_Nazwa2",
                          "BNa_Nieaktywny"
					  } );
		}
		#region Protected properties - Właściwości zabezpieczone

		protected override string From
		{
            get
            {
                return "CDN.BnkNazwy A";
            }
		}

        /// <summary>
        /// The base class's required fields are added first. AddIfNotContains then adds
        /// BNa_Nieaktywny without duplicating it.
        /// </summary>
        protected override void UpdateRequiredFields( IList<string> fields )
		{
            base.UpdateRequiredFields( fields );

            fields.AddIfNotContains( "BNa_Nieaktywny" );
		}

        protected override string MandatoryFilter
        {
            get
            {
                string mandatoryFilter = base.MandatoryFilter;

                // The base filter is wrapped in parentheses so an OR inside it cannot escape the
                // id check. For example, a base filter "X OR Y" becomes "(X OR Y) AND
                // BNa_BNaID>1", whereas without the parentheses rows matching Y would pass
                // regardless of id. A null or empty base filter leaves only the id condition.
                if( !string.IsNullOrEmpty( mandatoryFilter ) )
                    mandatoryFilter = "(" + mandatoryFilter + ") AND BNa_BNaID>1";
                else
                    mandatoryFilter = "BNa_BNaID>1";
                    
                return mandatoryFilter;
            }
        }

        protected override string[] DefaultSorting
        {
			get { return sortByFields; }
        }

        protected override AllItemGenders AllItemGender
        {
            get
            {
                return AllItemGenders.NonMasculine;
            }
        }

        protected override string AllItemValueField
        {
            get
            {
                return "BNa_Akronim";
            }
        }
		#endregion
	}
}
