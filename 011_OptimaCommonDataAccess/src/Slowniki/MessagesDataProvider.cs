/*
 * Lists the mail messages of one folder, or of all system folders of one type, limited to the mail
 * accounts the logged-in operator may see. The constructor reads those account IDs once and keeps
 * them as a filter. MandatoryFilter combines that filter with a folder condition built from MFLID,
 * MFLTyp and FolderWspolny each time it is read, so set those properties before querying. Computed
 * columns fall back to values stored on the message when the From joins find no row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CDNBase;
using System.ComponentModel;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Slowniki
{
    public class MessagesDataProvider : ListDataProviderBase
    {
        private IFilterBuilder mkeidFilter;
        
        [Localizable(false)]
        private string[] m_Fields;

        public MessagesDataProvider(IDataContext dataContext) : base(dataContext, true)
        {
            // These names are both the selected columns and the list forced in
            // UpdateRequiredFields. Four of them are defined as expressions just below.
            m_Fields = new string[] { "MWD_Priorytet", "Flaga_Przeczytane", "MWD_Flaga", "MWD_MKEID", "MWD_Zalaczniki", "MWD_Od", "MWD_Adresaci", "MWD_Temat", "MWD_TematTresc", "Ope_Kod", "MWD_Odebrano", "MWD_OdebranoData", "MWD_Wyslano", "MWD_WyslanoData", "MKE_Nazwa", "MWD_Watek", "Podmiot_Kod", "Podmiot_Nazwa", "Dotyczy_Kod", "MWD_Tresc", "MWD_DoWiadomosci", "MWD_UkrytyDW", "MWD_NumerPelny", "MWD_NumerString", "MWD_NumerNr"};
            KeyField = "MWD_MWDID";
            AddFields(m_Fields);
            // The value has two bits: 2 when the operator's read mark is non-zero, plus 1 when
            // MWD_PodpisTyp is non-zero. A read, signed message gives 3.
            AddExpression("CAST( ( (Case when ISNULL(MWP_Przeczytane,0)=0 then 0 Else 2 End) + (Case when ISNULL(MWD_PodpisTyp,0)=0 then 0 Else 1 End) ) AS TINYINT)", "Flaga_Przeczytane");
            AddExpression("ISNULL(Adresat.Pod_Kod, MWD_PodmiotAdresatKod)", "Podmiot_Kod");
            // For Pod_PodmiotTyp 3, Pod_Nazwa1 and Pod_Nazwa2 are joined with one space only when
            // Pod_Nazwa2 is non-empty, since SIGN(LEN()) is 0 or 1.
            AddExpression("ISNULL(\r\nCASE WHEN Adresat.Pod_PodmiotTyp = 3 THEN Adresat.Pod_Nazwa1 + SPACE(SIGN(LEN(Adresat.Pod_Nazwa2))) + Adresat.Pod_Nazwa2\r\nELSE Adresat.Pod_Nazwa1 \r\nEND\r\n,MWD_PodmiotAdresatNazwa)", "Podmiot_Nazwa");
            AddExpression("ISNULL(Dotyczy.Pod_Kod, MWD_PodmiotDotyczyKod)", "Dotyczy_Kod");
            // The size is divided by 1024 to two decimals, so 1536 gives 1.50.
            AddExpression("CAST(  (CAST ([MWD_Rozmiar] AS decimal(12,2))/1024) AS decimal (12,2))", "MWD_Rozmiar");

	        int iDostepDoKontInnychOp = Context.OptimaAccess.LoginInfo.OperatorParam.DostepDoKontInnychOperatorow;

	        using (var adoSession = Context.OptimaAccess.CreateSession())
	        {
	            ADODB.Connection m_conn = adoSession.ConfigConnection;

	            // By default only accounts linked to this operator in CDN.MailUzytkownicyKont are
	            // read. Accounts with MKE_NieWyswietlaj set are excluded in both queries.
	            var strRecSetSQL = "SELECT MUK_MKEID FROM CDN.MailUzytkownicyKont JOIN CDN.MailKontaEMail ON MUK_MKEID=MKE_MKEID WHERE MKE_NieWyswietlaj=0 AND MUK_OpeID=" + Context.OptimaAccess.LoginInfo.OperatorID.ToString();
	            if (iDostepDoKontInnychOp != 0)
	            {
	                strRecSetSQL = "SELECT MKE_MKEID FROM CDN.MailKontaEMail WHERE MKE_NieWyswietlaj=0";
	            }

	            object RecordsAffected;
	            ADODB._Recordset objRec = m_conn.Execute(strRecSetSQL, out RecordsAffected, (int) ADODB.CommandTypeEnum.adCmdText);

	            // When no account is visible, an always-false condition is used so the list shows
	            // no messages. Without a filter, no account restriction would be added.
	            if (objRec.BOF || objRec.EOF)
	            {
		            mkeidFilter = DataContext.Where.Equals("1", "0");
	            }
	            else
	            {
		            object[] intArray = new object[objRec.RecordCount];

		            for (int intCurrOfl = 0; intCurrOfl < objRec.RecordCount; intCurrOfl++)
		            {
			            intArray[intCurrOfl] = Convert.ToInt32(objRec.Fields[0].Value);
			            objRec.MoveNext();
		            }

		            mkeidFilter = DataContext.Where.In("MWD_MKEID", intArray);
	            }
	        }

        }

        protected override string From
        {
            get
            {
                // The query text is rebuilt on every read, so read marks are joined for the
                // current operator. The subject joins match only messages whose MWD_BazaGUID
                // equals the logged-in firm's GUID; otherwise the ISNULL fallbacks apply.
                return "CDN.MailWiadomosci " +
                    " INNER JOIN CDN.MailIdentyfikatory ON MWD_MWDID=MID_MWDID " +
                    " LEFT OUTER JOIN CDN.MailWiadomosciPrzeczytane ON MWD_MWDID=MWP_MWDID" +
                    " AND MWP_OpeID=" + Context.OptimaAccess.LoginInfo.OperatorID.ToString() +
                    " LEFT OUTER JOIN " + Context.OptimaAccess.FullCompanyDatabaseName + ".CDN.PodmiotyView AS Adresat" +
                    " ON MWD_PodmiotAdresatTyp=Adresat.Pod_PodmiotTyp AND MWD_PodmiotAdresatID=Adresat.Pod_PodId AND MWD_BazaGUID = '" + Context.OptimaAccess.LoginInfo.Firm.GUID + "' " +
                    " LEFT OUTER JOIN " + Context.OptimaAccess.FullCompanyDatabaseName + ".CDN.PodmiotyView AS Dotyczy" +
                    " ON MWD_PodmiotDotyczyTyp=Dotyczy.Pod_PodmiotTyp AND MWD_PodmiotDotyczyID=Dotyczy.Pod_PodId AND MWD_BazaGUID = '" + Context.OptimaAccess.LoginInfo.Firm.GUID + "' " +
                    " LEFT OUTER JOIN CDN.MailKontaEMail ON MWD_MKEID=MKE_MKEID " +
                    " LEFT OUTER JOIN CDN.Operatorzy ON MWD_OpeID=Ope_OpeID ";
            }
        }

        public int MFLID { get; set; }

        public int MFLTyp { get; set; }

        public bool FolderWspolny { get; set; }

        /// <summary>
        /// Returns the same account filter instance that the constructor built.
        /// </summary>
        public IFilterBuilder GetMKEIDfilter()
        {
        	return mkeidFilter;
        }

        protected override string MandatoryFilter
        {
            get 
            {
                // By default, messages in the folder whose ID is MFLID are selected.
                IFilterBuilder whereCond = DataContext.Where.Equals("MID_MFLID", MFLID);

                // Shared mode ignores MFLID and takes every folder with MFL_Systemowy 1 and
                // MFL_TYP equal to MFLTyp.
                if (FolderWspolny)
                {
                    whereCond  = 
                        DataContext.Where.In("MID_MFLID", 
                                DataContext.Query.Select("MFL_MFLID")
                                    .From("CDN.MailFoldery")
                                    .Where(
                                    DataContext.Where.Equals("MFL_Systemowy", "1")
                                        .And.Equals("MFL_TYP", MFLTyp)
                                    )
                                );
                }

                // Both folder modes also require the message to belong to one of the operator's
                // accounts.
                if (mkeidFilter != null)
                {
                    whereCond.And.Condition(mkeidFilter);
                }

                return whereCond.ToString(); 
            }
        }  
      
        /// <summary>
        /// Adds any m_Fields entry that is not yet present. MWD_Rozmiar is not in m_Fields, so it
        /// is not forced.
        /// </summary>
        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            foreach (string m_Field in m_Fields)
            {
                if(!fields.Contains(m_Field)) fields.Add(m_Field);
            }
        }
    }
}
