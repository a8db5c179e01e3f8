// The program's own COM library OP_IMPEXPLib written from its .NET callers.
using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace OP_IMPEXPLib
{
    /// <summary>
    /// The data exchange settings of the company databases: the rows of CDN.UWDKonfig in the configuration
    /// database, one a company (UKn_BazID). Changes are written when the session saves.
    /// </summary>
    [Guid("BE01AF2C-DBB6-4D2A-A6D8-1449EFFA0992")]
    [ProgId("CDN.KonfiguracjaBaz")]
    [ClassInterface(ClassInterfaceType.None)]
    public class KonfiguracjaBazClass : KolekcjaBazy, KonfiguracjaBaz
    {
        public KonfiguracjaBazClass() : base("CDN.UWDKonfig", "UKn_BazID")
        {
        }

        protected override bool Konfiguracyjna
        {
            get { return true; }
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new KonfBazyClass();
        }
    }

    /// <summary>The exchange settings of one company database.</summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class KonfBazyClass : ObiektBazy, KonfBazy
    {
        /// <summary>The company's name (CDN.Bazy of the configuration database).</summary>
        public string BazNazwa
        {
            get
            {
                var session = Session as IAdoSession;
                if (session == null)
                    return string.Empty;
                ADODB.Connection connection = session.ConfigConnection;
                using (DbCommand command = connection.DbConnection.CreateCommand())
                {
                    command.Transaction = connection.Transaction;
                    DbParameter parameter = command.CreateParameter();
                    // ODBC and OLE DB take '?' placeholders by position; the other providers take named parameters.
                    bool named = !(connection.DbConnection is System.Data.Odbc.OdbcConnection || connection.DbConnection is System.Data.OleDb.OleDbConnection);
                    parameter.ParameterName = named ? "@baza" : "?";
                    parameter.Value = ID;
                    command.Parameters.Add(parameter);
                    command.CommandText = "SELECT Baz_Nazwa FROM CDN.Bazy WHERE Baz_BazID = " + parameter.ParameterName;
                    object value = command.ExecuteScalar();
                    return value == null || value is DBNull ? string.Empty : Convert.ToString(value);
                }
            }
        }

        public int RodzajBazy
        {
            get { return Pole<int>("UKn_RodzajBazy"); }
        }

        public int TypWymiany
        {
            get { return Pole<int>("UKn_TypWymiany"); }
            set { Pole("UKn_TypWymiany", value); }
        }

        public int PartnerID
        {
            get { return Pole<int>("UKn_PartnerID"); }
            set { Pole("UKn_PartnerID", value); }
        }

        public string OddzialID
        {
            get { return Pole<string>("UKn_OddzialID"); }
        }

        public int Aplikacja
        {
            get { return Pole<int>("UKn_Aplikacja"); }
        }
    }
}
