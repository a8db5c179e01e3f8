/*
 * Holds per-operator permission flags and some CRM configuration values. When built from an
 * IOptimaContext, the constructor copies them once from the logged-in operator's parameters and
 * the configuration store, and _optima stays null. When built from an IDataContext, those
 * properties keep their defaults of false and 0. In that case GetValue can query one column of
 * cdn.Operatorzy for any operator id.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Optima.Common.DataAccess.Helper;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Common
{
    public class CrmParametryOperatora
    {
        /// <summary>
        /// Set only by the IDataContext constructor. With the other constructor it stays null, so
        /// GetOperatorValue returns 0 without querying.
        /// </summary>
        private readonly IDataContext _optima;

        public CrmParametryOperatora(IOptimaContext optimaContext)
        {
            Load(optimaContext);
        }

        public CrmParametryOperatora(IDataContext dataContext)
        {
            _optima = dataContext;
        }

        /// <summary>
        /// Reads the column for operator opeId and turns the integer into a bool with Condition().
        /// A rejected column name or a missing data context passes 0 to Condition().
        /// </summary>
        public bool GetValue(int opeId, string columnName)
        {
            return GetOperatorValue(columnName, opeId).Condition();
        }

        private void Load(IOptimaContext optimaContext)
        {
            CDNBase.ParametryOperatora parametryOperatora = optimaContext.OptimaAccess.LoginInfo.OperatorParam;
            DostepDoZadanInnychOperatorow = parametryOperatora.DostepDoZadanInnychOpe.Condition();
            DostepDoZadanInnychOperatorowRO = parametryOperatora.CRM_DostepDoZadanInnychOperatorowRO.Condition();
            OpePrawoUczestnikaDoModyfikacjiZadania = parametryOperatora.CRM_UczestnikMaPrawoZmieniacZadanie.Condition();
            PrawoOdblokowaniaKontaktu = parametryOperatora.PrawoOdblokowaniaKontaktu.Condition();
            ZmianaPoprzedniegoCzasuTrwaniaKontaktu = parametryOperatora.ZmianaPoprzedniegoCzasu.Condition();
            ZakazDlaCenZakupu = parametryOperatora.ZakazCenyZak.Condition();
            BlokadaZmianyMagazynu = parametryOperatora.BlokadaZmianMagazynu.Condition();
            OdblokowanieZatwierdzonejAnkiety = parametryOperatora.AnkietyPrawoDoOdblokowaniaAnkietyZatwierdzonej.Condition();

            var oConfigAccess = optimaContext.ConfigAccess;
            // True only when the configured CRMRodzajRealizacji value is exactly 2; any other
            // value, such as 1 or 3, gives false.
            EtapyJakoRodzajRealizacji = oConfigAccess.GetIntValue("CRMRodzajRealizacji") == 2;
            // Stored as an int and exposed as a decimal through StepForProcentWykonania.
            _stepForProcentWykonania = oConfigAccess.GetIntValue("CrmWykonanieCo");
            ZezwalajNaZmianeWalutyDokumentu = oConfigAccess.GetIntValue("ZezwalajNaZmianeWaluty").Condition();
        }

        public bool DostepDoZadanInnychOperatorow { get; private set; }
        public bool DostepDoZadanInnychOperatorowRO { get; private set; }
        public bool OpePrawoUczestnikaDoModyfikacjiZadania { get; private set; }
        public bool PrawoOdblokowaniaKontaktu { get; private set; }
        public bool ZmianaPoprzedniegoCzasuTrwaniaKontaktu { get; private set; }
        public bool EtapyJakoRodzajRealizacji { get; private set; }

        public decimal StepForProcentWykonania
        {
            get { return _stepForProcentWykonania; }  
        }

        public bool ZakazDlaCenZakupu { get; private set; }
        public bool ZezwalajNaZmianeWalutyDokumentu { get; private set; }
        public bool OdblokowanieZatwierdzonejAnkiety { get; private set; }
        public bool BlokadaZmianyMagazynu { get; private set; }

        private int _stepForProcentWykonania;

        private int GetOperatorValue(string columnName, int opeId)
        {
            if (_optima == null || !IsSafeColumnName(columnName))
                return 0;

            // A column name cannot be a SQL parameter, so it is spliced into the text after the
            // character check, while the operator id goes in as @id. For example, "Ope_Kod" gives
            // SELECT TOP 1 Ope_Kod FROM cdn.Operatorzy WHERE Ope_OpeId = @id.
            string sql = string.Concat("SELECT TOP 1 ", columnName, " FROM cdn.Operatorzy WHERE Ope_OpeId = @id");

            return _optima.SqlUtils.GetSqlInt(sql,
                                         true,
                                         new SqlParameter("@id", System.Data.SqlDbType.Int) { Value = opeId });
        }

        private static bool IsSafeColumnName(string columnName)
        {
            // Accepts only non-empty names made of letters, digits and underscores;
            // char.IsLetterOrDigit also admits non-ASCII letters. "Ope_Login" passes, while
            // "Ope_Login;" and "a b" are rejected because of the semicolon and the space.
            if (string.IsNullOrEmpty(columnName))
                return false;

            foreach (char ch in columnName)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                    return false;
            }
            return true;
        }
    }
}
