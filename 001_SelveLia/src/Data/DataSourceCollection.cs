/*
 * Holds the query's data sources and join keys and turns them into SQL text. paseStatement builds
 * one SELECT from the root and its joined sources, and paseDelayStatement builds one SELECT for
 * each Delayed source. keyCondition turns the keys whose SourceTable names a source into AND-ed
 * comparisons. Execute builds the statement and passes it through the Executing and Executed
 * events. VaildWrite checks loaded rows against the NotNull flags of the fields. All list members
 * work on the one _list behind DataSources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Collections;
using System.Data;

namespace SelveLia.Data
{
    [Serializable]
    [Editor(typeof(DataSourceConvertor), typeof(UITypeEditor))]
    [ListBindable(false)]
    public class DataSourceCollection : CollectionBase, System.ComponentModel.IComponent, IDisposable, IList, ICollection, System.Collections.IEnumerable
    {
        /// <summary>
        /// Executing receives the built statement and can cancel; Executed then receives the same
        /// statement.
        /// </summary>
        public event DataSourceExecutingHander Executing;
        public event DataSourceExecutedHander Executed;

        /// <summary>
        /// Replaced whole by the DataSources setter; a null value makes every list member throw
        /// NullReferenceException.
        /// </summary>
        private List<DataSource> _list;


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
        /// Hides CollectionBase.List so members here use _list instead of the base's inner list.
        /// </summary>
        protected List<DataSource> List
        {
            get
            {
                return this._list;
            }
        }


        /// <summary>
        /// Because IList and ICollection are listed again, their members map to these public ones
        /// wherever the signatures match.
        /// </summary>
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
            ((ICollection)this.List).CopyTo(array, index);
        }
        public new System.Collections.IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator();
        }

        /// <summary>
        /// Returns the index of the appended item, as IList.Add expects.
        /// </summary>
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
                return this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        // The non-generic list members, which the collection editor uses, work on the same list;
        // CollectionBase's own would use its inner list, which nothing else reads.
        public new void Clear()
        {
            this.List.Clear();
        }

        /// <summary>
        /// The cast throws InvalidCastException for other types, while Contains, IndexOf and Remove
        /// use as, so a wrong type becomes a null lookup.
        /// </summary>
        int IList.Add(object value)
        {
            return this.Add((DataSource)value);
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as DataSource);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as DataSource);
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, (DataSource)value);
        }

        void IList.Remove(object value)
        {
            this.Remove(value as DataSource);
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (DataSource)value;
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
        /// Only raises Disposed; the sources and keys are kept.
        /// </summary>
        public void Dispose()
        {
            if (Disposed != null)
                Disposed(this, new EventArgs());
        }

        /// <summary>
        /// Runs no query itself; it only hands the statement to the handlers. An empty statement,
        /// when no source lacks a JoinSource, returns before either event.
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


        /// <summary>
        /// The SELECT for the collection: the source without a JoinSource is the FROM, LeftJoin and
        /// InnerJoin sources join on their keys, ExistJoin and NotExistJoin sources become EXISTS
        /// and NOT EXISTS conditions; Delayed sources are left out. "" when there is no root.
        /// </summary>
        public string paseStatement()
        {
            // The first source with no JoinSource is the root; other sources without a JoinSource
            // are skipped below. A non-empty JoinSource only marks a source as joined: the ON text
            // comes from keys whose SourceTable equals its DataSourceName.
            DataSource root = this.List.Find(source => string.IsNullOrEmpty(source.JoinSource));
            if (root == null)
                return "";
            List<string> fields = new List<string>(selectList(root));
            // Example: TableName Orders, DataSourceName O gives "[Orders] AS [O]".
            string from = string.Format("[{0}] AS [{1}]", root.TableName, root.DataSourceName);
            List<string> exists = new List<string>();
            foreach (DataSource source in this.List)
            {
                if (source == root || string.IsNullOrEmpty(source.JoinSource))
                    continue;
                // Delayed sources match no case and add nothing here.
                switch (source.LinkType)
                {
                    case DataSourceLinkType.LeftJoin:
                    case DataSourceLinkType.InnerJoin:
                        fields.AddRange(selectList(source));
                        from += string.Format(" {0} JOIN [{1}] AS [{2}] ON {3}",
                            source.LinkType == DataSourceLinkType.LeftJoin ? "LEFT" : "INNER",
                            source.TableName, source.DataSourceName, keyCondition(source, false));
                        break;
                    case DataSourceLinkType.ExistJoin:
                    case DataSourceLinkType.NotExistJoin:
                        exists.Add(string.Format("{0}EXISTS (SELECT 1 FROM [{1}] AS [{2}] WHERE {3})",
                            source.LinkType == DataSourceLinkType.NotExistJoin ? "NOT " : "",
                            source.TableName, source.DataSourceName, keyCondition(source, false)));
                        break;
                }
            }
            // Example: root O on Orders with no MaFields, plus InnerJoin L on Lines with one Equal
            // Field key (FieldName OrderId, ParentTable O, ParentFieldName Id) gives "SELECT
            // [O].*, [L].* FROM [Orders] AS [O] INNER JOIN [Lines] AS [L] ON [L].[OrderId] =
            // [O].[Id]". Joins appear in list order.
            string statement = "SELECT " + string.Join(", ", fields.ToArray()) + " FROM " + from;
            if (exists.Count > 0)
                statement += " WHERE " + string.Join(" AND ", exists.ToArray());
            return statement;
        }

        /// <summary>
        /// One SELECT for each Delayed source, its Field keys compared to parameters named after
        /// the parent fields; "" when there is none.
        /// </summary>
        public string paseDelayStatement()
        {
            // A Delayed source is taken whatever its JoinSource, including the root.
            List<string> statements = new List<string>();
            foreach (DataSource source in this.List)
            {
                if (source.LinkType != DataSourceLinkType.Delayed)
                    continue;
                string statement = string.Format("SELECT {0} FROM [{1}] AS [{2}]",
                    string.Join(", ", selectList(source)), source.TableName, source.DataSourceName);
                string condition = keyCondition(source, true);
                // With no keys for the source the statement has no WHERE and reads the whole
                // table.
                if (condition != "")
                    statement += " WHERE " + condition;
                statements.Add(statement);
            }
            // Example: Delayed L on Lines with Field key OrderId to Id gives "SELECT [L].* FROM
            // [Lines] AS [L] WHERE [L].[OrderId] = @Id"; more statements are joined with "; ".
            return string.Join("; ", statements.ToArray());
        }

        /// <summary>
        /// [source].[FieldName] AS [Alias] for each of the source's MaFields, or [source].* when it
        /// has none.
        /// </summary>
        private string[] selectList(DataSource source)
        {
            // A null or empty MaFields selects every column of the source.
            if (source.MaFields == null || source.MaFields.Length == 0)
                return new string[] { string.Format("[{0}].*", source.DataSourceName) };
            List<string> fields = new List<string>();
            foreach (DataField field in source.MaFields)
            {
                fields.Add(string.Format("[{0}].[{1}]", source.DataSourceName, field.FieldName)
                    + (string.IsNullOrEmpty(field.Alias) ? "" : string.Format(" AS [{0}]", field.Alias)));
            }
            return fields.ToArray();
        }

        /// <summary>
        /// The source's keys joined with AND: a Field key compares the field to
        /// [ParentTable].[ParentFieldName] (to @ParentFieldName when delayed), a FixValue key to
        /// @FieldName, whose value the caller takes from the key.
        /// </summary>
        private string keyCondition(DataSource source, bool delayed)
        {
            // Indexed by the JoinKeyOperator value, so the order here must match the enum: Equal 0
            // is "=", NotIn 6 is "NOT IN".
            string[] operators = { "=", "<>", ">", "<", ">=", "<=", "NOT IN" };
            List<string> conditions = new List<string>();
            foreach (DataSourceJoinKey key in this.JoinKeys)
            {
                // SourceTable is matched against the alias DataSourceName, not TableName, with
                // ordinal string comparison.
                if (key.SourceTable != source.DataSourceName)
                    continue;
                // A FixValue key always uses @FieldName, even when delayed; a Field key uses
                // @ParentFieldName when delayed and the parent column otherwise.
                string value = key.JoinKeyType == DataSourceJoinKeyType.FixValue ? "@" + key.FieldName
                    : delayed ? "@" + key.ParentFieldName
                    : string.Format("[{0}].[{1}]", key.ParentTable, key.ParentFieldName);
                // NOT IN needs a parenthesised list, so a FixValue key on Kind gives "[L].[Kind]
                // NOT IN (@Kind)".
                if (key.Operator == JoinKeyOperator.NotIn)
                    value = "(" + value + ")";
                conditions.Add(string.Format("[{0}].[{1}] {2} {3}", source.DataSourceName, key.FieldName, operators[(int)key.Operator], value));
            }
            return string.Join(" AND ", conditions.ToArray());
        }

        public void Save()
        {

        }

        /// <summary>
        /// False when a row of a source's Data leaves a NotNull field of its MaFields null or empty.
        /// </summary>
        public bool VaildWrite()
        {
            // Sources with no Data or no MaFields are not checked.
            foreach (DataSource source in this.List)
            {
                if (source.Data == null || source.MaFields == null)
                    continue;
                foreach (DataRow row in source.Data.Rows)
                {
                    // Fields of a deleted row cannot be read through the indexer, so deleted rows
                    // are skipped.
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    foreach (DataField field in source.MaFields)
                    {
                        // A missing column fails the check. DBNull converts to "", so it counts as
                        // empty, as a blank string does.
                        if (field.NotNull && (!source.Data.Columns.Contains(field.FieldName)
                            || string.IsNullOrEmpty(Convert.ToString(row[field.FieldName]))))
                            return false;
                    }
                }
            }
            return true;
        }

        public bool Delete()
        {
            return true;
        }
    }

}
