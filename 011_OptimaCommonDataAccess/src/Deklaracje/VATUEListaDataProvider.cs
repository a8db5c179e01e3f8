/*
 * Lists VATUE-family declarations using a mandatory IN filter built by the write-only
 * TypDeklarFilter, which the constructor sets to VATUE. Choosing VATUE also includes its
 * correction type, while any other type filters on that type alone. The correction column is
 * redefined here.
 */
using System;
using System.Collections.Generic;
using Optima.Common.DataAccess;
using CDNDeklaracje;
using Optima.Common.DataAccess.Deklaracje;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class VATUEListaDataProvider : DeklaracjeCommonDataProvider
    {
        private string typyDeklaracji = "";

        public VATUEListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.TypDeklarFilter = TypDeklarEnum.VATUE;
            // A DkN_Numer of 0 shows empty for VATUE and VATUEKorekta but "0" for other types;
            // numbers above 0 always show their digits.
            this.AddExpression(String.Format("CASE WHEN DkN_Numer>0 THEN CAST(DkN_Numer AS VARCHAR(3)) ELSE CASE WHEN DkN_TypDeklar IN({0},{1}) THEN '' ELSE CAST(DkN_Numer AS VARCHAR(3)) END END", (int)TypDeklarEnum.VATUE, (int)TypDeklarEnum.VATUEKorekta), "Korekta");
        }

        protected override string MandatoryFilter
        {
            get { return String.Format("DkN_TypDeklar IN({0})", typyDeklaracji); }
        }

        public TypDeklarEnum TypDeklarFilter
        {
            set
            {

                if (value == TypDeklarEnum.VATUE)
                    typyDeklaracji = ((int)TypDeklarEnum.VATUE).ToString() + ", " + ((int)TypDeklarEnum.VATUEKorekta).ToString(); 
                else
                    typyDeklaracji = ((int)value).ToString();
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Ensures these columns are fetched even when the caller did not request them.
            fields.AddIfNotContains("DkN_TypDeklar");
            fields.AddIfNotContains("DkN_RokMiesiac");
        }

        public void UpdateSchema()
        {
            RaiseSchemaChanged(true);
        }
    }
}
