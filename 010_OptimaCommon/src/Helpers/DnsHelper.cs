/*
 * Resolves host names through System.Net.Dns. One method tells whether a name points at this
 * machine; the other picks a non-loopback address for a name, preferring IPv4.
 */
namespace Optima.Common.Helpers
{
    using System.Net;
    using System.Net.Sockets;
    using System.Linq;
    using System;

    public static class DnsHelper
    {
        public static bool IsLocalHostName(string hostName)
        {
            // This lookup sits outside the try, so a failure to resolve the local host propagates,
            // while a failure to resolve hostName returns false.
            IPHostEntry localHostEntry = Dns.GetHostEntry(Dns.GetHostName());
            IPHostEntry hostNameEntry;
            try
            {
                hostNameEntry = Dns.GetHostEntry(hostName);
            }
            catch
            {
                return false;
            }
            // True when any resolved address is loopback or among the local machine's addresses.
            bool result = hostNameEntry.AddressList.Any(address => IPAddress.IsLoopback(address) || localHostEntry.AddressList.Contains(address));
            return result;
        }

        public static string GetLocalIpAddress()
        {
            return GetIpAddressForHostName(Dns.GetHostName());
        }

        public static string GetIpAddressForHostName(string hostName)
        {
            IPAddress result;
            // An IP literal is returned unchanged, with no lookup.
            if (IPAddress.TryParse(hostName, out result))
            {
                return hostName;
            }
            IPHostEntry entry;
            try
            {
                entry = Dns.GetHostEntry(hostName);
            }
            catch (SocketException)
            {
                return null;
            }

            // The first non-loopback IPv4 address wins, and IPv6 is tried only when there is none.
            // The result is null when only loopback addresses resolve, and only a SocketException
            // from the lookup is turned into null.
            var ipAddress = entry.AddressList.FirstOrDefault(address => !IPAddress.IsLoopback(address) && address.AddressFamily == AddressFamily.InterNetwork);
            if (ipAddress == null)
            {
                ipAddress = entry.AddressList.FirstOrDefault(address => !IPAddress.IsLoopback(address) && address.AddressFamily == AddressFamily.InterNetworkV6);
            }
            result = ipAddress;
            if (result != null)
            {
                return result.ToString();
            }
            else
            {
                return null;
            }
        }
    }
}
