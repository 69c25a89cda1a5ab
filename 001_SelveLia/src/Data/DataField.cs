using System;


namespace SelveLia.Data
{
    /// <summary>
    /// 字段信息
    /// </summary>
    [Serializable]
    public class DataField
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName { get; set; }


        /// <summary>
        /// 是否非空
        /// </summary>
        public bool NotNull { get; set; }


        /// <summary>
        /// 别名
        /// </summary>
        public string Alias { get; set; }

        public DataField() { }

        /// <summary>
        /// Sets only the name. NotNull stays false and Alias stays null until assigned.
        /// </summary>
        public DataField(string _fieldName)
            : this()
        {
            FieldName = _fieldName;
        }
    }
}
