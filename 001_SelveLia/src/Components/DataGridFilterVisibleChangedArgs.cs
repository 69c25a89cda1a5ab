/*
 * Carries the filter, its previous visibility and its new visibility for handlers that run after a
 * filter's visibility changes.
 */
namespace SelveLia.Components
{
    /// <summary>
    /// 过虑器可见性更改后触发的事件类
    /// </summary>
    public partial class DataGridFilterVisibleChangedArgs
    {
        /// <summary>
        /// 当前发生过割器
        /// </summary>
        public DataGridFilter filter { get; set; }

        /// <summary>
        /// 旧的过虑器状态值
        /// </summary>
        public bool oldValue { get; set; }

        /// <summary>
        /// 过虑器当前状态信
        /// </summary>
        public bool value { get; set; }

        public DataGridFilterVisibleChangedArgs() { }
        /// <summary>
        /// Each value is stored twice, in the lower-case properties and in OldValue, NewValue and
        /// Filter, so handlers can read either set.
        /// </summary>
        public DataGridFilterVisibleChangedArgs(DataGridFilter _filter,bool _oldValue,bool _value)
            : this()
        {
            this.filter=_filter;
            this.oldValue=_oldValue;
            this.value=_value;
            OldValue = _oldValue;
            NewValue = _value;
            Filter = _filter;
        }
    }
}
