/*
 * Abstract base for parameter sets tied to one automat row. The constructor stores the context and
 * its Data accessor. For a nonzero automatId it then reads the operator ID, then that operator's
 * numbering symbol, and finally calls the subclass hooks InitializeProperties and GetFromDataBase
 * in that order, so database values overwrite the defaults. Both hooks run inside the base
 * constructor, before the body of any derived constructor, so derived fields that are set in the
 * constructor body are not assigned yet when the hooks run.
 */
namespace Optima.Common.Logic.ExternalApp
{
    [System.ComponentModel.Localizable(false)]
    public abstract class SoaConfigParams
    {
        protected readonly OptimaContext optimaContext;
        protected readonly Optima.Common.DataAccess.IDataContext DataContext;
        protected readonly Optima.Common.Helpers.TypAndId Podmiot;
        private string seriaOperatora;
        private int opeId;

        protected abstract void InitializeProperties(int automatId);

        protected abstract void GetFromDataBase(int automatId);

        protected abstract string ParamsQuery(int automatId);

        /// <summary>
        /// A null optimaContext leaves DataContext null. The operator lookups then give 0 and an
        /// empty string instead of querying.
        /// </summary>
        protected SoaConfigParams(OptimaContext optimaContext, int automatId, Optima.Common.Helpers.TypAndId podmiot = null)
        {
            this.optimaContext = optimaContext;
            if (optimaContext != null)
                this.DataContext = optimaContext.Data;
            this.Podmiot = podmiot;
            this.GetAutomatIdInfo(automatId);
        }

        /// <summary>
        /// With automatId 0 nothing is loaded: OpeId stays 0, SeriaOperatora stays null, and
        /// neither subclass hook runs.
        /// </summary>
        private void GetAutomatIdInfo(int automatId)
        {
            if (automatId == 0)
                return;
            // OpeId must be assigned first, because GetSeriaOperatora builds its query from OpeId.
            this.OpeId = this.GetOpeId(automatId);
            this.SeriaOperatora = this.GetSeriaOperatora(automatId);
            this.InitializeProperties(automatId);
            this.GetFromDataBase(automatId);
        }

        public string SeriaOperatora
        {
            get
            {
                return this.seriaOperatora;
            }
            private set
            {
                this.seriaOperatora = value;
            }
        }

        public int OpeId
        {
            get
            {
                return this.opeId;
            }
            private set
            {
                this.opeId = value;
            }
        }

        private string GetSeriaOperatora(int automatId)
        {
            // The filter uses the already stored OpeId, not the automatId argument. For example,
            // with OpeId 7 the filter is "Ope_OpeID = 7".
            string sql = "SELECT TOP 1 Ope_SymbolDlaNumeracji FROM cdn.Operatorzy WHERE Ope_OpeID = " + this.OpeId.ToString();
            if (this.DataContext == null)
                return string.Empty;
            return this.DataContext.SqlUtils.GetSqlString(sql, true);
        }

        /// <summary>
        /// For automatId 0, when a context is available, the logged-in operator's ID is used.
        /// Otherwise the operator is read from the automat row. A null DataContext or a null query
        /// result both end up as 0.
        /// </summary>
        private int GetOpeId(int automatId)
        {
            int? nullable;
            if (automatId == 0 && this.optimaContext != null)
            {
                nullable = new int?(this.optimaContext.OptimaAccess.LoginInfo.OperatorID);
            }
            else
            {
                string sql = "SELECT CrAK_OpeId FROM  cdn.CrmAutomatyWind WHERE CrAK_CrakID = " + automatId.ToString();
                nullable = this.DataContext?.SqlUtils.GetSqlInt(sql);
            }
            return nullable ?? 0;
        }

        /// <summary>
        /// Returns 0 for a DBNull column instead of throwing; an unknown column name still throws
        /// from GetOrdinal.
        /// </summary>
        private static int GetIntValue(System.Data.IDataReader dataReader, string columnNameName)
        {
            int ordinal = dataReader.GetOrdinal(columnNameName);
            return dataReader.IsDBNull(ordinal) ? 0 : dataReader.GetInt32(ordinal);
        }

        /// <summary>
        /// Reads a 16-bit column and widens it to int; a DBNull column gives 0.
        /// </summary>
        private static int GetShortValue(System.Data.IDataReader dataReader, string columnNameName)
        {
            int ordinal = dataReader.GetOrdinal(columnNameName);
            return dataReader.IsDBNull(ordinal) ? 0 : dataReader.GetInt16(ordinal);
        }
    }
}
