/*
 * Checks whether an operator is barred from issuing documents for a warehouse, given either
 * directly or as the source or target warehouse of a transaction header. The transaction-based
 * methods read the warehouse ID from cdn.TraNag and pass it with the operator ID to a lookup in
 * cdn.MagazynZakazy. When a ban exists, the message overload builds a text with the warehouse
 * acronym, and ThrowExceptionIfZakaz turns that text into an OptimaMessageException. All queries
 * run through one data context, which falls back to the one held by OptimaContext when none was
 * supplied.
 */
using System.Data.SqlClient;
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Resources;

namespace Optima.Common.Logic.Services
{
    public class ZakazyDlaMagazynu
    {
        public ZakazyDlaMagazynu(){}
        public ZakazyDlaMagazynu(IDataContext dataContext)
        {
            DataContext = dataContext;
        }

        private IDataContext dataContext;
        protected IDataContext DataContext
        {
            // When no context came from the constructor or setter, the first read stores
            // OptimaContext.Instance.Data in the field, so later reads keep using that same
            // context.
            get { return dataContext ?? ( dataContext = OptimaContext.Instance.Data); }
            set { dataContext = value; }
        }

        public bool ZakazDlaMagazynuZrodlowego(int trnID, out string message)
        {
            // Takes the operator ID of the logged-in user from OptimaContext.
            return ZakazDlaMagazynuZrodlowego(trnID, OptimaContext.Instance.LoginData.OperatorId, out message);
        }

        public bool ZakazDlaMagazynuZrodlowego(int trnID, int userId, out string message)
        {
            message = "";            

            // A zero transaction ID returns false with an empty message, which callers see as no
            // ban.
            if (trnID == 0)
                return false;            
            
            // A warehouse ID of 0 makes the check below return false without querying.
            int magID = GetMagIdInTransaction(trnID, TraNagMagazynTyp.MagazynZrodlowy);

            return ZakazDlaMagazynuIOperatora(magID, userId, out message);
        }

        public bool ZakazDlaMagazynuDocelowego(int trnID, out string message)
        {
            return ZakazDlaMagazynuDocelowego(trnID, OptimaContext.Instance.LoginData.OperatorId, out message);
        }

        public bool ZakazDlaMagazynuDocelowego(int trnID, int userId, out string message)
        {
            message = "";
            
            if (trnID == 0)
                return false;            
            
            int magID = GetMagIdInTransaction(trnID, TraNagMagazynTyp.MagazynDocelowy);

            return ZakazDlaMagazynuIOperatora(magID, userId, out message);
        }

        public bool ZakazDlaMagazynuIOperatora(int magID, int userId, out string message)
        {
            message = "";
            bool zakaz = ZakazDlaMagazynuIOperatora(magID, userId);

            // The message stays empty when there is no ban.
            if (zakaz)
                message = SlownikiResource.OperatorMaZakazNaWystawianieDokumentowNaMagazyn + " " + GetMagazynAkronim(magID);            
            
            return zakaz;
        }               

        public bool ZakazDlaMagazynuIOperatora(int magID, int operatorID)
        {
            // A zero ID for either the warehouse or the operator gives false without touching the
            // database.
            if (magID == 0 || operatorID == 0)
                return false;

            // The query yields 1 when a row pairs this warehouse with this operator and 0
            // otherwise, and CommonExtensions.Condition forms the result from that value; for
            // example, warehouse 5 with operator 3 and a matching row gives 1.
            string sql = string.Format("IF EXISTS(SELECT MaZ_MagId FROM cdn.MagazynZakazy " +
                                        "WHERE MaZ_MagId = {0} AND MaZ_OpeId = {1} ) " +
                                        "SELECT 1 ELSE SELECT 0",
                                        magID, operatorID );
            
            return CommonExtensions.Condition(GetInt(sql));            
        }

        private int GetInt(string sql)
        {
            return DataContext.SqlUtils.GetSqlInt(sql);         
        }

        private int GetMagIdInTransaction(int trnId, TraNagMagazynTyp magTyp)
        {
            if (trnId == 0)
                return 0;

            // Any type other than MagazynZrodlowy selects the target warehouse column.
            string magField = magTyp == TraNagMagazynTyp.MagazynZrodlowy ? "TrN_MagZrdId" : "TrN_MagDocId";
            string sql = string.Format("SELECT TOP 1 {0} FROM cdn.TraNag WHERE TrN_TrNId = {1}", magField, trnId);
            
            return GetInt(sql);
        }

        private string GetMagazynAkronim(int magId)
        {
            // The acronym lookup shares this class's data context.
            return new AkronimHelper(DataContext).Magazyn(magId);            
        }

        /// <summary>
        /// Returns quietly when there is no ban.
        /// </summary>
        public void ThrowExceptionIfZakaz(int magId, int userId)
        {
            string msg;
            if (ZakazDlaMagazynuIOperatora(magId, userId, out msg))
                ThrowException(msg);
        }

        public void ThrowException(string message)
        {
            throw new OptimaMessageException(OptimaMessageId.Default, new MessageParameter("[Opis]", message));
        }

    }
}
