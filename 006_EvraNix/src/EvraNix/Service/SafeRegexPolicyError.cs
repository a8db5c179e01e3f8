/*
 * Lists four failure kinds: empty pattern, overlong pattern, invalid pattern and overlong
 * replacement.
 */
namespace EvraNix.Service
{
    public enum SafeRegexPolicyError
    {
        EmptyPattern,
        PatternTooLong,
        InvalidPattern,
        ReplacementTooLong
    }
}
