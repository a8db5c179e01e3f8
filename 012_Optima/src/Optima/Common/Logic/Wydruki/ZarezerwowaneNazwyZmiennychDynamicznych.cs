/*
 * Reserved dynamic-variable names for e-mail sender, recipient, copy and attachment file prefix,
 * each string equal to its field name.
 */
namespace Optima.Common.Logic.Wydruki
{
	using System.Web;
	using System.ComponentModel;

	[Localizable(false)]
	public static class ZarezerwowaneNazwyZmiennychDynamicznych
	{
		public static string EMAIL_FROM = "EMAIL_FROM";
		public static string EMAIL_TO = "EMAIL_TO";
		public static string EMAIL_CC = "EMAIL_CC";
		public static string EMAIL_ATTACHFILEPREFIX = "EMAIL_ATTACHFILEPREFIX";
	}
}
