/*
 * A typed list of join keys, holding the DataSource list it was given at construction. Its public
 * members work on a private list and hide CollectionBase's. The IList and ICollection members
 * whose signatures match map to them. IList's object-typed members (Add, Contains, IndexOf,
 * Insert, Remove, indexer) have no matching public member, so they stay CollectionBase's explicit
 * ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace SelveLia.Data
{
    [Serializable]
    [Editor(typeof(DataSourceJoinKeyConvertor), typeof(UITypeEditor))]
    [ListBindable(false)]
    public class DataSourceJoinKeyCollection : CollectionBase, IList, ICollection, System.Collections.IEnumerable
    {
        private List<DataSourceJoinKey> _list;
        public List<DataSource> DataSources;
        protected List<DataSourceJoinKey> List
        {
            get
            {
                return this._list;
            }
        }

        public DataSourceJoinKeyCollection(List<DataSource> _dataSources)
        {
            // Keeps the caller's list by reference.
            DataSources = _dataSources;
            this._list = new List<DataSourceJoinKey>();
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
            // A target that is not a DataSourceJoinKey array becomes null through as, so
            // List.CopyTo throws ArgumentNullException.
            this.List.CopyTo(array as DataSourceJoinKey[], index);
        }

        public new System.Collections.IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator();
        }

        /// <summary>
        /// Returns the index of the appended key.
        /// </summary>
        public int Add(DataSourceJoinKey value)
        {
            this.List.Add(value);
            return this.List.Count - 1;
        }
        public bool Contains(DataSourceJoinKey value)
        {
            return this.List.Contains(value);
        }

        public int IndexOf(DataSourceJoinKey value)
        {
            return this.List.IndexOf(value);
        }

        public void Insert(int index, DataSourceJoinKey value)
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

        public void Remove(DataSourceJoinKey value)
        {
            this.List.Remove(value);
        }

        public void RemoveAt(int index)
        {
            this.List.RemoveAt(index);
        }

        public DataSourceJoinKey this[int index]
        {
            get
            {
                return this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }
    }

    /// <summary>
    /// An empty class with no members.
    /// </summary>
    class JoinKeyOperatorEditor
    {
    }
}
