/*
 * Reads proxy settings through a ConfigAccess and installs the result as the process-wide
 * WebRequest.DefaultWebProxy, replacing whatever proxy was set before.
 */
using System.Net;

// ReSharper disable All

namespace NetworkSettings
{
  internal class NetworkConnectionSetter
  {

    ///<summary>
    ///Konfigurator
    ///</summary>
    private Optima.Common.ConfigAccess _config;


    internal NetworkConnectionSetter(Optima.Common.ConfigAccess config)
    {

      this._config = config;

    }



    internal void UpdateProxySettings()
    {

      // With no config the method returns without touching the default proxy.
      if (_config != null)
      {
        System.Net.WebProxy proxy = null;
        int active = 0;
        string address = "";
        string port = "";
        int authorization = 0;
        string user = "";
        string password = "";

        active = _config.GetIntValue("ProxyAktywny");
        // Any value above zero turns the proxy on; zero or a negative value leaves proxy null.
        if (active > 0)
        {
          //
          //Adres IP
          //
          address = _config.GetValue("ProxyAdresIP");
          port = _config.GetValue("ProxyPort");
          int portNumber;
          // A port that is not an integer throws before DefaultWebProxy is assigned, so the
          // previous proxy stays in place.
          if (int.TryParse(port, out portNumber))
            proxy = new System.Net.WebProxy(address, portNumber);
          else
            throw new Optima.Common.Exceptions.OptimaMessageException(Optima.Common.OptimaMessageId.ThrowText, new Optima.Common.MessageParameter[] { new Optima.Common.MessageParameter("%1", Optima.Common.ViewResources.CommonResources.NetworkConnectionSetter_UpdateProxySettings_PortServerProxyError) });
          //
          //Uzytkownik i haslo proxy
          //
          authorization = _config.GetIntValue("ProxyAutoryzacja");
          // Credentials are attached only when this value is above zero; otherwise the proxy is
          // used without them.
          if (authorization > 0)
          {
            user = _config.GetValue("ProxyUzytkownik");
            password = _config.GetValue("ProxyHaslo");
            proxy.Credentials = new System.Net.NetworkCredential(user, password);
          }
        }
        // When the proxy is inactive this assigns null, which clears any earlier default so
        // requests use no proxy.
        System.Net.WebRequest.DefaultWebProxy = proxy;
      }
    }
  }
}
