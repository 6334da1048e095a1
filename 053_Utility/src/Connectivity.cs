/*
 * Checks whether a URL can be reached by opening a response stream, optionally through a proxy. It
 * returns true once the stream opens and false on any exception. A WebClient subclass applies the
 * caller's timeout, given in seconds, to each request it creates.
 */
using System;
using System.Net;
using System.Net.Cache;

namespace Utility
{
    internal class TimedWebClient : WebClient
    {
        private readonly int _timeout;

        internal TimedWebClient(int timeout) { _timeout = timeout; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);
            if (wr != null)
                wr.Timeout = _timeout;
            return wr;
        }
    }

    public static class Connectivity
    {

        public static bool CheckForActiveInternetConnection(string url, bool proxyEnabled, string proxyAddress, ushort? proxyPort, int timeout = 10)
        {
            // This check sits outside the try block, so an enabled proxy with no port throws to
            // the caller instead of returning false.
            if (!proxyPort.HasValue && proxyEnabled)
            {
                throw new ArgumentException(Strings.ConnectivityCheckFailureText);
            }

            try
            {
                using (var client = new TimedWebClient(timeout * 1000))
                {
                    if (proxyEnabled)
                    {
                        var proxy = new WebProxy(proxyAddress, proxyPort.Value);
                        client.Proxy = proxy;
                    }
                    // Bypassing the cache forces a real network request.
                    client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
                    using (var stream = client.OpenRead(url))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
