/*
 * Delegate that builds a data source object from a collection and a filter string.
 */
using CDNBase;
using System.Collections.Generic;

namespace Optima.Common.View.Presenters {
	public delegate object GetDataSourceDelegate(ICollection collection, string filter);
}
