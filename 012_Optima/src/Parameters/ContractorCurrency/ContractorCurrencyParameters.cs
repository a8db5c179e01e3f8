/*
 * Holds a contractor name and a currency as two string properties. GetValues hands them to the
 * base class in that order, name first.
 */
namespace Parameters.ContractorCurrency
{
	internal class ContractorCurrencyParameters : dWY9iZh71NAfciQn7QC.ParameterSetBase
	{
		public string kontrahent_nazwa
		{
			get
			{
				return contractorName;
			}
			set
			{
				contractorName = value;
			}
		}
		private string contractorName;

		public string waluta
		{
			get
			{
				return currency;
			}
			set
			{
				currency = value;
			}
		}
		private string currency;

		protected override object[] GetValues()
		{
			return new object[] { kontrahent_nazwa, waluta };
		}
	}

}
