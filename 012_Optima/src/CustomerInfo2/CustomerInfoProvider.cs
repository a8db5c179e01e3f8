/*
 * Exposes customer data for the current login by reading it through ErpCustomerHelper and
 * SmsConfigParameters, both built from the context passed to the constructor. The customer id and
 * PIN are loaded once and kept per instance, while the login hash, sender id and demo flag build a
 * fresh helper on every call.
 */
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.Sms;

namespace CustomerInfo2
{
    internal class CustomerInfoProvider
    {
        private readonly IOptimaContext userLoginData;

        private string _customerId;

        private string _customerPin;

        public string LoginHash => new ErpCustomerHelper(userLoginData).LoginHash;

        public CustomerInfoProvider(IOptimaContext context)
        {
            userLoginData = context;
        }

        public int GetSenderId()
        {
            return new SmsConfigParameters(userLoginData).SenderId;
        }

        public string GetCustomerId()
        {
            // A null or empty cached value counts as not loaded, so an empty id from the helper is
            // fetched again on each call.
            if (_customerId.IsNullOrEmpty())
                _customerId = LoadCustomerId();

            return _customerId;
        }

        private string LoadCustomerId()
        {
            return new ErpCustomerHelper(userLoginData).CustomerId;
        }

        public string GetCustomerPin()
        {
            if (_customerPin.IsNullOrEmpty())
                _customerPin = LoadCustomerPin();

            return _customerPin;
        }

        public bool IsDemo()
        {
            return new ErpCustomerHelper(userLoginData).Demo;
        }

        private string LoadCustomerPin()
        {
            return new ErpCustomerHelper(userLoginData).CustomerPin;
        }
    }
}
