using Optima.Common.Helpers;

namespace Optima.Common.Logic.Apfino
{
    public static class ApfinoSqlExtensions
    {
        /// <summary>
        /// The text as a quoted SQL literal ready to stand inside another quoted string argument (the @Where and
        /// @Opis texts of cdn.RejestrOperacjiDodajEx): ToSql's literal with its apostrophes doubled once more, so
        /// 'abc' becomes ''abc''. Null stays null.
        /// </summary>
        public static string ToSql2(this string text)
        {
            return text == null ? null : text.ToSql().DoubleApostrophe();
        }
    }
}
