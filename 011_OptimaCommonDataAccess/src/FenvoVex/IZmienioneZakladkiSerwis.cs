/*
 * Declares a service that takes a dictionary of integer keys to integer lists and returns a
 * dictionary of the same shape.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.Common;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.FenvoVex
{
	public interface IZmienioneZakladkiSerwis
	{
		IDictionary<int, IList<int>> PobierzZmienioneZakladki(IDictionary<int, IList<int>> zapisyPracownikow);
	}
}
