/*
 * Fiscal printer exception that carries only a numeric code, passed on to OFPException.
 */
using OnlineFPCommon;

namespace Optima.Common.Logic.DrukarkaFiskalna
{
    public class ExceptionDrukarkaFiskalna : OFPException
    {
        public ExceptionDrukarkaFiskalna(int num) : base(num) {}
    }
}
