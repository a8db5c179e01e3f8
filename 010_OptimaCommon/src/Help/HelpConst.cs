/*
 * Defines integer help constants as compile-time values: one global help id and six context ids
 * numbered 1 through 6.
 */
namespace Optima.Common.Help
{
    public static class HelpConst
    {

        public const int HelpIdGlobal = 99001;

        public const int ContextIdMovies = 1;
        public const int ContextIdFaq = 2;
        public const int ContextIdChanges = 3;
        public const int ContextIdFirstSteps= 4;
        public const int ContextIdElearning= 5;
        public const int ContextIdNewsletters = 6;


    }
}
