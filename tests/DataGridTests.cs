/*
 * Drives the grid's filtering end to end. It opens the protected parsers that turn a typed value
 * into a row-filter clause, and it raises filter-menu clicks the way the mouse would. It then
 * checks the bound DataTable's view, or the ApplyFilter event when the grid is in database mode.
 * Further tests cover column creation, the context menu, the design-time column dialog and
 * painting a form with bordered controls.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelveLia.Components;
using Xunit;

namespace Tests
{
    public class DataGridTests
    {
        /// <summary>Opens the protected filter parsers of the grid.</summary>
        class ParsingGrid : SelveLia.Components.DataGrid
        {
            /// <summary>
            /// Exposes parseParameter so the theory below can call it directly.
            /// </summary>
            public string Include(string field, string value) { return parseParameter(field, value); }
            /// <summary>
            /// Exposes parseExcludeParameter for the exclusion theory.
            /// </summary>
            public string Exclude(string field, string value) { return parseExcludeParameter(field, value); }
        }

        static SelveLia.Components.DataGrid BoundGrid(DataTable table)
        {
            // The grid is not placed on a form, so it is given a BindingContext of its own before
            // DataSource is set. The tests then rely on column 0 being the bound Name column.
            SelveLia.Components.DataGrid grid = new SelveLia.Components.DataGrid();
            grid.BindingContext = new BindingContext();
            grid.DataSource = table;
            return grid;
        }

        static DataTable People()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            // Two of the three names start with A, so an "A" prefix filter leaves 2 rows out of 3.
            table.Rows.Add("Anna");
            table.Rows.Add("Bruno");
            table.Rows.Add("Arne");
            return table;
        }

        /// <summary>
        /// Puts the column index into the menu's Tag, then raises ItemClicked for the item whose
        /// text matches. First throws if no item has that text, so a renamed menu entry fails the
        /// test at this point.
        /// </summary>
        static void ClickFilterMenu(SelveLia.Components.DataGrid grid, int column, string item)
        {
            // What a mouse click on the item raises (Mono's PerformClick raises only the item's Click).
            grid.filterMenu.Tag = column;
            ToolStripItem clicked = grid.filterMenu.Items.Cast<ToolStripItem>().First(i => i.Text == item);
            // OnItemClicked is protected on ToolStrip, so it is reached through reflection. It
            // raises ItemClicked with the chosen item.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid.filterMenu, new object[] { new ToolStripItemClickedEventArgs(clicked) });
        }

        [Fact]
        public void FilterMenuFiltersTheBoundTableAndClearsIt()
        {
            DataTable table = People();
            using (SelveLia.Components.DataGrid grid = BoundGrid(table))
            {
                // The typed value is a bare "A". The Starts with item should turn it into "A*" in
                // the filter cell and into like 'A%' on the view.
                grid.Filter.setFileterValue(0, "A");
                ClickFilterMenu(grid, 0, "Starts with");
                Assert.Equal("( ([Name] like 'A%'))", table.DefaultView.RowFilter);
                Assert.Equal(2, table.DefaultView.Count);
                Assert.Equal("A*", grid.Filter.Value(0));

                // Clearing should empty the row filter and bring back all three rows.
                ClickFilterMenu(grid, 0, "Clear all filters");
                // Null and empty both count as no filter here.
                Assert.Equal("", table.DefaultView.RowFilter ?? "");
                Assert.Equal(3, table.DefaultView.Count);
            }
        }

        [Fact]
        public void DatabaseFilterSourceRaisesApplyFilterInstead()
        {
            DataTable table = People();
            using (SelveLia.Components.DataGrid grid = BoundGrid(table))
            {
                string applied = null;
                // In Database mode the built filter string goes to ApplyFilter handlers. The bound
                // view keeps an empty RowFilter and all 3 rows.
                grid.FilterSource = FilterSource.Database;
                grid.ApplyFilter += (s, f) => applied = f;
                grid.Filter.setFileterValue(0, "B");
                ClickFilterMenu(grid, 0, "Starts with");
                Assert.Equal("( ([Name] like 'B%'))", applied);
                Assert.Equal("", table.DefaultView.RowFilter);
                Assert.Equal(3, table.DefaultView.Count);
            }
        }

        /// <summary>
        /// Every non-empty result starts with " And ", so it can be appended to a filter already
        /// built. Plain values are trimmed, empty items are dropped, and the rest are gathered into
        /// one in list: "a, b,," gives ('a','b'). A lone "*" gives nothing. "*" inside a value
        /// becomes like with %. "!" gives &lt;&gt;, "1..5" gives a between pair, and
        /// comma-separated comparisons are joined with or. A single quote is doubled, and a table
        /// prefix stays outside the brackets.
        /// </summary>
        [Theory]
        [InlineData("Name", "a, b,,", " And (([Name] in ('a','b')))")]
        [InlineData("Name", "*", "")]
        [InlineData("Name", "A*", " And ( ([Name] like 'A%'))")]
        [InlineData("Name", "!x", " And ( ([Name] <> 'x'))")]
        [InlineData("Name", "1..5", " And ( (([Name] >= '1') and ([Name] <= '5')))")]
        [InlineData("Name", ">=3,..9", " And ( ([Name] >= '3') or ([Name] <= '9'))")]
        [InlineData("Name", "O'Brien", " And (([Name] in ('O''Brien')))")]
        [InlineData("t.Name", "a", " And ((t.[Name] in ('a')))")]
        public void ParseParameterRules(string field, string value, string expected)
        {
            using (ParsingGrid grid = new ParsingGrid())
            {
                Assert.Equal(expected, grid.Include(field, value));
            }
        }

        /// <summary>
        /// Exclusions are joined with and rather than or. "!''" compares with an empty string. A
        /// wildcard exclusion gives both a &lt;&gt; on the literal text and a not like clause.
        /// </summary>
        [Theory]
        [InlineData("!a,!b", " And ( ([Name] <> 'a') and ([Name] <> 'b'))")]
        [InlineData("!a,!''", " And ( ([Name] <> 'a') and ([Name] <> ''))")]
        [InlineData("!*x*", " And ( ([Name] <> '*x*') and ([Name] not like '%x%'))")]
        public void ParseExcludeParameterRules(string value, string expected)
        {
            using (ParsingGrid grid = new ParsingGrid())
            {
                Assert.Equal(expected, grid.Exclude("Name", value));
            }
        }

        [Fact]
        public void ColumnAddedByNameIsADataGridColumn()
        {
            using (SelveLia.Components.DataGrid grid = new SelveLia.Components.DataGrid())
            {
                // Add by name and header text should create the grid's own DataGridColumn type,
                // not a plain column.
                int index = grid.Columns.Add("Name", "Name header");
                Assert.IsType<DataGridColumn>(grid.Columns[index]);
                Assert.Equal("Name header", grid.Columns[index].HeaderText);
            }
        }

        [Fact]
        public void ClearAllFiltersOnADataSetBindingSource()
        {
            DataSet data = new DataSet();
            data.Tables.Add(People());
            using (SelveLia.Components.DataGrid grid = new SelveLia.Components.DataGrid())
            {
                grid.BindingContext = new BindingContext();
                // The source here is a BindingSource over a DataSet, with the table chosen by
                // name, rather than a DataTable. Clearing all filters should still leave
                // FilterString empty.
                grid.DataSource = new BindingSource(data, data.Tables[0].TableName);
                ClickFilterMenu(grid, 0, "Clear all filters");
                Assert.True(string.IsNullOrEmpty(grid.FilterString));
            }
        }

        [Fact]
        public void ViewDetailsWithoutACurrentCellDoesNothing()
        {
            using (Form form = new Form())
            using (SelveLia.Components.ContextMenu menu = new SelveLia.Components.ContextMenu())
            {
                SelveLia.Components.DataGrid grid = new SelveLia.Components.DataGrid();
                form.Controls.Add(grid);
                form.Show();
                // The open-form count is taken before the click, so any detail window opened by
                // the click would show up as a difference.
                int open = Application.OpenForms.Count;
                // What a right-click on the grid does (Mono's Show leaves SourceControl unset).
                typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(menu, new object[] { grid });
                menu.Show(grid, 5, 5);
                Assert.Null(grid.CurrentCell);
                // The first item is clicked while no cell is current. The form count must stay the
                // same.
                menu.Items[0].PerformClick();
                Assert.Equal(open, Application.OpenForms.Count);
            }
        }

        [Fact]
        public void InitComponentInDesignModeOpensTheSourceDialog()
        {
            using (DesignSurface surface = new DesignSurface())
            {
                // The surface is loaded with a Form root so that it provides an IDesignerHost and
                // its container.
                surface.BeginLoad(typeof(Form));
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                // This site reports DesignMode true and answers IWindowsFormsEditorService itself.
                // Its ShowDialog keeps the form and returns Cancel.
                EditorService site = new EditorService { Container = host.Container, Services = surface };
                DataGridColumn column = new DataGridColumn();
                column.initComponent(site);
                Assert.IsType<DataGridColumnDesignForm>(site.Dialog);
                // Because the dialog was cancelled, DateFields should still be empty.
                Assert.Equal("", column.DateFields);
                // Mono's surface leaves its root form open.
                ((Form)host.RootComponent).Dispose();
            }
        }

        [Fact]
        public void FormWithBorderedControlsPaints()
        {
            Exception thrown = null;
            // Exceptions thrown while painting inside the message loop reach
            // Application.ThreadException rather than the test. They are captured here, and the
            // handler is removed in finally.
            ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
            Application.ThreadException += handler;
            try
            {
                using (Form form = new Form())
                {
                    SelveLia.Components.DataGrid grid = BoundGrid(People());
                    form.Controls.Add(grid);
                    form.Controls.Add(new STextBox { BorderStyle = BorderStyle.FixedSingle, Top = 160 });
                    form.Controls.Add(new SListBox { BorderStyle = BorderStyle.FixedSingle, Top = 190 });
                    // Turning on the filter strip and the row index makes the paint pass draw them
                    // too.
                    grid.ShowFilter = true;
                    grid.ShowRowIndex = true;
                    form.Show();
                    form.Refresh();
                    // DoEvents processes the pending paint messages, so drawing happens before the
                    // form is disposed.
                    Application.DoEvents();
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Null(thrown);
        }
    }
}
