/*
 * Carries the acronym, start date string and rate that ChangeEmployeeRateCommand writes after its
 * update. The two value lists differ in order: GetValues gives acronym, rate, date, while
 * GetOrderedValues gives acronym, date, rate.
 */
namespace Parameters.EmployeeRate
{
	internal class EmployeeRateParameters : dWY9iZh71NAfciQn7QC.ParameterSetBase
	{
		public string GetEmployeeAcronym()
		{
			return employeeAcronym;
		}
		public void SetEmployeeAcronym(string value)
		{
			employeeAcronym = value;
		}

		public string DataOd
		{
			get
			{
				return dataOd;
			}
			set
			{
				dataOd = value;
			}
		}
		private string dataOd;

		public decimal Stawka
		{
			get
			{
				return stawka;
			}
			set
			{
				stawka = value;
			}
		}
		private decimal stawka;
		private string employeeAcronym;

		protected override object[] GetValues()
		{
			return new object[] { GetEmployeeAcronym(), Stawka, DataOd };
		}

		protected override object[] GetOrderedValues()
		{
			return new object[] { GetEmployeeAcronym(), DataOd, Stawka };
		}
	}

}
