/*
 * Follows IProxy.Item links until it reaches a value that is not a proxy; a null or non-proxy
 * input comes back unchanged.
 */
namespace Optima.Common.Proxy
{
    public static class ProxyExtensions
    {
        public static T GetRealItem<T>(this T o)
        {
            for (var op = o as IProxy; op != null; o = (T) op.Item, op = o as IProxy) ;
            return o;
        }

        public static object GetRealItem(this object o)
        {
            for (var op = o as IProxy; op != null; o = op.Item, op = o as IProxy) ;
            return o;
        }
    }
}
