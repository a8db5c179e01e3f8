/*
 * Names the CRM contacts table, its prefix and its key column; SetKeyField(5) gives the condition
 * CrK_CrKId=5.
 */
namespace Optima.Common.DataAccess.Logistyka
{
    public class CrmKontaktyConst
    {
        public const string TableName = "cdn.CrmKontakty";
        public const string TablePrefix = "CrK";
        public const string KeyField = "CrK_CrKId";

        public static string SetKeyField(int id)
        {
            return string.Format("{0}={1}", KeyField, id);
        }
    }
}
