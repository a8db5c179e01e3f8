/*
 * Reads two values of one service order identified by the base class's DbId: the name of its
 * device and its gross amount. Each method builds SQL text with the id and runs it through
 * GetValueByQuery. A zero id returns an empty string without querying.
 */
using CDNBase;

namespace Services.ServiceOrderQueries
{
    internal class ServiceOrderQuery : DataProviderBase
    {
        public ServiceOrderQuery(ILogin login, int id) : base(login, id)
        {
        }

        public string GetDeviceName()
        {
            if (DbId == 0)
                return string.Empty;

            // The subquery finds the order's device id, and the outer query takes that device's
            // name.
            string query = GetValueFromAny( DbId);
            return GetValueByQuery(query, false);
        }

        public string GetGrossAmount()
        {
            if (DbId == 0)
                return string.Empty;

            string query = GetValueFromAny2( DbId);

            string value = GetValueByQuery(query, false);
            decimal val;
            // If parsing fails, val stays 0, so the result is "0.00". Parsing and "n2" formatting
            // use the current culture, so 1234.5 becomes "1,234.50" under en-US.
            decimal.TryParse(value, out val);
            return val.ToString("n2");
        }

        private string GetValueFromAny(int dbId)
        {

            string query = string.Format("SELECT TOP 1 SrU_Nazwa FROM cdn.SrsUrzadzenia WHERE SrU_SrUId IN (SELECT TOP 1 SrZ_SruId FROM cdn.SrsZlecenia WHERE SrZ_SrZId = {0})", dbId);
            return query;
        }

        private string GetValueFromAny2(int dbId)
        {
            string query = string.Format("SELECT TOP 1 SrZ_WartoscBruttoDoFA FROM cdn.SrsZlecenia WHERE SrZ_SrZId = {0}", dbId);
            return query;
        }
    }
}
