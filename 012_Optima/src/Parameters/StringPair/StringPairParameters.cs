/*
 * Holds two strings through get and set method pairs. GetValues returns them reversed, second
 * before first, so the value given to SetFirstValue lands in the second slot.
 */
namespace Parameters.StringPair
{
	internal class StringPairParameters : dWY9iZh71NAfciQn7QC.ParameterSetBase
	{
		public string GetFirstValue()
		{
			return firstValue;
		}
		public void SetFirstValue(string value)
		{
			firstValue = value;
		}

		public string GetSecondValue()
		{
			return secondValue;
		}
		public void SetSecondValue(string value)
		{
			secondValue = value;
		}
		private string firstValue;
		private string secondValue;

		protected override object[] GetValues()
		{
			return new object[] { GetSecondValue(), GetFirstValue() };
		}
	}

}
