// BiAnalysesListHelper: missing from the first commit; written from its caller, OpListForm, which
// hands a BI report the keys of the list's selected (or current) items as its context parameters,
// the way OpEditForm does for its one item: a TypAndId key gives its type and id, any other
// convertible key its invariant text.
using System;
using System.Collections.Generic;
using System.Globalization;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms
{
	public class BiAnalysesListHelper
	{
		public List<string> GetContextParameters(IListControl listControl, IListPresenterBase presenter)
		{
			var parameters = new List<string>();
			if (listControl == null)
			{
				return parameters;
			}
			foreach (object key in listControl.GetSelectedOrCurrent())
			{
				var typAndId = key as TypAndId;
				if (typAndId != null)
				{
					parameters.Add(typAndId.Typ.ToString(CultureInfo.InvariantCulture));
					parameters.Add(typAndId.Id.ToString(CultureInfo.InvariantCulture));
				}
				else if (key is IConvertible)
				{
					parameters.Add(((IConvertible)key).ToString(CultureInfo.InvariantCulture));
				}
			}
			return parameters;
		}
	}
}
