/*
 * Collection editor for the designer that creates DataSource items when the user adds an entry.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

using SelveLia.Components;

namespace SelveLia.Data
{
    public partial class DataSourceConvertor : CollectionEditor
    {
        /// <summary>
        /// 创建集合操作
        /// </summary>
        protected override Type CreateCollectionItemType()
        {

            // New entries are always of type DataSource.
            return typeof(DataSource);
        }
    }
}
