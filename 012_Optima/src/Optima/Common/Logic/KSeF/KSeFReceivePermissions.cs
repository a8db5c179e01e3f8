/*
 * Combines the company switches for receiving purchase and sales invoices from KSeF with three
 * operator rights, a master right plus one right per invoice type, into one immutable object. For
 * reads the rights from the logged-in operator's parameters together with the configuration, and
 * From builds the object from values that are passed in. The derived properties report what the
 * operator may receive, and whether the company switch alone is what blocks it.
 */
using System.Data.SqlClient;
using CDNBase;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Effective permission of current operator to receive incoming KSeF invoices after 
    /// company config [KSeFOdbierajFakturyZakupu] and [KSeFOdbierajFakturySprzedazy] 
    /// has been applied.
    /// </summary>
    public sealed class KSeFReceivePermissions
    {
        public const string ConfigKeyPurchase = "KSeFOdbierajFakturyZakupu";
        public const string ConfigKeySales = "KSeFOdbierajFakturySprzedazy";

        /// <summary>
        /// Set once in the constructor and never changed after From builds the object.
        /// </summary>
        private readonly bool companyAllowsPurchase;
        private readonly bool companyAllowsSales;

        private readonly bool operatorMaster;
        private readonly bool operatorPurchase;
        private readonly bool operatorSales;

        private KSeFReceivePermissions(
            bool companyAllowsPurchase, bool companyAllowsSales,
            bool operatorMaster, bool operatorPurchase, bool operatorSales)
        {
            this.companyAllowsPurchase = companyAllowsPurchase;
            this.companyAllowsSales = companyAllowsSales;
            this.operatorMaster = operatorMaster;
            this.operatorPurchase = operatorPurchase;
            this.operatorSales = operatorSales;
        }

        public bool CompanyAllowsPurchase { get { return companyAllowsPurchase; } }
        public bool CompanyAllowsSales { get { return companyAllowsSales; } }
        public bool OperatorMaster { get { return operatorMaster; } }
        public bool OperatorPurchase { get { return operatorPurchase; } }
        public bool OperatorSales { get { return operatorSales; } }

        // The company can switch off each invoice type independently.
        // Purchase otherwise requires master + purchase;
        public bool CanReceivePurchase
        {
            get { return companyAllowsPurchase && operatorMaster && operatorPurchase; }
        }

        /// <summary>
        /// Sales mirrors purchase: the company switch, the master right and the sales right must
        /// all be on.
        /// </summary>
        public bool CanReceiveSales
        {
            get { return companyAllowsSales && operatorMaster && operatorSales; }
        }

        public bool CanReceiveAny { get { return CanReceivePurchase || CanReceiveSales; } }

        /// <summary>
        /// True when the operator's own rights would allow at least one type but nothing can be
        /// received. Example: master and purchase rights on, company purchase off and sales right
        /// off gives true.
        /// </summary>
        public bool BlockedByCompany
        {
            get { return !CanReceiveAny && operatorMaster && (operatorPurchase || operatorSales); }
        }

        public bool PurchaseBlockedByCompany
        {
            // False whenever the operator lacks the master or purchase right, because then the
            // block is not the company's doing.
            get { return !CanReceivePurchase && operatorMaster && operatorPurchase; }
        }

        public bool SalesBlockedByCompany
        {
            get { return !CanReceiveSales && operatorMaster && operatorSales; }
        }

        public static KSeFReceivePermissions From(
            bool operatorMaster, bool operatorPurchase, bool operatorSales,
            Optima.Common.ConfigAccess configAccess)
        {
            // Without configuration access both invoice types are allowed.
            bool companyPurchase = true;
            bool companySales = true;
            if (configAccess != null)
            {
                // Only an exact 0 disables a type, so 1, 2 or -1 all count as allowed.
                companyPurchase = configAccess.GetIntValue(ConfigKeyPurchase) != 0;
                companySales = configAccess.GetIntValue(ConfigKeySales) != 0;
            }

            return new KSeFReceivePermissions(
                companyPurchase, companySales,
                operatorMaster, operatorPurchase, operatorSales);
        }

        public static KSeFReceivePermissions For(OptimaContext context)
        {
            // Each operator right counts as granted when its parameter is non-zero.
            IParametryOperatora op = context.OptimaAccess.LoginInfo.OperatorParam;
            return From(
                op.KSeF_PrawoDoOdbieraniaeFaktur != 0,
                op.KSeF_PrawoDoOdbieraniaeFakturZakupu != 0,
                op.KSeF_PrawoDoOdbieraniaeFakturSprzedazy != 0,
                context.ConfigAccess);
        }
    }
}
