/*
 * Carries the filter, its current visibility and the requested visibility for handlers that run
 * before the change.
 */
namespace SelveLia.Components
{
    /// <summary>
    /// 过虑器可见性改变之前引发的事件
    /// </summary>
    public partial class DataGridFilterVisibleChangingArgs
    {
        /// <summary>
        /// 旧的状态值
        /// </summary>
        public bool oldValue { get; set; }

        /// <summary>
        /// 过虑器状态值
        /// </summary>
        public bool value { get; set; }

        public DataGridFilterVisibleChangingArgs() { }
        /// <summary>
        /// Stores filter, oldValue and value, and copies the two states into OldValue and NewValue
        /// as well.
        /// </summary>
        public DataGridFilterVisibleChangingArgs(DataGridFilter _filter,bool _oldValue,bool _value)
            : this()
        {
            this.filter=_filter;
            this.oldValue=_oldValue;
            this.value=_value;
            OldValue = _oldValue;
            NewValue = _value;
        }
    }
}
