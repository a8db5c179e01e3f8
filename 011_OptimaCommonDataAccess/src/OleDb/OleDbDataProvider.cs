/*
 * Builds an OLE DB connection string from provider, data source and optional extended properties
 * parts, and runs SQL text against that source. Each part setter stores the new value and rebuilds
 * the connection string only when both provider and data source are non-empty. Changing the
 * provider or data source while the other is still empty clears the string instead. Commands and
 * selects use the connection held by OpenConnection when there is one. Otherwise they open a
 * short-lived connection from the current string and close it before returning.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;


namespace Optima.Common.DataAccess.OleDb
{
    /// <summary>
    /// Provides functionality for providing data from OleDb data sources. It must be inherited.
    /// </summary>
    public abstract class OleDbDataProvider : IDisposable
	{
        /// <summary>
        /// Format patterns shared by both builder methods. AppendFormat puts the part value in
        /// place of {0}, so "Provider={0}" with "P" gives "Provider=P".
        /// </summary>
        private static readonly string onCreateConnectionStringOldProviderString = "Provider={0}";
        private static readonly string onCreateConnectionStringOldDataSourceString = "Data Source={0}";
        private static readonly string onCreateConnectionStringOldExtendedPropertiesString = "Extended Properties='{0}'";
        private static readonly string onCreateConnectionStringOldSemicolon = ";";

        private string providerString;
        private string dataSourceString;
        private string extendedPropertiesString;
        private OleDbConnection activeConnection;
        private string connectionString;

        /// <summary>
        /// Initializes connection string parts with empty values.
        /// </summary>
        protected OleDbDataProvider()
        {
            // Every part starts empty, so the setters' IsNullOrEmpty checks see no provider or
            // data source until a derived class sets them. Assigning an empty string to a part is
            // then treated as no change.
            this.providerString = string.Empty;
            this.dataSourceString = string.Empty;
            this.extendedPropertiesString = string.Empty;
            this.connectionString = string.Empty;
        }
		
		/// <summary>
		/// Opens active connection.
		/// </summary>	
        public void OpenConnection()
		{
			// A connection that is already held is closed and disposed first, so calling this
			// twice leaves only the newest connection.
			if (ActiveConnection != null)
				CloseConnection();
			// The field is assigned before Open, so if Open throws it still holds the unopened
			// connection, and a later CloseConnection or Dispose releases it.
			ActiveConnection = new OleDbConnection(ConnectionString);
			ActiveConnection.Open();
		}
		
		/// <summary>
		/// Closes active connection if exists.
		/// </summary>	
        public void CloseConnection()
		{
			if (ActiveConnection != null)
			{
				ActiveConnection.Close();
				ActiveConnection.Dispose();
				// Clearing the field makes the Execute methods fall back to a temporary
				// connection, and a repeated call does nothing.
				ActiveConnection = null;
			}
		}

        /// <summary>
        /// Provides an active connection for class instance.
        /// </summary>
        protected OleDbConnection ActiveConnection
        {
            get { return this.activeConnection; }
            private set { this.activeConnection = value; }
        }
        
        /// <summary>
        /// Provides a full valid connection string for class instance.
        /// </summary>
        protected string ConnectionString
        {
            get { return this.connectionString; }
            private set { this.connectionString = value; }
        }

        /// <summary>
        /// Provider string value for connection string.
        /// </summary>
        protected string ProviderString
        {
            get { return this.providerString; }
            set 
            {
                // Strings compare by value, so assigning the same text skips the rebuild. With
                // data source "D" already set, assigning "P" rebuilds from Provider=P and Data
                // Source=D; with the data source empty, the string is cleared.
                if (value != this.providerString)
                {
                    this.providerString = value;
                    if (!string.IsNullOrEmpty(this.dataSourceString))
                    {
                        this.CreateConnectionString();
                    }
                    else
                    {
                        this.ConnectionString = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Data source string value for connection string.
        /// </summary>
        protected string DataSourceString
        {
            get { return this.dataSourceString; }
            set 
            {
                if (value != this.dataSourceString)
                {
                    this.dataSourceString = value;
                    // Mirrors the ProviderString setter: the string is built only when a provider
                    // is present, and is cleared otherwise.
                    if (!string.IsNullOrEmpty(this.providerString))
                    {
                        this.CreateConnectionString();
                    }
                    else
                    {
                        this.ConnectionString = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Extended properties string value for connection string.
        /// </summary>
        protected string ExtendedPropertiesString
        {
            get { return this.extendedPropertiesString; }
            set 
            {
                if (value != this.extendedPropertiesString)
                {
                    this.extendedPropertiesString = value;
                    // Unlike the other two setters, this one never clears the string. If a
                    // required part is missing, the current string is left as it is and the new
                    // value is picked up by the next rebuild.
                    if ((!string.IsNullOrEmpty(this.providerString)) && (!string.IsNullOrEmpty(this.dataSourceString)))
                    {
                        this.CreateConnectionString();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a valid connection string from property values.
        /// </summary>
        protected void CreateConnectionStringOld()
        {
            StringBuilder connectionString = new StringBuilder();
            connectionString.AppendFormat(OleDbDataProvider.onCreateConnectionStringOldProviderString, this.ProviderString);
            connectionString.Append(OleDbDataProvider.onCreateConnectionStringOldSemicolon);
            connectionString.AppendFormat(OleDbDataProvider.onCreateConnectionStringOldDataSourceString, this.DataSourceString);
            if (!string.IsNullOrEmpty(this.ExtendedPropertiesString))
            {
                connectionString.Append(OleDbDataProvider.onCreateConnectionStringOldSemicolon);
                connectionString.AppendFormat(OleDbDataProvider.onCreateConnectionStringOldExtendedPropertiesString, 
                    this.ExtendedPropertiesString);
            }
            this.ConnectionString = connectionString.ToString();
        }

        /// <summary>
        /// Creates a valid connection string from property values.
        /// </summary>
        protected void CreateConnectionString()
        {
            StringBuilder connectionString = new StringBuilder();
            connectionString.AppendFormat(OleDbDataProvider.onCreateConnectionStringOldProviderString, this.ProviderString);
            connectionString.Append(OleDbDataProvider.onCreateConnectionStringOldSemicolon);
            connectionString.AppendFormat(OleDbDataProvider.onCreateConnectionStringOldDataSourceString, this.DataSourceString);
            if (!string.IsNullOrEmpty(this.ExtendedPropertiesString))
            {
                connectionString.Append(OleDbDataProvider.onCreateConnectionStringOldSemicolon);
                connectionString.AppendFormat(OleDbDataProvider.onCreateConnectionStringOldExtendedPropertiesString,
                    this.ExtendedPropertiesString);
            }
            // DbConnectionStringBuilder assembles the key/value pairs and quotes values when
            // needed. Extended properties containing semicolons or equals signs therefore stay
            // within one entry.
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
            csb["Provider"] = this.ProviderString;
            csb["Data Source"] = this.DataSourceString;
            // Extended Properties is added only when non-empty; with provider "P" and data source
            // "D" alone, the result holds just those two entries.
            if (!string.IsNullOrEmpty(this.ExtendedPropertiesString))
            {
                csb["Extended Properties"] = this.ExtendedPropertiesString;
            }
            this.ConnectionString = csb.ConnectionString;
        }

        /// <summary>
        /// Executes command which doesn't return results.
        /// </summary>
        protected void ExecuteNonQueryCommand(string commandText)
        {
            // A held connection is used without checking its state, so OpenConnection must have
            // succeeded first. The connection is left open for later calls.
            if (this.ActiveConnection != null)
            {
                using (OleDbCommand command = new OleDbCommand(commandText, this.ActiveConnection))
                {
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Without a held connection, a temporary one is built from ConnectionString, which
                // must be non-empty by now. The finally block closes it even when the command
                // throws.
                using (OleDbConnection activeConnection = new OleDbConnection(this.ConnectionString))
                {
                    using (OleDbCommand command = new OleDbCommand(commandText, activeConnection))
                    {
                        activeConnection.Open();
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            activeConnection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Executes command which returns results as DataSet.
        /// </summary>
        protected DataSet ExecuteSelectCommand(string selectCommandText)
        {
            DataSet dataSet = new DataSet();
            if (this.ActiveConnection != null)
            {
                // If the held connection is closed, Fill opens and closes it itself; if it is
                // open, Fill leaves it open.
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(selectCommandText, this.ActiveConnection))
                {
                    adapter.Fill(dataSet);
                }
            }
            else
            {
                using (OleDbConnection activeConnection = new OleDbConnection(this.ConnectionString))
                {
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(selectCommandText, activeConnection))
                    {
                        // Opening explicitly before Fill means Fill leaves the connection open,
                        // and the finally block closes it. The using blocks then dispose the
                        // adapter and the connection.
                        activeConnection.Open();
                        try
                        {
                            adapter.Fill(dataSet);
                        }
                        finally
                        {
                            activeConnection.Close();
                        }
                    }
                }
            }
            // The DataSet is created before either branch, so the caller gets the tables the query
            // filled into it.
            return dataSet;
        }

		#region Dispose
        public virtual void Dispose()
                {
					// Calls CloseConnection, so a second Dispose does nothing. A derived override
					// that skips this call leaves the held connection open.
					this.CloseConnection();
         }
		#endregion Dispose		
    }
}
