namespace Optima.Common
{
    /// <summary>
    /// Languages the configuration offers (ConfigService). The code names them but gives no numbers:
    /// they count from 0 in the order ConfigService first lists them.
    /// </summary>
    public enum LanguageCode
    {
        Polish = 0,
        English = 1,
        German = 2,
        Ukrainian = 3,
        French = 4,
        Czech = 5,
        Slovak = 6,
        Russian = 7,
        Bulgarian = 8,
        Danish = 9,
        Greek = 10,
        Spanish = 11,
        Finnish = 12,
        Italian = 13,
        Norwegian = 14,
        Dutch = 15,
        Portuguese = 16,
        Romanian = 17,
        Croatian = 18,
        Estonian = 19,
        Belarussian = 20,
        Icelandic = 21,
        Swedish = 22,
        Lithuanian = 23,
        Latvian = 24,
        Hungarian = 25,
        Serbian = 26,
        Slovenian = 27,
        Macedonian = 28,
        Turkish = 29,
        Japanese = 30,
        Albanian = 31,
        Georgian = 32,
    }
}
