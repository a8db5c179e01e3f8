/*
 * Six names with implicit values 0 to 5; Windykacja is the default.
 */
namespace Optima.Common.Logic.ExternalApp
{
    public enum AutomatSoa
    {
        Windykacja,
        FaCykliczne,
        PrzypomnieniaCrm,
        ZleceniaCykliczne,
        Iwd,
        WysylkaFaktur
    }
}
