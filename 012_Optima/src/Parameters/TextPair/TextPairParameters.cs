/*
 * Holds two strings through get and set method pairs. GetValues and GetOrderedValues both return
 * first text then second, unlike StringPairParameters, whose GetValues reverses them.
 */
namespace Parameters.TextPair
{
	internal class TextPairParameters : dWY9iZh71NAfciQn7QC.ParameterSetBase
	{
		public string GetFirstText()
		{
			return firstText;
		}
		public void SetFirstText(string value)
		{
			firstText = value;
		}

		public string GetSecondText()
		{
			return secondText;
		}
		public void SetSecondText(string value)
		{
			secondText = value;
		}
		private string firstText;
		private string secondText;

		protected override object[] GetValues()
		{
			return new object[] { GetFirstText(), GetSecondText() };
		}

		protected override object[] GetOrderedValues()
		{
			return new object[] { GetFirstText(), GetSecondText() };
		}
	}

}
