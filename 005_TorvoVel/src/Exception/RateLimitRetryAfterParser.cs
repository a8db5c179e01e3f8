/*
 * Turns a Retry-After value, either delta seconds or a date, into an absolute retry time,
 * defaulting to five minutes after now.
 */
using System;
using System.Globalization;

namespace TorvoVel.Exception;

public static class RateLimitRetryAfterParser
{
    private const int DefaultDelayMinutes = 5;

    public static DateTimeOffset GetRetryAt( string retryAfter, DateTimeOffset now )
    {
        if( string.IsNullOrWhiteSpace( retryAfter ) )
            return now.AddMinutes( DefaultDelayMinutes );

        var value = retryAfter.Trim();
        // NumberStyles.None admits only digits, so "120" at 10:00:00 yields 10:02:00, while "-5"
        // or "1.5" fail here and go on to the date parse.
        if( long.TryParse(
                value,
                NumberStyles.None,
                CultureInfo.InvariantCulture,
                out var delaySeconds ) )
        {
            if( delaySeconds <= 0 )
                return now.AddMinutes( DefaultDelayMinutes );

            try
            {
                return now.AddSeconds( delaySeconds );
            }
            catch( ArgumentOutOfRangeException )
            {
                return now.AddMinutes( DefaultDelayMinutes );
            }
        }

        // Dates without an offset count as UTC; a date not after now falls back to the default.
        if( DateTimeOffset.TryParse(
                value,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                out var retryAt )
            && retryAt > now )
        {
            return retryAt;
        }

        return now.AddMinutes( DefaultDelayMinutes );
    }
}
