/*
 * Survey states numbered one to four; no member has the value zero.
 */
namespace Optima.Common.DataAccess.Logistyka
{
    public enum StanAnkietyCrm
    {
        DoWypelnienia = 1,
        Wypelniona = 2,
        Zatwierdzona = 3,
        Odrzucona = 4
    }
}
