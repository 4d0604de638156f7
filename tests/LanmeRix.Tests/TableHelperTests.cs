/*
 * Exercises the generic TableHelper on three tables. It covers newest-first listing, a row limit,
 * updating, deleting, counting and lookup by key. It also covers a days-back filter over
 * BodyMassIndex rows stored by day of year and year.
 */
using System;
using System.Linq;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using Xunit;

namespace LanmeRix.Tests
{
    public class TableHelperTests
    {
        [Fact]
        public void SavesListsNewestFirstUpdatesFindsAndDeletesRows()
        {
            var table = new TableHelper<Notification>();
            // Clears rows left by other tests, because the table persists in the test database.
            table.DeleteAllItems();
            foreach (var title in new[] { "Primera", "Segunda", "Tercera" })
            {
                table.SaveItem(new Notification { Title = title });
            }

            Assert.Equal(new[] { "Tercera", "Segunda", "Primera" }, table.GetItems().Select(n => n.Title));
            // GetItems(2) keeps only the two newest rows.
            Assert.Equal(new[] { "Tercera", "Segunda" }, table.GetItems(2).Select(n => n.Title));

            // Replaces the second row's fields; reading it back through a new helper shows that
            // the change reached the database.
            table.UpdateItem(table.GetItems()[1], new Notification { Title = "Segunda leída", Status = NotificationState.Read });
            var updated = new TableHelper<Notification>().GetItems()[1];
            Assert.Equal(("Segunda leída", NotificationState.Read), (updated.Title, updated.Status));

            table.DeleteItem(table.GetItems().Last());
            Assert.Equal(2, table.CountItems());

            var affiliates = new TableHelper<OfflineAffiliate>();
            affiliates.DeleteAllItems();
            affiliates.SaveItem(new OfflineAffiliate { NumAfiliacion = 100002, NombrePaciente = "Luis" });
            Assert.Equal("Luis", affiliates.GetItem(100002).NombrePaciente);
            // A key with no row returns null rather than throwing.
            Assert.Null(affiliates.GetItem(999));
        }

        [Fact]
        public void GetItemsByDaysBackKeepsOnlyTheLastDaysAcrossTheYearsEnd()
        {
            var today = DateTime.Today;
            var lastNewYearsEve = new DateTime(today.Year - 1, 12, 31);

            // A 31-day window keeps today and the day 30 days back, but drops the day 31 days
            // back.
            Assert.Equal(new[] { 0, -30 }, DaysKept(31, today.AddDays(-31), today.AddDays(-30), today));
            // The window reaches exactly back to last New Year's Eve: if today is 10 January, that
            // day is 10 days back and daysBack is 11, so 31 December is kept and 30 December is
            // dropped, across the year boundary.
            Assert.Equal(new[] { 0, -(today - lastNewYearsEve).Days }, DaysKept((today - lastNewYearsEve).Days + 1, lastNewYearsEve.AddDays(-1), lastNewYearsEve, today));
        }

        /// <summary>
        /// Stores one row per day and answers which of them GetItems(daysBack:) keeps, as days from today.
        /// </summary>
        private static int[] DaysKept(int daysBack, params DateTime[] days)
        {
            var table = new TableHelper<BodyMassIndex>();
            table.DeleteAllItems();
            foreach (var day in days)
            {
                // Height holds the day's offset from today, so the kept rows can be told apart in
                // the result.
                table.SaveItem(new BodyMassIndex { DayOfYear = (short)day.DayOfYear, Year = (short)day.Year, Height = (day - DateTime.Today).Days });
            }

            return table.GetItems(daysBack: daysBack).Select(row => (int)row.Height).ToArray();
        }
    }
}
