/*
 * default(HASPStateEnum) is 0, which is STANKLUCZA_OK, not the -1 member.
 */
namespace Optima.Common.Enums
{
    public enum HASPStateEnum
    {
        STANKLUCZA_NIEZNANY = -1,
        STANKLUCZA_OK = 0,
        STANKLUCZA_BLAD = 1,
        STANKLUCZA_DEMO = 2
    }

}
