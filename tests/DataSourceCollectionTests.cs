/*
 * Checks how a DataSourceCollection turns its sources and join keys into SQL. Left joins become
 * JOIN clauses, exist joins become a WHERE EXISTS subquery, and delayed sources get a statement of
 * their own. The tests also check that Execute raises Executing then Executed with that statement,
 * that Cancel stops it, and that the list interfaces, design-time editors and write validation
 * work on the same sources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using SelveLia.Data;
using Xunit;

namespace Tests
{
    public class DataSourceCollectionTests
    {
        /// <summary>
        /// Builds a source aliased by name over a table, joined to joinSource with the given link
        /// type. A null joinSource marks the root.
        /// </summary>
        static DataSource Source(string name, string table, string joinSource, DataSourceLinkType linkType, params DataField[] fields)
        {
            DataSource source = new DataSource(name, table);
            source.JoinSource = joinSource;
            source.LinkType = linkType;
            source.MaFields = fields;
            return source;
        }

        static DataSourceJoinKey Key(string source, string field, string parent, string parentField)
        {
            // The constructor takes the field on the joining source and then the field on the
            // parent. The expected SQL shows these as [source].[field] = [parent].[parentField].
            DataSourceJoinKey key = new DataSourceJoinKey(field, parentField);
            key.SourceTable = source;
            key.ParentTable = parent;
            return key;
        }

        static DataSourceCollection Employees()
        {
            DataSourceCollection collection = new DataSourceCollection();
            DataField alias = new DataField("Name");
            alias.Alias = "EmployeeName";
            // The aliased field should appear as [emp].[Name] AS [EmployeeName] in the select
            // list.
            collection.Add(Source("emp", "Employee", null, DataSourceLinkType.LeftJoin, new DataField("Id"), alias));
            collection.Add(Source("dept", "Department", "emp", DataSourceLinkType.LeftJoin, new DataField("Title")));
            // An ExistJoin source has no fields. It adds no columns, only an EXISTS condition
            // built from its keys.
            collection.Add(Source("pay", "Payment", "emp", DataSourceLinkType.ExistJoin));
            collection.JoinKeys.Add(Key("dept", "Id", "emp", "DeptId"));
            // A FixValue key compares the field with a parameter named after it, not with a parent
            // column. With MoreOrEqual it renders as [pay].[Month] >= @Month.
            DataSourceJoinKey month = new DataSourceJoinKey(DataSourceJoinKeyType.FixValue, "Month", null, "2026-12");
            month.SourceTable = "pay";
            month.Operator = JoinKeyOperator.MoreOrEqual;
            collection.JoinKeys.Add(month);
            collection.JoinKeys.Add(Key("pay", "EmployeeId", "emp", "Id"));
            return collection;
        }

        [Fact]
        public void ExecuteRaisesExecutingThenExecutedWithTheStatement()
        {
            const string expected = "SELECT [emp].[Id], [emp].[Name] AS [EmployeeName], [dept].[Title]"
                + " FROM [Employee] AS [emp] LEFT JOIN [Department] AS [dept] ON [dept].[Id] = [emp].[DeptId]"
                + " WHERE EXISTS (SELECT 1 FROM [Payment] AS [pay] WHERE [pay].[Month] >= @Month AND [pay].[EmployeeId] = [emp].[Id])";
            DataSourceCollection collection = Employees();
            List<string> seen = new List<string>();
            bool cancel = false;
            collection.Executing += (s, e) => { seen.Add("executing " + e.Statement); e.Cancel = cancel; };
            collection.Executed += (s, e) => seen.Add("executed " + e.Statement);

            collection.Execute();
            // An empty collection must raise no Executing, so "empty" should never appear in the
            // list.
            DataSourceCollection empty = new DataSourceCollection();
            empty.Executing += (s, e) => seen.Add("empty");
            empty.Execute();
            Assert.Equal(new[] { "executing " + expected, "executed " + expected }, seen);

            seen.Clear();
            // With Cancel set, Executed is skipped and only the executing entry is recorded.
            cancel = true;
            collection.Execute();
            Assert.Equal(new[] { "executing " + expected }, seen);
        }

        [Fact]
        public void DelayedSourcesGetTheirOwnStatement()
        {
            DataSourceCollection collection = Employees();
            // No Delayed source exists yet, so the delayed statement is empty.
            Assert.Equal("", collection.paseDelayStatement());

            collection.Add(Source("note", "Note", "emp", DataSourceLinkType.Delayed));
            collection.JoinKeys.Add(Key("note", "EmployeeId", "emp", "Id"));
            // The delayed source selects all its columns. Its parent-side field becomes a
            // parameter, @Id, and the main statement leaves it out.
            Assert.Equal("SELECT [note].* FROM [Note] AS [note] WHERE [note].[EmployeeId] = @Id", collection.paseDelayStatement());
            Assert.DoesNotContain("note", collection.paseStatement());
        }

        [Fact]
        public void TheListInterfacesWorkOnTheDataSources()
        {
            DataSourceCollection collection = Employees();
            DataSource note = new DataSource("note", "Note");
            IList list = collection;
            // IList.Add returns the new index, 3 for the fourth source.
            Assert.Equal(3, list.Add(note));
            Assert.Same(note, list[3]);
            Assert.Equal(4, collection.Count);

            object[] copy = new object[4];
            list.CopyTo(copy, 0);
            Assert.Same(note, copy[3]);
            // Clearing through IList empties DataSources.
            list.Clear();
            Assert.Empty(collection.DataSources);
        }

        /// <summary>Opens the collection editor's list of items.</summary>
        class CollectionEditor : DataSourceConvertor
        {
            /// <summary>
            /// GetObjectsFromInstance is protected, so this subclass exposes it for the test.
            /// </summary>
            public CollectionEditor() : base(typeof(DataSourceCollection)) { }
            public IList Items(object instance) { return GetObjectsFromInstance(instance); }
        }

        [Fact]
        public void EditorsListTheDataSources()
        {
            DataSourceCollection collection = Employees();
            // The editor's items should be the sources themselves, in collection order.
            Assert.Equal(collection.DataSources, new CollectionEditor().Items(collection).Cast<DataSource>());

            // The edited instance is the dept join key, and the container holds the collection.
            // The drop-down picks its last entry, so "pay" is expected in place of "emp", with no
            // message box.
            EditorService editor = new EditorService { Container = new Container(), Instance = collection.JoinKeys[0] };
            editor.Container.Add(collection);
            int messages = ProgramFolder.MessageBoxes(() =>
                Assert.Equal("pay", new SourceConvertor().EditValue(editor, editor, "emp")));
            Assert.Equal(0, messages);
        }

        [Fact]
        public void VaildWriteNeedsEveryNotNullFieldFilled()
        {
            DataSourceCollection collection = Employees();
            // The Name field of the root source is marked NotNull. The second row's empty Name
            // should then fail validation until it is filled.
            collection[0].MaFields[1].NotNull = true;
            DataTable data = new DataTable();
            data.Columns.Add("Id");
            data.Columns.Add("Name");
            data.Rows.Add("1", "Anna");
            data.Rows.Add("2", "");
            collection[0].Data = data;
            Assert.False(collection.VaildWrite());

            data.Rows[1]["Name"] = "Bruno";
            Assert.True(collection.VaildWrite());
        }
    }
}
