/*
 * Runs a command that the caller sets up against a company or config connection, and loads the
 * whole result into a DataTable.
 */
using System;
using System.Data;

namespace Optima.Common.DataAccess
{
	public class DataAccessHelper
	{
		public DataAccessHelper(IDataContext dataContext)
		{
			this.dataContext = dataContext;
		}

		public DataTable GetCompanyTable(Action<IDbCommand> commandCreation)
		{
			return GetTable(commandCreation, dataContext.CreateCompanyConnection());
		}

		public DataTable GetConfigTable(Action<IDbCommand> commandCreation)
		{
			return GetTable(commandCreation, dataContext.CreateConfigConnection());
		}

		private DataTable GetTable(Action<IDbCommand> commandCreation, IDbConnection dbConnection)
		{
			// The using block disposes the connection when the method returns.
			// CommandBehavior.CloseConnection also closes it when the reader closes.
			using (IDbConnection connection = dbConnection)
			{
				IDbCommand cmd = connection.CreateCommand();
				// The callback must set up the command text and parameters before it runs.
				commandCreation(cmd);
				IDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

				DataTable table = new DataTable();
				table.Load(reader);
				return table;
			}
		}

		private readonly IDataContext dataContext;
	}
}
