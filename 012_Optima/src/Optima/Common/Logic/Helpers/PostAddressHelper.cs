/*
 * Formats address parts into one line and splits a combined house and local number.
 */
namespace Optima.Common.Logic.Helpers
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Text;
	
	#endregion
	
	[Localizable(false)]
	public static class PostAddressHelper
	{
		public static string GetFullAddress(	
			string street, 
			string houseNumber, 
			string localNumber, 
			string postCode, 
			string town,
			string country=""
		)
		{
			StringBuilder sb = new StringBuilder();
			// House and local numbers appear only with a street, and the local number only with a
			// house number. For example, Polna, 5, 3, 00-001, Warszawa gives "Polna 5/3, 00-001
			// Warszawa".
			if ( !String.IsNullOrEmpty(street) ) 
			{
				sb.Append( street );
				if ( !String.IsNullOrEmpty(houseNumber) ) 
				{
					sb.Append( " " );
					sb.Append( houseNumber );
					if ( !String.IsNullOrEmpty(localNumber) )
					{
						sb.Append( "/" );
						sb.Append( localNumber );
					}
				}	
			}
			if ( !String.IsNullOrEmpty(postCode) ) 
			{
				if ( sb.Length>0 ) 
					sb.Append( ", " );
				sb.Append( postCode );
			}
			if ( !String.IsNullOrEmpty(town) ) 
			{
				if ( sb.Length>0 ) 
					sb.Append( " " );
				sb.Append( town );
			}
			if ( !String.IsNullOrEmpty(country) ) 
			{
				if ( sb.Length>0 ) 
					sb.Append( ", " );
				sb.Append( country );
			}
			return sb.ToString();
		}
		public static void ConvertHouseNumber( ref string houseNumber, ref string localNumber )
		{
			if ( String.IsNullOrEmpty(localNumber) )
			{
 				// The split happens only when the local number is empty, and only on exactly one
 				// slash: "12/4" becomes 12 and 4, while "12/4/1" stays as it is.
 				string[] parts= houseNumber.Split(new char[] { '/' });
				if ( parts.Length==2  )
				{
					houseNumber= parts[0];
					localNumber= parts[1];
				}
			}
		}

	}
}
