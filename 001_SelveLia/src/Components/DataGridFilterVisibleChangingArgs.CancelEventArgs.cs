/*
 * Cancelable event data for VisibleChanging; setting Cancel stops the change.
 */
using System.ComponentModel;

namespace SelveLia.Components
{
    public sealed partial class DataGridFilterVisibleChangingArgs : CancelEventArgs
    {
        public bool OldValue { get; set; }
        public bool NewValue { get; set; }
        public DataGridFilter filter { get; set; }
    }
}
