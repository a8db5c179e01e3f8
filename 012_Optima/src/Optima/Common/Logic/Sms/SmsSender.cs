using Optima.Common.Helpers;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Wrapper dla serwisu SMS
    /// </summary>
    public class SmsSender
    {
        /// <summary>
        /// Kontekst Optima
        /// </summary>
        private readonly IOptimaContext _context;

        /// <summary>
        /// Tworzy nadawcę SMS
        /// </summary>
        /// <param name="context">Kontekst Optima</param>
        public SmsSender(IOptimaContext context)
        {
            // The context is kept rather than the values read from it, so SenderId, LoginHash and
            // Demo are read again from it on every access.
            this._context = context;
        }

        /// <summary>
        /// Id nadawcy SMS
        /// </summary>
        public int SenderId => new SmsConfigParameters(_context).SenderId;

        /// <summary>
        /// Kod loginu na platformie SerwerSMS.pl
        /// </summary>
        public string LoginHash => new Services.ErpCustomerHelper(_context).LoginHash;

        /// <summary>
        /// Nazwa klienta na platformie SerwerSMS.pl
        /// </summary>
        private string customerNumber;

        /// <summary>
        /// Nazwa klienta na serwiesia SerwerSMS.pl
        /// </summary>
        public string CustomerNumber
        {
            get
            {
                // Null and empty both count as not cached, so an empty customer number is fetched
                // again on every read instead of being kept.
                if (customerNumber.IsNullOrEmpty())
                {
                    customerNumber = GetCustomerNumber();
                }

                return customerNumber;
            }
        }

        /// <summary>
        /// Pobiera nazwę klienta na serwiesia SerwerSMS.pl z serwisu
        /// </summary>
        /// <returns>Nazwa klienta na serwiesia SerwerSMS.pl</returns>
        private string GetCustomerNumber()
        {
            return new Services.ErpCustomerHelper(_context).CustomerId;
        }

        /// <summary>
        /// Hasło klienta na platformie SerwerSMS.pl
        /// </summary>
        private string customerPin;

        /// <summary>
        /// Hasło klienta na platformie SerwerSMS.pl
        /// </summary>
        public string CustomerPin
        {
            get
            {
                // Same rule as the customer number: an empty PIN is never cached and is looked up
                // again on each read.
                if (customerPin.IsNullOrEmpty())
                {
                    customerPin = GetCustomerPin();
                }

                return customerPin;
            }
        }

        /// <summary>
        /// Czy jesteśmy na środowisku DEMO
        /// </summary>
        public bool Demo => new Services.ErpCustomerHelper(_context).Demo;

        /// <summary>
        /// Pobiera hasło klienta na platformie SerwerSMS.pl z serwisu
        /// </summary>
        /// <returns>Hasło klienta na platformie SerwerSMS.pl</returns>
        private string GetCustomerPin()
        {
            return new Services.ErpCustomerHelper(_context).CustomerPin;
        }
    }
}
