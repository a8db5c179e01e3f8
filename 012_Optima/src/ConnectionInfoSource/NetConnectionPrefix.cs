/*
 * Supplies MS SQL connection strings through ConnectionStringProviderBase, marked by the prefix
 * "NET:", and is reached only through one lazily created instance.
 */
using System.ComponentModel;
using ConnectionStrings;
using Optima.Common.DataAccess.SqlClient.MsSql;

namespace ConnectionInfoSource
{

    [Localizable(false)]
    internal class NetConnectionPrefix : ConnectionStringProviderBase<OpMsSqlConnectionStringBuilder>
    {
        private static NetConnectionPrefix instance;

        private NetConnectionPrefix()
        {

        }

        [System.Runtime.CompilerServices.SpecialName]
        internal static NetConnectionPrefix Instance()
        {
            // The first call creates the instance, and later calls return that same object.
            return NetConnectionPrefix.instance ?? (NetConnectionPrefix.instance = new NetConnectionPrefix());
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override string GetPrefix()
        {
            return "NET:";
        }
    }
}
