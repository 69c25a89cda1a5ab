/*
 * A collection editor for DataSourceCollection. When the editor loads a collection it keeps that
 * collection as backupDataSource and hands the editor a fresh DataSource array copied from
 * DataSources. Other instances go to the base editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace SelveLia.Data
{
    public partial class DataSourceConvertor : CollectionEditor
    {
        public DataSourceCollection dataSource;

        /// <summary>
        /// Starts as an empty collection and is replaced by the last collection the editor loaded.
        /// </summary>
        private DataSourceCollection backupDataSource;

        public DataSourceConvertor(Type type)
            : base(type)
        {
            backupDataSource = new DataSourceCollection();
        }

        protected override IList GetObjectsFromInstance(object instance)
        {
            using (new Traceing(base.Context, "DataSourceConvertor GetObjectsFromInstance"))
            {
                DataSourceCollection source = instance as DataSourceCollection;
                if (source != null)
                {
                    this.backupDataSource = source;
                    // As an array the sources take the Array overload, one item each.
                    return this.GetObjectsFromInstance(source.DataSources.ToArray());
                }
                // Reached only for values that are neither a DataSourceCollection nor a DataSource
                // array; those go to CollectionEditor's own handling.
                if (!(instance is DataSource[]))
                {
                    return base.GetObjectsFromInstance(instance);
                }
                IList list = new DataSource[((DataSource[])instance).Length];
                for (int i = 0; i < list.Count; i++)
                {
                    list[i] = ((DataSource[])instance)[i];
                }
                return list;
            }
        }

        private IList GetObjectsFromInstance(Array array)
        {
            using (new Traceing(base.Context, "GetObjectsFromInstance array"))
            {
                // The copy is a new array, so edits to it do not change the DataSources list.
                Array array2 = Array.CreateInstance(typeof(DataSource), array.Length);
                Array.Copy(array, array2, array2.Length);
                return array2;
            }
        }

        protected override object CreateInstance(Type itemType)
        {
            return null;
        }
    }
}
