namespace SelveLia.Components
{
    /// <summary>
    /// 过虑器可见性改变之前引发的事件
    /// </summary>
    public class DataGridFilterVisibleChangingArgs
    {
        /// <summary>
        /// 是否放弃此操作，用于阻止过割器被移除
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// 当前发生更改的过虑器
        /// </summary>
        public DataGridFilter filter { get; set; }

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
        /// Carries the filter and its visibility before and after the pending change. Cancel starts
        /// false and is left for handlers to set.
        /// </summary>
        public DataGridFilterVisibleChangingArgs(DataGridFilter _filter,bool _oldValue,bool _value)
            : this()
        {
            this.filter=_filter;
            this.oldValue=_oldValue;
            this.value=_value;
        }
    }
}
