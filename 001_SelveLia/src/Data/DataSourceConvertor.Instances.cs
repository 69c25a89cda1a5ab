using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace SelveLia.Data
{
    /// <summary>
    /// Collection editor for DataSourceCollection that shows its DataSources in the designer.
    /// </summary>
    public partial class DataSourceConvertor : CollectionEditor
    {
        public DataSourceCollection dataSource;

        private DataSourceCollection backupDataSource;

        public DataSourceConvertor(Type type)
            : base(type)
        {
            backupDataSource = new DataSourceCollection();
        }

        protected override IList GetObjectsFromInstance(object instance)
        {
            IList instances;
            Traceing trace = new Traceing(base.Context, "DataSourceConvertor GetObjectsFromInstance");
            try
            {
                if (instance is DataSourceCollection)
                {
                    DataSourceCollection source = instance as DataSourceCollection;
                    if (source == null)
                    {
                        return null;
                    }
                    // Keeps the edited collection for later use by the editor.
                    this.backupDataSource = instance as DataSourceCollection;
                    // As an array the sources take the Array overload, one item each.
                    instances = this.GetObjectsFromInstance(source.DataSources.ToArray());
                    return instances;
                }
                if (!(instance is DataSource[]))
                {
                    return base.GetObjectsFromInstance(instance);
                }
                // Copies into a new array, so the editor works on a separate array, not the
                // original.
                IList list = new DataSource[((DataSource[])instance).Length];
                for (int i = 0; i < list.Count; i++)
                {
                    list[i] = (((DataSource[])instance)[i]);
                }
                instances = list;
                return instances;
            }
            finally
            {
                if (trace != null)
                {
                    trace.Dispose();
                }
            }
        }

        /// <summary>
        /// Copies any array into a DataSource array of the same length.
        /// </summary>
        private IList GetObjectsFromInstance(Array array)
        {
            Traceing trace = new Traceing(base.Context, "GetObjectsFromInstance array");
            try
            {
                Array array2 = Array.CreateInstance(typeof(DataSource), array.Length);
                Array.Copy(array, array2, array2.Length);
                return array2;
            }
            finally
            {
                if (trace != null)
                {
                    trace.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns null, so the editor builds no new items.
        /// </summary>
        protected override object CreateInstance(Type itemType)
        {
            return null;
        }
    }
}
