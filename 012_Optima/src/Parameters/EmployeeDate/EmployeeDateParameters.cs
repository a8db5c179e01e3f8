/*
 * Holds an employee acronym, set and read through a method pair, and a date string in Data.
 * GetValues and GetOrderedValues both return the acronym followed by the date.
 */
namespace Parameters.EmployeeDate
{
	internal class EmployeeDateParameters : dWY9iZh71NAfciQn7QC.ParameterSetBase
	{
		public string GetEmployeeAcronym()
		{
			return employeeAcronym;
		}
		public void SetEmployeeAcronym(string value)
		{
			employeeAcronym = value;
		}

		public string Data
		{
			get
			{
				return data;
			}
			set
			{
				data = value;
			}
		}
		private string data;

		protected override object[] GetValues()
		{
			return new object[] { GetEmployeeAcronym(), Data };
		}

		protected override object[] GetOrderedValues()
		{
			return new object[] { GetEmployeeAcronym(), Data };
		}

		private string employeeAcronym;
	}

}
