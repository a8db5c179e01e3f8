/*
 * Collects the non-empty Telefon, GSM and TelefonSms values of an IPrzedstawiciel in that order,
 * keeping duplicates; a null object gives an empty list.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using Optima.Common.Helpers;
using CDNHeal;
namespace Optima.Common.Logic.Helpers
{
	public class PrzedstawicielHelper
	{
		public List<string> ListaTelefonow(IPrzedstawiciel przedstawiciel)
		{
			List<string> list = new List<string>();

			if(przedstawiciel != null)
			{
				if(!przedstawiciel.Telefon.IsNullOrEmpty())
					list.Add(przedstawiciel.Telefon);
				if(!przedstawiciel.GSM.IsNullOrEmpty())
					list.Add(przedstawiciel.GSM);
				if(!przedstawiciel.TelefonSms.IsNullOrEmpty())
					list.Add(przedstawiciel.TelefonSms);
			}
			return list;
		}
	}
}
