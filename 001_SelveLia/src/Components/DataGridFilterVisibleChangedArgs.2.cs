using System;

namespace SelveLia.Components
{
    /// <summary>
    /// Raised after the filter's visibility has changed.
    /// </summary>
    public sealed class DataGridFilterVisibleChangedArgs:EventArgs
    {
        public Boolean OldValue { get; set; }
        public Boolean NewValue { get; set; }
        public DataGridFilter Filter { get; set; }

        public DataGridFilterVisibleChangedArgs(DataGridFilter _filter, Boolean _oldValue, Boolean _newValue)
        {
            OldValue = _oldValue;
            NewValue = _newValue;
            Filter = _filter;
        }
    }
}
