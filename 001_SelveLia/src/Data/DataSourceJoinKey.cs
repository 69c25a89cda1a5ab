/*
 * A join key: a field of SourceTable compared with a parent field or a fixed-value parameter,
 * using Operator. JoinKeyType and Operator default to the first enum members, Field and Equal.
 * ToString shows Name, or the type name when Name is empty. The operator enum values index
 * keyCondition's operator table, so their order is fixed.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace SelveLia.Data
{
    [Serializable]
    public class DataSourceJoinKey
    {
        [Category("Apperence")]
        public string Name { get; set; }

        public DataSourceJoinKeyType JoinKeyType { get; set; }

        [Category("Field")]
        public string FieldName { get; set; }

        [Category("Field")]
        public string ParentFieldName { get; set; }

        [Category("Field")]
        public string FixValue { get; set; }

        [Category("Table")]
        [Editor(typeof(SourceConvertor), typeof(UITypeEditor))]
        public string SourceTable { get; set; }

        [Category("Table")]
        [Editor(typeof(SourceConvertor), typeof(UITypeEditor))]
        public string ParentTable { get; set; }

        public JoinKeyOperator Operator { get; set; }

        public DataSourceJoinKey()
        {

        }

        public DataSourceJoinKey(string _fieldName, string _parentFieldName)
            : this()
        {
            JoinKeyType = DataSourceJoinKeyType.Field;
            FieldName = _fieldName;
            ParentFieldName = _parentFieldName;
        }

        /// <summary>
        /// The chained constructor sets JoinKeyType to Field first; the assignment below overrides
        /// it.
        /// </summary>
        public DataSourceJoinKey(DataSourceJoinKeyType _joinKeyType, string _fieldName, string _parentFieldName, string _fixValue)
            : this(_fieldName, _parentFieldName)
        {
            JoinKeyType = _joinKeyType;
            FixValue = _fixValue;
        }

        /// <summary>
        /// An empty Name falls back to object.ToString, which gives the full type name.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.Name))
                return base.ToString();
            else
                return this.Name;
        }
    }

    public enum DataSourceJoinKeyType
    {
        Field=0,
        FixValue=1
    }

    public enum JoinKeyOperator
    {
        Equal = 0,
        NotEqual = 1,
        MoreThan = 2,
        LessThan = 3,
        MoreOrEqual = 4,
        LessOrEqual = 5,
        NotIn = 6
    }
}
