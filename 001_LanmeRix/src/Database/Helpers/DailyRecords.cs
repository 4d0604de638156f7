using System;
using System.Collections.Generic;
using System.Linq;

namespace LanmeRix.Database.Helpers
{
    /// <summary>
    /// A row that belongs to one day, kept as its day of the year and its year.
    /// </summary>
    public interface IDailyRecord
    {
        short DayOfYear { get; }
        short Year { get; }
    }

    public static class DailyRecords
    {
        /// <summary>
        /// The rows of the last daysBack days, today included, newest first. The day is rebuilt as
        /// a date, so the count runs across the end of a year.
        /// </summary>
        public static IList<T> GetItems<T>(this ITableHelper<T> table, int daysBack) where T : IDailyRecord
        {
            var firstDay = DateTime.Today.AddDays(1 - daysBack);
            return table.GetItems().Where(row => new DateTime(row.Year, 1, 1).AddDays(row.DayOfYear - 1) >= firstDay).ToList();
        }
    }
}
