/*
 * Keeps one filter value per grid column and mirrors the owner grid's columns through its
 * ColumnAdded and ColumnRemoved events. Values are set and read by column name or by position, and
 * Clear resets them all to "". Visible raises a cancelable VisibleChanging event before it changes
 * and VisibleChanged after. FilterColumnsCollection stores the FilterColumn entries in its own
 * list and finds entries by name with the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows.Forms;

namespace SelveLia.Components
{
    public class DataGridFilter
    {
        /// <summary>
        /// Starts false, so a new filter is hidden until Visible is set.
        /// </summary>
        private bool _visible;

        public event DataGridFilterVisibleChangedHandler VisibleChanged;
        public event DataGridFilterVisibleChangingHandler VisibleChanging;

        /// <summary>
        /// Filled only by the owner's column events, so columns the grid already had at
        /// construction get no entry.
        /// </summary>
        private FilterColumnsCollection Columns;

        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Assigning the current value raises neither event.
                if (_visible == value)
                    return;
                if (VisibleChanging != null)
                {
                    DataGridFilterVisibleChangingArgs args = new DataGridFilterVisibleChangingArgs(this, _visible, value);
                    VisibleChanging(this, args);
                    // A cancelled change leaves _visible as it was and raises no VisibleChanged.
                    if (args.Cancel)
                        return;
                }
                _visible = value;
                if (VisibleChanged != null)
                {
                    // _visible already equals value here; the old state is its opposite.
                    DataGridFilterVisibleChangedArgs args = new DataGridFilterVisibleChangedArgs(this, !value, value);
                    VisibleChanged(this, args);
                }
            }
        }

        public DataGridView Owner { get; set; }

        /// <summary>
        /// Columns stay in place; only their values are reset. ToList hands back the live list,
        /// which this loop does not change.
        /// </summary>
        public void Clear()
        {
            List<FilterColumn> _columns = Columns.ToList();
            foreach (FilterColumn column in _columns)
            {
                column.value = "";
            }
        }

        /// <summary>
        /// The grid must be non-null; subscribing to its events throws NullReferenceException
        /// otherwise.
        /// </summary>
        public DataGridFilter(DataGridView _dataGridView)
        {
            Owner = _dataGridView;
            this.Columns = new FilterColumnsCollection();
            Owner.ColumnAdded += new DataGridViewColumnEventHandler(Owner_ColumnAdded);
            Owner.ColumnRemoved += new DataGridViewColumnEventHandler(Owner_ColumnRemoved);
        }

        void Owner_ColumnRemoved(object sender, DataGridViewColumnEventArgs e)
        {
            // Removes the first entry with that name; an unknown name changes nothing.
            Columns.Remove(e.Column.Name);
        }

        void Owner_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // Takes the grid column's ValueType; Index and DisplayIndex stay 0.
            Columns.Add(new FilterColumn(e.Column.Name, e.Column.ValueType));
        }

        /// <summary>
        /// Unknown names are ignored; the name lookup scans the list once for the test and once for
        /// the write.
        /// </summary>
        public void setFileterValue(string columnName, object value)
        {
            if (Columns[columnName] != null)
                Columns[columnName].value = value;
        }

        /// <summary>
        /// An index at or past Count is ignored (Count 3, index 3 does nothing); a negative index
        /// throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public void setFileterValue(int columnIndex, object value)
        {
            if (columnIndex >= Columns.Count)
                return;
            else
                (Columns[columnIndex] as FilterColumn).value = value;
        }

        /// <summary>
        /// Returns null for an unknown name.
        /// </summary>
        public object Value(string columnName)
        {
            if (Columns[columnName] != null)
                return Columns[columnName].value;
            return null;
        }

        /// <summary>
        /// Unlike the name overload, an out-of-range index yields "" rather than null; a negative
        /// index throws.
        /// </summary>
        public object Value(int columnIndex)
        {
            if (columnIndex >= Columns.Count)
                return "";
            else
                return (Columns[columnIndex] as FilterColumn).value;
        }
    }



    /// <summary>
    /// Every member works on the private list; Count and GetEnumerator hide BaseCollection's with
    /// new, so calls through this type read the list.
    /// </summary>
    public class FilterColumnsCollection : BaseCollection, IList, ICollection, IEnumerable
    {
        private List<FilterColumn> columns;
        public FilterColumnsCollection()
            : base()
        {
            columns = new List<FilterColumn>();
        }

        /// <summary>
        /// A value that is not a FilterColumn is stored as a null entry; the return value is the
        /// index of the appended item.
        /// </summary>
        public int Add(object value)
        {
            columns.Add(value as FilterColumn);
            return this.columns.Count - 1;
        }


        public void Clear()
        {
            columns.Clear();
        }

        public new int Count
        {
            get
            {
                return this.columns.Count;
            }
        }

        public bool Contains(object value)
        {
            return this.columns.Contains(value as FilterColumn);
        }

        /// <summary>
        /// Compares by reference, so an equal-looking but different FilterColumn gives -1.
        /// </summary>
        public int IndexOf(object value)
        {
            foreach (FilterColumn column in columns)
            {
                if (column == value as FilterColumn)
                    return columns.IndexOf(column);
            }
            return -1;
        }

        public void Insert(int index, object value)
        {
            columns.Insert(index, value as FilterColumn);
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public void Remove(object value)
        {
            columns.Remove(value as FilterColumn);
        }

        public void Remove(string columnName)
        {
            IEnumerable<FilterColumn> tempColumns = from col in columns.ToArray() where col.ColumnName == columnName select col;
            if (tempColumns != null && tempColumns.Count() > 0)
            {
                columns.Remove(tempColumns.First<FilterColumn>());
            }
        }

        public void RemoveAt(int index)
        {
            this.columns.RemoveAt(index);
        }

        public object this[int index]
        {
            get
            {
                return this.columns[index];
            }
            set
            {
                this.columns[index] = value as FilterColumn;
            }
        }

        /// <summary>
        /// Names are compared with ordinal ==; the getter returns the first match, or null when
        /// there is none.
        /// </summary>
        public FilterColumn this[string columnName]
        {
            get
            {
                foreach (FilterColumn column in columns)
                {
                    if (column.ColumnName == columnName)
                        return column;
                }
                return null;
            }
            // The write goes to the position where the match was found.
            set
            {
                // When no entry has the name, the setter does nothing.
                foreach (FilterColumn col in columns)
                {
                    if (col.ColumnName == columnName)
                    {
                        columns[columns.IndexOf(col)] = value;
                        return;
                    }
                }
            }
        }

        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            // Copies from a snapshot array, so the target receives the entries in list order.
            this.columns.ToArray().CopyTo(array, index);
        }

        int System.Collections.ICollection.Count
        {
            get { return this.columns.Count; }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get { return false; }
        }

        object System.Collections.ICollection.SyncRoot
        {
            get { return ((System.Collections.ICollection)this.columns).SyncRoot; }
        }

        public new System.Collections.IEnumerator GetEnumerator()
        {
            return this.columns.GetEnumerator();
        }

        /// <summary>
        /// Returns the live list, not a copy; changes through it change the collection.
        /// </summary>
        public List<FilterColumn> ToList()
        {
            return this.columns;
        }

        public FilterColumn[] ToArray()
        {
            return columns.ToArray();
        }

        bool System.Collections.IList.IsReadOnly
        {
            // Answers with BaseCollection's IsReadOnly.
            get { return this.IsReadOnly; }
        }
    }

    /// <summary>
    /// One column's filter state; value holds the filter value, and DataGridFilter fills only
    /// ColumnName, ValueType and value.
    /// </summary>
    public class FilterColumn
    {
        public string ColumnName { get; set; }
        public object value { get; set; }
        public int Index { get; set; }
        public int DisplayIndex { get; set; }
        public Type ValueType { get; set; }

        public FilterColumn()
        {

        }

        public FilterColumn(string columnName)
            : this()
        {
            this.ColumnName = columnName;
        }

        public FilterColumn(string columnName, Type valueType)
            : this(columnName)
        {
            this.ValueType = valueType;
        }
    }
}
