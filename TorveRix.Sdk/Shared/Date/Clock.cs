/*
 * Wraps the system clock and exact date parsing behind IClock so that time can be substituted. It
 * also turns a relative expiry in seconds into an absolute DateTimeOffset.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace TorveRix.Sdk.Shared.Date {
    internal class Clock : IClock {
        [ExcludeFromCodeCoverage]
        public virtual DateTimeOffset Now() {
            return DateTimeOffset.Now;
        }

        [ExcludeFromCodeCoverage]
        public bool TryParseExact(string input, string format, IFormatProvider formatProvider,
            DateTimeStyles styles, out DateTimeOffset result) {
            return DateTimeOffset.TryParseExact(input, format, formatProvider, styles, out result);
        }

        /// <summary>
        /// Builds now plus expiresInSeconds, then pulls that back by safetyPeriodSeconds. If the
        /// pulled-back time is already past, the unadjusted expiry is returned instead. Example:
        /// expiresIn 30 and safety 60 give now minus 30, which is past, so now plus 30 is returned.
        /// </summary>
        public DateTimeOffset ExpiresInSecondsToDateTimeOffset(uint expiresInSeconds, uint safetyPeriodSeconds) {
            DateTimeOffset expiryWithoutSafety = Now().AddSeconds(expiresInSeconds);
            DateTimeOffset expiry = expiryWithoutSafety.AddSeconds(-safetyPeriodSeconds);
            // Now() is read a second time here, so the comparison uses an instant slightly later
            // than the one the expiry was built from.
            return Now() > expiry ? expiryWithoutSafety : expiry;
        }
    }
}
