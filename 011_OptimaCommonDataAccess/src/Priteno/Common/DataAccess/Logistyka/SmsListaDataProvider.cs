/*
 * Lists SMS messages from CDN.Sms. extraSqlFields serves both as the loaded field list and as the
 * set forced into every load, and DataOperacji picks one date per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.DataAccess.Logistyka
{
	public class SmsListaDataProvider : ListDataProviderBase
	{
		[System.ComponentModel.Localizable(false)]
		private readonly String[] extraSqlFields = {"SMS_Telefon", "SMS_PodmiotAdresatKod", "SMS_PodmiotAdresatNazwa", "SMS_Tresc", "SMS_Wyslano", "SMS_DataDok", "SMS_Status", "SMS_NazwaNadawcy"};

		public SmsListaDataProvider(IDataContext dataContext)
			: base(dataContext, true)
		{
			KeyField = "SMS_SmsId";
			AddFields(extraSqlFields);
			AddExpression(DataOperacjiSql, "DataOperacji");
			EnableRowProcessing = true;
		}

		[System.ComponentModel.Localizable(false)]
		protected string DataOperacjiSql
		{
			// Status 0 shows the document date; any other status shows the send date.
			get { return "CASE WHEN SMS_Status=0 THEN SMS_DataDok ELSE SMS_Wyslano END"; }
		}

		protected override string From
		{
			get { return "CDN.Sms A"; }
		}

		protected override String[] DefaultSorting
		{
			get { return new[] { "SmS_Wyslano" }; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			// Adds each entry of extraSqlFields that is missing from the list, so none is added
			// twice.
			foreach (String fieldName in extraSqlFields.Where(fieldName => !fields.Contains(fieldName)))
			{
				fields.Add(fieldName);
			}
		}
	}
}
