/*
 * Describes the DekretyNag list whose filter always holds DeN_Typ=2 and narrows further to one
 * DeN_OObId when the constructor was given a non-zero period.
 */
namespace Optima.Common.ListDefinitions.Ksiegowosc
{
    public class DeNListDefinition : ListDefinitionBase
    {
        private const string KeyField = "DeN_DeNId";
        private const string From = @"CDN.DekretyNag";
        /// <summary>
        /// Set once in the constructor; 0 means no period restriction in GetMandatoryFilter.
        /// </summary>
        private readonly int _accountingPeriod;
        public DeNListDefinition(int accountingPeriod)
        {
            _accountingPeriod = accountingPeriod;
        }

        public override string GetKeyField()
        {
            return KeyField;
        }

        public override string GetFrom()
        {
            return From;
        }

        /// <summary>
        /// An int is concatenated, so only digits and an optional minus sign reach the SQL text.
        /// For example, period 5 gives "DeN_Typ=2 AND DeN_OObId=5" and period 0 gives "DeN_Typ=2".
        /// </summary>
        public override string GetMandatoryFilter()
        {
            string mandatoryFilter = "DeN_Typ=2";
            if (this._accountingPeriod != 0)
            {
                mandatoryFilter += (" AND DeN_OObId=" + this._accountingPeriod);
            }
            return mandatoryFilter;
        }
        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.DeNLista;
        }
    }
}
