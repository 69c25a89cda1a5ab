/*
 * Checks the grid's filter strip and its column list. Setting ShowFilter should first raise the
 * filter's VisibleChanging, then the grid's FilterVisibleChanged. A change cancelled in
 * VisibleChanging should leave ShowFilter as it was and skip the changed event.
 * FilterColumnsCollection should find, replace and enumerate columns by their position.
 */
using System.Collections.Generic;
using SelveLia.Components;
using Xunit;

namespace Tests
{
    public class DataGridFilterTests
    {
        [Fact]
        public void ShowFilterRaisesChangingThenChangedAndCancelStopsIt()
        {
            using (DataGrid grid = new DataGrid())
            {
                List<string> seen = new List<string>();
                bool cancel = false;
                // The handler reads cancel each time it runs, so later steps can turn cancellation
                // on or off without subscribing again.
                grid.Filter.VisibleChanging += (s, e) => { seen.Add("changing " + e.OldValue + ">" + e.NewValue); e.Cancel = cancel; };
                grid.FilterVisibleChanged += (s, e) => seen.Add("changed " + e.OldValue + ">" + e.NewValue);

                grid.ShowFilter = true;
                Assert.Equal(new[] { "changing False>True", "changed False>True" }, seen);
                Assert.True(grid.ShowFilter);

                seen.Clear();
                cancel = true;
                // Cancel is now set, so only the changing entry should be recorded and ShowFilter
                // should stay true.
                grid.ShowFilter = false;
                Assert.Equal(new[] { "changing True>False" }, seen);
                Assert.True(grid.ShowFilter);

                // A header that the user made lower than the filter strip keeps its height.
                cancel = false;
                // The header is set one pixel taller than the row template, for example 23 for a
                // template of 22. The assertion after hiding the filter expects the same 23.
                grid.ColumnHeadersHeight = grid.RowTemplate.Height + 1;
                grid.ShowFilter = false;
                Assert.Equal(grid.RowTemplate.Height + 1, grid.ColumnHeadersHeight);
            }
        }

        [Fact]
        public void FilterColumnsAreFoundSetAndEnumeratedByPosition()
        {
            FilterColumnsCollection columns = new FilterColumnsCollection();
            FilterColumn name = new FilterColumn("Name");
            columns.Add(new FilterColumn("Id"));
            columns.Add(name);
            Assert.Equal(1, columns.IndexOf(name));

            // Setting by name replaces the item at Name's position, index 1. Enumeration should
            // then give Id followed by City, with Name gone.
            columns["Name"] = new FilterColumn("City");
            List<string> names = new List<string>();
            foreach (FilterColumn column in columns)
            {
                names.Add(column.ColumnName);
            }
            Assert.Equal(new[] { "Id", "City" }, names);
        }
    }
}
