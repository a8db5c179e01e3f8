/*
 * Interface with two methods, each taking two integers; one returns int and the other IBank.
 */
using CDNHeal;

namespace Optima.Common.Proxy
{
    public interface ITest
    {
        int XX( int i, int i2 );
        IBank X2( int i, int i2 );
    }
}
