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
                grid.Filter.VisibleChanging += (s, e) => { seen.Add("changing " + e.OldValue + ">" + e.NewValue); e.Cancel = cancel; };
                grid.FilterVisibleChanged += (s, e) => seen.Add("changed " + e.OldValue + ">" + e.NewValue);

                grid.ShowFilter = true;
                Assert.Equal(new[] { "changing False>True", "changed False>True" }, seen);
                Assert.True(grid.ShowFilter);

                seen.Clear();
                cancel = true;
                grid.ShowFilter = false;
                Assert.Equal(new[] { "changing True>False" }, seen);
                Assert.True(grid.ShowFilter);
            }
        }
    }
}
