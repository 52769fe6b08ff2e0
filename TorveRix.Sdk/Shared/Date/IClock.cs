/*
 * Abstraction for the current time, expiry calculation and exact DateTimeOffset parsing. Clock
 * implements it, and Logger reads timestamps through it.
 */
using System;
using System.Globalization;

namespace TorveRix.Sdk.Shared.Date {
    internal interface IClock {
        DateTimeOffset Now();
        DateTimeOffset ExpiresInSecondsToDateTimeOffset(uint expiresInSeconds, uint safetyPeriodSeconds);
        bool TryParseExact(string input, string format, IFormatProvider formatProvider,
            DateTimeStyles styles, out DateTimeOffset result);
    }
}
