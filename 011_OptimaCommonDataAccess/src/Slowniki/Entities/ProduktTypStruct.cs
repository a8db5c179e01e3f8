/*
 * Holds four nullable flags: TP, TZ, UP and UZ. A default instance leaves all four null, while the
 * constructor sets each one to a non-null value.
 */
namespace Optima.Common.DataAccess.Slowniki.Entities
{
    public struct ProduktTypStruct
    {
        public bool? TP;
        public bool? TZ;
        public bool? UP;
        public bool? UZ;
        public ProduktTypStruct(bool tp, bool tz, bool up, bool uz)
            : this()
        {
            TP = tp;
            TZ = tz;
            UP = up;
            UZ = uz;
        }
    }
}
