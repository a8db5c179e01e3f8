/*
 * Runs a lookup whose three parameters carry SQL text, a label and a numeric flag instead of table
 * metadata, so the table and field names stay empty. On selection the parameters are pushed into
 * an ILookupKolejkaSQLView, and the view's ResultValue is later returned as the selected fields.
 */
namespace Optima.Common.View.Lookups
{
    using System;

    [Serializable]
    public class CallLookupKolejkaSQL : Optima.Common.View.DynamicParametersLanguage.CallLookups.BaseCallLookup
    {
        public CallLookupKolejkaSQL(string param1, string param2, string param3)
            : base(param1, param2, param3)
        {
            this.m_TableName = "";

            this.m_CodeField = "";
            this.m_IDField = "";  
        }

        public override ViewId ViewId
        {
            get
            {
                // Only the exact, case-sensitive text "Waluty" selects LookupZestUK_KolejkaSQL;
                // any other Param2 selects LookupDeklPolaUK_KolejkaSQL.
                if (this.Param2 == "Waluty")
                    return ViewId.LookupZestUK_KolejkaSQL;
                else
                    return ViewId.LookupDeklPolaUK_KolejkaSQL; 
            }
        }

        public override bool ActionSelectItem(string code, int id)
        {
            ILookupKolejkaSQLView view = this.View as ILookupKolejkaSQLView;
            view.Sql = this.Param1;
            view.Text = this.Param2;
            // Param3 must be integer text: "1" gives true, other numbers give false, and
            // non-numeric text makes int.Parse throw.
            view.ConfigDB = (int.Parse(this.Param3) == 1);
            return base.ActionSelectItem(code, id);
        }

        protected override bool CanPerformLookup()
        {
            // All three parameters must be non-empty before a lookup runs.
            return (!String.IsNullOrEmpty(this.Param1) && 
                    !String.IsNullOrEmpty(this.Param2) &&
                    !String.IsNullOrEmpty(this.Param3));
        }

        public override String GetSelectedItemFields(String fieldNames)
        {
            // fieldNames is ignored.
            return (this.View as ILookupKolejkaSQLView).ResultValue;
        }

    }
}
