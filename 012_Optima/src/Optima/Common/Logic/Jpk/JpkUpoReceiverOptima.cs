using JPK;
using JpkReceiverLoader;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using System;
using System.Data;

namespace Optima.Common.Logic.JPK
{
    /// <summary>
    /// Klasa zajmujaca sie odbieraniem e-UPO i tym co jest w środku
    /// </summary>
    public class JpkUpoReceiverOptima
    {
        /// <summary>
        /// Forwards to the loader-side handler, which reaches the separately loaded JPK library by
        /// reflection.
        /// </summary>
        private JpkReceiverHandler upoReceiver;

        /// <summary>
        /// The login and both connection factories are handed unchanged to the library type's
        /// constructor.
        /// </summary>
        public JpkUpoReceiverOptima(object login, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory)
        {
            upoReceiver = new JpkReceiverHandler(OptimaContext.Instance.Data, login, companyConnectionFactory, configConnectionFactory);
        }

        /// <summary>
        /// Odbieranie e-UPO i wszytsko co w nich odczytamy
        /// </summary>
        /// <param name="jpkId">Id naszego JPK</param>
        public bool Receiver(int jpkId)
        {
            // Returns whatever the library's Receive method reports for this JPK id.
            return upoReceiver.Receive(jpkId);
        }
    }
}
