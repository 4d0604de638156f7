/*
 * Formats dates for display as numeric day/month/year text, or as long Spanish-style phrases built
 * from the current culture's day and month names. It also rebuilds dates from stored year plus
 * day-of-year pairs and converts dates to Unix milliseconds.
 */
using System;
using System.Globalization;

namespace LanmeRix.ExtensionMethods
{
    public static class DateExtensions
    {
        public static string GetDateAsShortString(this DateTime date)
        {
            var dayName = GetAbbreviatedDayName(date.DayOfWeek);
            var monthName = GetAbbreviatedMonthName(date.Month);

            var formattedDate = GetDateAsText(date);

            return formattedDate;
        }

        /// <summary>
        /// With a Spanish current culture, Thursday 1 February 2024 becomes "Jueves, 1 de febrero
        /// de 2024". The day name is capitalized, but the month keeps the culture's casing.
        /// </summary>
        public static string GetDateAsLongString(this DateTime date)
        {
            var dayName = GetDayName(date.DayOfWeek);
            var monthName = GetMonthName(date.Month);

            var formattedDate = GetDateAsText(dayName, monthName, date);

            return formattedDate;
        }

        public static string GetDateTimeLongString(this DateTime date)
        {
            var dayName = GetDayName(date.DayOfWeek);
            var monthName = GetAbbreviatedMonthName(date.Month);

            var formattedDate = GetDateTimeAsText(dayName, monthName, date);

            return formattedDate;
        }

        public static long MillisSinceEpoch(this DateTime date)
        {
            // DateTimeOffset treats Utc values as offset zero and Local or Unspecified values as
            // local time, so the same wall-clock value gives different milliseconds in different
            // time zones.
            return new DateTimeOffset(date).ToUnixTimeMilliseconds();
        }

        public static string GetTimeString(this DateTime date)
        {
            return date.ToString("HH:mm");
        }

        public static string GetDateLongString(int dayOfYear, int year)
        {
            // dayOfYear is 1-based: year 2023 with day 60 gives 1 March because 2023 is not a leap
            // year, while 2024 with day 60 gives 29 February.
            var date = new DateTime(year, 1, 1).AddDays(dayOfYear - 1);
            return GetDateAsLongString(date);
        }

        public static string GetDateTimeLongString(int dayOfYear, int year, int hour, int minutes)
        {
            // Values of hour outside 0–23, or of minutes outside 0–59, make the DateTime
            // constructor throw ArgumentOutOfRangeException before the day offset is added.
            var date = new DateTime(year, 1, 1, hour, minutes, 0).AddDays(dayOfYear - 1);
            return GetDateTimeLongString(date);
        }

        private static string GetDateAsText(DateTime date)
        {
            // In .NET custom formats the slash is replaced by the culture's date separator, so the
            // output is not always slash-separated.
            return date.ToString("dd/MM/yyyy");
        }

        private static string GetDateAsText(string day, string month, DateTime date)
        {
            return $"{CapitalizeWord(day)}, {date.Day} de {month} de {date.Year}";
        }

        private static string GetDateTimeAsText(string day, string month, DateTime date)
        {
            return date.ToString("dd/MM/yyyy HH:mm");
        }

        private static string GetDayName(DayOfWeek dayOfWeek)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(dayOfWeek);
        }

        private static string GetAbbreviatedDayName(DayOfWeek dayOfWeek)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(dayOfWeek);
        }

        private static string GetMonthName(int month)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
        }

        private static string GetAbbreviatedMonthName(int month)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(month);
        }

        private static string CapitalizeWord(string word)
        {
            // Uppercases only the first character using the current culture. An empty string
            // throws IndexOutOfRangeException, and null throws NullReferenceException.
            return $"{char.ToUpper(word[0])}{word.Substring(1)}";
        }
    }
}
