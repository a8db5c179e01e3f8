/*
 * Supplies a tree-shaped list over the CDN.Wymiary table. The constructor sets the key and
 * parent-key columns and the selected columns, From names the source table with alias A,
 * UpdateRequiredFields puts the same columns on the required list after the base entries, and
 * DefaultSorting orders rows by Wyy_WyyID.
 */
namespace Optima.Common.DataAccess.Slowniki
{
	using System.Collections.Generic;
	using Optima.Common.DataAccess;
	using Optima.Common.Helpers;
	
    public class WymiaryListaDataProvider : TreeDataProviderBase
    {
		public WymiaryListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
            // The parent column links each row to its parent for the tree base, and it also
            // appears among the selected and required columns below.
            ParentKeyField = "Wyy_ParentID";
            KeyField = "Wyy_WyyID";
			
			AddFields(new string[]
                        {
                            "Wyy_Kod",
                            "Wyy_Opis",
                            "Wyy_Nazwa",
                            "Wyy_ParentID",
                            "Wyy_Typ",
                            "Wyy_TypWymiaru",
                            "Wyy_SlownikTyp",
                            "Wyy_SlownikId",
                            "Wyy_Wartosc",
                            "Wyy_Systemowy",
                            "Wyy_Aktywny",
                            "Wyy_KontoNumer"
			        });
		}		
		
		protected override string From 
		{
			get { return "CDN.Wymiary A"; }		
		}
		
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			// The base entries come first, and the Wyy_ columns follow, including the key
			// Wyy_WyyID, which is not in the AddFields list.
			base.UpdateRequiredFields(fields);
			
			fields.AddIfNotContains("Wyy_WyyID");
			fields.AddIfNotContains("Wyy_Kod");
			fields.AddIfNotContains("Wyy_Opis");
			fields.AddIfNotContains("Wyy_Nazwa");
            fields.AddIfNotContains("Wyy_ParentID");
            fields.AddIfNotContains("Wyy_Typ");
            fields.AddIfNotContains("Wyy_TypWymiaru");
            fields.AddIfNotContains("Wyy_SlownikTyp");
            fields.AddIfNotContains("Wyy_SlownikId");
            fields.AddIfNotContains("Wyy_Wartosc");
            fields.AddIfNotContains("Wyy_Systemowy");
            fields.AddIfNotContains("Wyy_Aktywny");
            fields.AddIfNotContains("Wyy_KontoNumer");
		}
		
		/// <summary>
		/// Sorts by the key column alone.
		/// </summary>
		readonly string[] _defaultSorting = 
        {
        	"Wyy_WyyID"
        };
		
		protected override string[] DefaultSorting 
		{
			get { return _defaultSorting; }
		}		
	}
}
