/*
 * Gives the display text for a TypRachunkuKB value: Kasa, Konto and Karta each have a
 * CommonResources string, and any other value returns "???".
 */
using Optima.Common.ViewResources;

namespace Optima.Common.Enums
{
    public static class TypRachunkuKBExtensions
    {
        public static string ToName(this TypRachunkuKB typ)
        {
            switch (typ)
            {
                case TypRachunkuKB.Kasa:
                    return CommonResources.TypRachunkuKBExtensions_ToName_Kasa;
                case TypRachunkuKB.Konto:
                    return CommonResources.TypRachunkuKBExtensions_ToName_Konto_bankowe;
                case TypRachunkuKB.Karta:
                    return CommonResources.TypRachunkuKBExtensions_ToName_Karta_kredytowa;

            }
            return "???";
        }
    }
}
