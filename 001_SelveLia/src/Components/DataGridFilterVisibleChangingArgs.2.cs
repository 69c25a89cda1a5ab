using System.ComponentModel;

namespace SelveLia.Components
{
    /// <summary>
    /// Raised before the filter's visibility changes; setting Cancel keeps the old state.
    /// </summary>
    public sealed class DataGridFilterVisibleChangingArgs : CancelEventArgs
    {
        public bool OldValue { get; set; }
        public bool NewValue { get; set; }
        public DataGridFilter filter { get; set; }

        public DataGridFilterVisibleChangingArgs(DataGridFilter _filter, bool _oldValue, bool _newValue)
        {
            OldValue = _oldValue;
            NewValue = _newValue;
            filter = _filter;
        }
    }
}
