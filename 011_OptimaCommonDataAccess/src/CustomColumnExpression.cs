/*
 * Describes a computed column: a data expression, an alias, and a list of conditional style
 * expressions. Setting the expression or the alias raises PropertyChanged, so bound UI can follow
 * the change. Adding or removing style expressions through the exposed list raises no event.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace Optima.Common.DataAccess
{
	[Localizable(false)]
	public class CustomColumnExpression: INotifyPropertyChanged
	{
		public CustomColumnExpression()
		{
			dataExpression = string.Empty;
			alias = string.Empty;
			styleExpressions = new List<CustomColumnStyleExpression>();
		}

		public CustomColumnExpression(string dataExpression, string alias)
		{
			this.dataExpression = string.Empty;
			this.alias = string.Empty;
			styleExpressions = new List<CustomColumnStyleExpression>();
			this.dataExpression = dataExpression;
			this.alias = alias;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string DataExpression
		{
			get { return dataExpression; }
			set
			{
				// The event fires only on a real change, so setting the same value twice does not
				// notify listeners.
				if (value != dataExpression)
				{
					dataExpression = value;
					OnPropertyChanged("DataExpression");
				}
			}
		}

		public string Alias
		{
			get { return alias; }
			set
			{
				if (value != alias)
				{
					alias = value;
					OnPropertyChanged("Alias");
				}
			}
		}

		public List<CustomColumnStyleExpression> StyleExpressions
		{
			get { return styleExpressions; }
		}

		public bool HasStyleExpressions
		{
			get { return StyleExpressions.Count > 0; }
		}

		public string GetStyleAlias()
		{
			// An alias of "Price" gives "Price_Style".
			return Alias + "_Style";
		}

		private void OnPropertyChanged(string propertyName)
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot cause a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		private string dataExpression;
		private string alias;
		private readonly List<CustomColumnStyleExpression> styleExpressions;
	}
}
