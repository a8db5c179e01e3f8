/*
 * Holds a currency symbol together with two rate values, KursL and KursM. The constructor sets all
 * three public fields.
 */
namespace Optima.Common.DataAccess.Slowniki.Entities
{
	public struct KursWalutyStruct
	{
		public KursWalutyStruct(string symbolWaluty, decimal kursL, decimal kursM)
            : this()
        {
            this.SymbolWaluty = symbolWaluty;
            this.KursL = kursL;
            this.KursM = kursM;
		}
		public decimal KursL;
		public decimal KursM;
		public string SymbolWaluty;
	}
}
