/*
 * Forwards each fill, update, schema and mapping call to the wrapped DbDataAdapter unchanged. The
 * one translation lies in the IDbDataAdapter command setters: a command given through the
 * interface passes through OpDbCommand.GetInnerCommand, so an OpDbCommand is replaced by its
 * provider command before the inner adapter stores it. The getters hand back what the inner
 * adapter holds, which is the provider command rather than a wrapper.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Optima.Common.DataAccess.SqlClient
{
    /// <summary>
    /// Zapewnia możliwość implementacji wzorca Decorator na obiekcie DbDataAdapter.
    /// Jest ona potrzebna np. kiedy chcemy przekazać komendę z innego providera niż SQLClient.
    /// </summary>
    public abstract class OpDbDataAdapter : IDbDataAdapter, IDataAdapter, ICloneable, System.ComponentModel.IComponent, IDisposable
    {
        /// <summary>
        /// The wrapped adapter; set once in the constructor and never replaced.
        /// </summary>
        private readonly DbDataAdapter innerDataAdapter;

        /// <summary>
        /// Rejects null so that every forwarding member can use InnerDataAdapter directly.
        /// </summary>
        protected OpDbDataAdapter(DbDataAdapter dbDataAdapter)
        {
            if (dbDataAdapter == null)
            {
                throw new ArgumentNullException("dbDataAdapter");
            }

            innerDataAdapter = dbDataAdapter;
        }

        #region IDataAdapter Members

        /// <summary>
        /// Schema and fill calls run on the inner adapter with the commands and mappings it holds.
        /// </summary>
        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            return InnerDataAdapter.FillSchema(dataSet, schemaType);
        }

        public int Fill(DataSet dataSet)
        {
            // The returned count is the one the inner adapter reports for rows added or refreshed.
            return InnerDataAdapter.Fill(dataSet);
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return InnerDataAdapter.Fill(dataSet, srcTable);
        }

        public int Fill(DataTable dataTable)
        {
            return InnerDataAdapter.Fill(dataTable);
        }

        public IDataParameter[] GetFillParameters()
        {
            // Returns the parameters of the inner adapter's select command.
            return InnerDataAdapter.GetFillParameters();
        }

        public int Update(DataSet dataSet)
        {
            // Update runs the inner adapter's insert, update and delete commands for changed rows;
            // a command that was set through the interface is already unwrapped at that point.
            return InnerDataAdapter.Update(dataSet);
        }

        public int Update(DataTable dataTable)
        {
            return InnerDataAdapter.Update(dataTable);
        }

        public MissingMappingAction MissingMappingAction
        {
            get { return InnerDataAdapter.MissingMappingAction; }
            set { InnerDataAdapter.MissingMappingAction = value; }
        }

        public MissingSchemaAction MissingSchemaAction
        {
            get { return InnerDataAdapter.MissingSchemaAction; }
            set { InnerDataAdapter.MissingSchemaAction = value; }
        }

        public DataTableMappingCollection TableMappings
        {
            // The public property keeps the concrete DataTableMappingCollection type; the
            // interface's ITableMappingCollection view below returns the same inner mappings.
            get { return InnerDataAdapter.TableMappings; }
        }

        // IDataAdapter members'  explicit interface implementation for TableMappings property
        ITableMappingCollection IDataAdapter.TableMappings
        {
            get { return ((IDataAdapter)InnerDataAdapter).TableMappings; }
        }

        #endregion

        #region IDbDataAdapter Members

        /// <summary>
        /// The public setter takes a DbCommand, and OpDbCommand does not derive from DbCommand, so
        /// a wrapped command can be assigned only through the IDbDataAdapter property.
        /// </summary>
        public DbCommand SelectCommand
        {
            get { return InnerDataAdapter.SelectCommand; }
            set { InnerDataAdapter.SelectCommand = value; }
        }

        // IDbDataAdapter members'  explicit interface implementation for SelectCommand property
        IDbCommand IDbDataAdapter.SelectCommand
        {
            get { return ((IDbDataAdapter)InnerDataAdapter).SelectCommand; }
            // Unwrapping here keeps the inner adapter holding a provider command; any other
            // IDbCommand is passed through unchanged.
            set { ((IDbDataAdapter)InnerDataAdapter).SelectCommand = OpDbCommand.GetInnerCommand(value); }
        }

        public DbCommand InsertCommand
        {
            get { return InnerDataAdapter.InsertCommand; }
            set { InnerDataAdapter.InsertCommand = value; }
        }

        // IDbDataAdapter members'  explicit interface implementation for InsertCommand property
        IDbCommand IDbDataAdapter.InsertCommand
        {
            get { return ((IDbDataAdapter)InnerDataAdapter).InsertCommand; }
            // Insert, update and delete setters unwrap the same way as SelectCommand.
            set { ((IDbDataAdapter)InnerDataAdapter).InsertCommand = OpDbCommand.GetInnerCommand(value); }
        }

        public DbCommand UpdateCommand
        {
            get { return InnerDataAdapter.UpdateCommand; }
            set { InnerDataAdapter.UpdateCommand = value; }
        }

        // IDbDataAdapter members'  explicit interface implementation for UpdateCommand property
        IDbCommand IDbDataAdapter.UpdateCommand
        {
            get { return ((IDbDataAdapter)InnerDataAdapter).UpdateCommand; }
            set { ((IDbDataAdapter)InnerDataAdapter).UpdateCommand = OpDbCommand.GetInnerCommand(value); }
        }

        public DbCommand DeleteCommand
        {
            get { return InnerDataAdapter.DeleteCommand; }
            set { InnerDataAdapter.DeleteCommand = value; }
        }

        // IDbDataAdapter members'  explicit interface implementation for DeleteCommand property
        IDbCommand IDbDataAdapter.DeleteCommand
        {
            get { return ((IDbDataAdapter)InnerDataAdapter).DeleteCommand; }
            set { ((IDbDataAdapter)InnerDataAdapter).DeleteCommand = OpDbCommand.GetInnerCommand(value); }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The copy comes from the inner adapter, so it is a provider adapter and not an
            // OpDbDataAdapter.
            return ((ICloneable)InnerDataAdapter).Clone();
        }

        #endregion

        #region IComponent Members

        public System.ComponentModel.ISite Site
        {
            // Site, Disposed and Dispose all act on the inner adapter, so disposing this wrapper
            // disposes the adapter it wraps.
            get { return InnerDataAdapter.Site; }
            set { InnerDataAdapter.Site = value; }
        }

        #endregion

        #region IDisposable Members

        public event EventHandler Disposed
        {
            add { InnerDataAdapter.Disposed += value; }
            remove { InnerDataAdapter.Disposed -= value; }
        }

        public void Dispose()
        {
            InnerDataAdapter.Dispose();
        }

        #endregion

        protected internal DbDataAdapter InnerDataAdapter
        {
            // Derived classes read this to reach the provider adapter.
            get { return innerDataAdapter; }
        }

        /// <summary>
        /// Unwraps an OpDbDataAdapter to its provider adapter; any other IDbDataAdapter, or null,
        /// is returned unchanged.
        /// </summary>
        internal static IDbDataAdapter GetInnerDataAdapter(IDbDataAdapter dataAdapter)
        {
            var opDbDataAdapter = dataAdapter as OpDbDataAdapter;
            return opDbDataAdapter != null ? opDbDataAdapter.InnerDataAdapter : dataAdapter;
        }
    }
}
