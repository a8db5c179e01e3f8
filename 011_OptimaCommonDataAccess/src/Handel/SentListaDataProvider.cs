/*
 * Lists SentZgloszenia rows of one kind, chosen by the rodzaj value passed to the constructor and
 * applied through MandatoryFilter. Subquery expressions add the product name and a comma-separated
 * list of related document numbers, and UpdateRequiredFields keeps the numbering, entity and
 * status columns in every result.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
  public class SentListaDataProvider:ListDataProviderBaseWithSubqueryExpressions
  {
    /// <summary>
    /// Set once in the constructor and read by MandatoryFilter.
    /// </summary>
    private int m_Rodzaj = 0;

    private readonly string[] m_DefaultSortingFields = { "Sent_NumerString", "Sent_NumerNr" };

    public string SystemCurrencySymbol = string.Empty;

    /// <summary>
    /// The rodzaj value decides which kind of record this instance lists; a value with no matching
    /// rows gives an empty list.
    /// </summary>
    public SentListaDataProvider(IDataContext dataContext, int rodzaj)
      : base(dataContext)
    {
      m_Rodzaj = rodzaj;
      KeyField = "Sent_SentID";
      AddFields("Sent_NumerPelny", "Sent_NumerString", "Sent_NumerNr", "Sent_NumerSentPuesc", "Sent_KodCN", 
        "Sent_Status", "Sent_DataPrzewozu", "Sent_DataDok", "Sent_PodId", "Sent_PodmiotTyp", "Sent_PodNazwa", "Sent_DataWyslaniaPuesc");

      AddExpression("Twr.Twr_Nazwa", "Towar");
      // Concatenates the full numbers of related TraNag documents (relation document type 351)
      // with FOR XML PATH, then STUFF removes the leading ", ". For example, ", A/1, B/2" becomes
      // "A/1, B/2". With no related documents the result is NULL.
      AddExpression(
        @"STUFF(
(
  SELECT ', ' + CAST([Trn_NumerPelny] AS VARCHAR(MAX))
     FROM CDN.TraNag INNER JOIN CDN.DokRelacje ON TrN_TrNID = DoR_ParentId AND TrN_TypDokumentu = DoR_ParentTyp AND DoR_DokumentTyp = 351
	 WHERE DoR_DokumentId = Sent_SentID
     FOR XML PATH('')
) ,1,2,'')",
       "Dokumenty");

      // Codes 1 and 2 map to fixed texts; any other value, including NULL, gives an empty string.
      AddExpression(@"CASE Sent_PlaceOfControl    
WHEN 1 THEN 'W miejscu rozładunku towaru'   
WHEN 2 THEN 'W miejscu wskazanym'   
ELSE ''
END ", "PlaceOfControl");
      
      DeclareCustomFields(m_DefaultSortingFields);
      
    }

    protected override string From
    {
      get
      {
        return
          @"CDN.SentZgloszenia A 
                    LEFT OUTER JOIN CDN.Towary Twr ON Twr.Twr_TwrId=A.Sent_TwrId";
      }
    }

    protected override string MandatoryFilter
    {
      // The integer is concatenated directly into the filter, so 2 gives "Sent_Rodzaj = 2".
      get { return ("Sent_Rodzaj = " + m_Rodzaj); }
    }

    protected override string[] DefaultSorting
    {
      get { return m_DefaultSortingFields; }
    }
    
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// The default sorting columns are among the names kept required here.
			fields.AddIfNotContains("Sent_NumerString");
			fields.AddIfNotContains("Sent_NumerNr");
			fields.AddIfNotContains("Sent_PodmiotTyp");
			fields.AddIfNotContains("Sent_PodId");
			fields.AddIfNotContains("Sent_Status");
		}
    
  }
}
