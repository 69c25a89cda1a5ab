/*
 * A collection editor that creates DataSourceJoinKey items. SetItems only passes through to the
 * base editor.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace SelveLia.Data
{
    public class DataSourceJoinKeyConvertor:CollectionEditor
    {
        public DataSourceJoinKeyConvertor(Type _type)
            : base(_type)
        { 
        }

        /// <summary>
        /// New entries in the editor are DataSourceJoinKey objects.
        /// </summary>
        protected override Type CreateCollectionItemType()
        {
            return typeof(DataSourceJoinKey);
        }

        protected override object SetItems(object editValue, object[] value)
        {
            return base.SetItems(editValue, value);
        }
    }
}
