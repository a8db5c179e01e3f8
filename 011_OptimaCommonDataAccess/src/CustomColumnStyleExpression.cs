/*
 * Pairs a condition string with a style value for one custom column. Neither property raises a
 * change notification.
 */
using System.ComponentModel;

namespace Optima.Common.DataAccess
{
	[Localizable(false)]
	public class CustomColumnStyleExpression
	{
		public CustomColumnStyleExpression()
		{
			condition = string.Empty;
			value = string.Empty;
		}

		public CustomColumnStyleExpression(string condition, string value)
		{
			this.condition = string.Empty;
			this.value = string.Empty;
			this.Condition = condition;
			this.Value = value;
		}

		public string Condition
		{
			get { return condition; }
			set { condition = value; }
		}

		public string Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		private string condition;
		private string value;
	}
}
