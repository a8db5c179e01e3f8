/*
 * Checks that a ProxyProviderBase subclass wraps an Item in a distinct proxy object, and that
 * setting the write-only property through reflection on the proxy's own type passes the value on
 * to the wrapped item.
 */
using Optima.Common.Proxy;
using Xunit;

namespace OptimaCommon.Tests
{
    /// <summary>
    /// Generated proxies pass property writes through to the wrapped object.
    /// </summary>
    public class ProxyTests
    {
        public class Item
        {
            public int Written;
            public int WriteOnly { set { Written = value; } }
        }

        private class Provider : ProxyProviderBase
        {
            public Provider() : base(null) { }
        }

        [Fact]
        public void WriteOnlyPropertyIsWrittenThroughTheProxy()
        {
            var item = new Item();
            object proxy = new Provider().NewProxy((object)item);

            // The property is looked up on the proxy's type, so that type must declare WriteOnly
            // even though Item gives it no getter.
            proxy.GetType().GetProperty("WriteOnly").SetValue(proxy, 5, null);

            Assert.NotSame(item, proxy);
            Assert.Equal(5, item.Written);
        }
    }
}
