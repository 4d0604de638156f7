/*
 * Treats a long as DateTime ticks, which are 100-nanosecond units counted from 1 January 0001, and
 * renders it through the date extensions or the culture's short formats.
 */
using System;

namespace LanmeRix.ExtensionMethods
{
    public static class LongExtensions
    {
        public static string GetDateLongString(this long ticks)
        {
            // Negative or out-of-range tick values throw ArgumentOutOfRangeException.
            var date = new DateTime(ticks);
            return date.GetDateAsLongString();
        }

        public static string GetDateShortString(this long ticks)
        {
            var date = new DateTime(ticks);
            return date.GetDateAsShortString();
        }

        public static string GetDateTimeString(this long ticks)
        {
            var date = new DateTime(ticks);
            return $"{date.ToShortDateString()} {date.ToShortTimeString()}";
        }
    }
}
