using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Collections;

namespace SelveLia.Data
{
    /// <summary>
    /// Designer-editable set of data sources and their join keys, exposed as a component.
    /// </summary>
    [Serializable]
    [Editor(typeof(DataSourceConvertor), typeof(UITypeEditor))]
    [ListBindable(false)]
    public class DataSourceCollection : CollectionBase, System.ComponentModel.IComponent, IDisposable, IList, ICollection, System.Collections.IEnumerable
    {
        public event DataSourceExecutingHander Executing;
        public event DataSourceExecutedHander Executed;

        private List<DataSource> _list;


        /// <summary>
        /// Both lists start empty, so Count and the indexer work straight after construction.
        /// </summary>
        public DataSourceCollection()
        {
            this.JoinKeys = new List<DataSourceJoinKey>();
            this.DataSources = new List<DataSource>();
        }

        [MergableProperty(false)]
        [Editor(typeof(DataSourceConvertor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<DataSource> DataSources
        {

            get
            {
                return _list;
            }
            set
            {
                _list = value;
            }
        }

        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<DataSourceJoinKey> JoinKeys { get; set; }
        /// <summary>
        /// Returns the same list as DataSources, so assigning DataSources changes what every member
        /// here works on.
        /// </summary>
        protected List<DataSource> List
        {
            get
            {
                return this._list;
            }
        }


        public int Count
        {
            get
            {
                return this.List.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public void CopyTo(Array array, int index)
        {
            this.List.CopyTo(array as DataSource[], index);
        }
        public new System.Collections.IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator() as IEnumerator;
        }

        public int Add(DataSource value)
        {
            this.List.Add(value);
            return this.List.Count - 1;
        }
        public bool Contains(DataSource value)
        {
            return this.List.Contains(value);
        }

        public int IndexOf(DataSource value)
        {
            return this.List.IndexOf(value);
        }

        public void Insert(int index, DataSource value)
        {
            this.List.Insert(index, value);
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public void Remove(DataSource value)
        {
            this.List.Remove(value);
        }

        public void RemoveAt(int index)
        {
            this.List.RemoveAt(index);
        }

        public DataSource this[int index]
        {
            get
            {
                return this.List[index] as DataSource;
            }
            set
            {
                this.List[index] = value;
            }
        }

        public event EventHandler Disposed;

        ISite _site;
        public ISite Site
        {
            get
            {
                return _site;
            }
            set
            {
                _site = value;
            }
        }
        /// <summary>
        /// Only raises Disposed; nothing else is released.
        /// </summary>
        public void Dispose()
        {
            if (Disposed != null)
                Disposed(this, new EventArgs());
        }

        /// <summary>
        /// An empty statement stops before any event; Executing may cancel, and then Executed is
        /// not raised.
        /// </summary>
        public void Execute()
        {
            string statement;
            statement = paseStatement();
            if (string.IsNullOrEmpty(statement))
                return;
            if (Executing != null)
            {
                DataSourceExecutingArgs arags = new DataSourceExecutingArgs(statement);
                Executing(this, arags);
                if (arags.Cancel)
                    return;
            }
            if (Executed != null)
            {
                Executed(this, new DataSourceExecuteArgs(statement));
            }
        }


        public string paseStatement()
        {
            return "";
        }
        public string paseDelayStatement()
        {

            return "";
        }

        public void Save()
        {

        }

        public bool VaildWrite()
        {
            return true;
        }

        public bool Delete()
        {
            return true;
        }
    }

}
