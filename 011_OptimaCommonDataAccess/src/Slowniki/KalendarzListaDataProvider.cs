/*
 * Declares a list over CDN.Kalendarze keyed by KAL_KalId with three columns. Those columns are
 * also forced into every required-field list.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class KalendarzListaDataProvider : ListDataProviderBase
    {
        public KalendarzListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "KAL_KalId";
            
            AddFields(new[] {
				"KAL_Nazwa",
				"KAL_Akronim",
				"KAL_Nieaktywny"});

        }
        
        protected override string From 
        {
            get { return "CDN.Kalendarze"; }
        }
		
		/// <summary>
		/// The base fields are added first, then each of these three columns is added if it is
		/// missing. A caller that narrows the columns still gets them, with no duplicates.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
		    base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("KAL_Akronim");
            fields.AddIfNotContains("KAL_Nazwa");
            fields.AddIfNotContains("KAL_Nieaktywny");
        }

    }

}
