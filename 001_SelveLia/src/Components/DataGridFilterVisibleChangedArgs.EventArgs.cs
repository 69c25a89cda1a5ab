/*
 * Event data for VisibleChanged: the filter plus its state before and after.
 */
using System;

namespace SelveLia.Components
{
    public sealed partial class DataGridFilterVisibleChangedArgs:EventArgs
    {
        public Boolean OldValue { get; set; }
        public Boolean NewValue { get; set; }
        public DataGridFilter Filter { get; set; }
    }
}
