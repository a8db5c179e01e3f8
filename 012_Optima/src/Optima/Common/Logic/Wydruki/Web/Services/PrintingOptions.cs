/*
 * Carries optional filter and sorting text that PrintingHandler applies to a printout before
 * printing or exporting.
 */
namespace Optima.Common.Logic.Wydruki.Web.Services
{
    public class PrintingOptions
    {
		/// <summary>
		/// Null or empty means SetFilter is not called.
		/// </summary>
		public string Filter { get; set; }

		public string Sorting { get; set; }
	}
}
