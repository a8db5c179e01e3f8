using System;
using CDNBase;

namespace Services.ServiceOrderQueries
{
    /// <summary>
    /// Base of the single-value queries on one stored object (ServiceOrderQuery,
    /// DocumentBankAccountQuery): keeps the login and the object's id, and runs a query on the
    /// company database through the login's reading connection, giving the first column of the
    /// first row as text. Written from its callers (the namespace is only the name they import).
    /// </summary>
    internal abstract class DataProviderBase
    {
        protected DataProviderBase(ILogin login, int id)
        {
            Login = login;
            DbId = id;
        }

        protected ILogin Login { get; }

        /// <summary>Id of the stored object; 0 when there is none.</summary>
        protected int DbId { get; }

        /// <summary>
        /// Runs <paramref name="query"/> and gives the first column of its first row as text
        /// (empty for no row or NULL). With <paramref name="throwOnError"/> false a failing query
        /// gives an empty string.
        /// </summary>
        protected string GetValueByQuery(string query, bool throwOnError)
        {
            ADODB.Connection connection = Login.GetConnection((int)enumConnection.conRead);
            try
            {
                object recordsAffected;
                ADODB.Recordset recordset = ((ADODB._Connection)connection).Execute(query, out recordsAffected);
                try
                {
                    if (recordset == null || recordset.State == 0 || recordset.EOF)
                        return string.Empty;
                    object value = recordset.Fields[0].Value;
                    return value == null || value is DBNull ? string.Empty : Convert.ToString(value);
                }
                finally
                {
                    if (recordset != null && recordset.State != 0)
                        recordset.Close();
                }
            }
            catch (Exception)
            {
                if (throwOnError)
                    throw;
                return string.Empty;
            }
            finally
            {
                Login.PushBackConnection(connection, (int)enumConnection.conRead);
            }
        }
    }
}
