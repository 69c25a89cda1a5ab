using System;
using System.Windows.Forms;

namespace SelveLia.Components
{
    /// <summary>
    /// Context menu with a single "View details" item that opens the form linked to the current
    /// cell's combo-box column.
    /// </summary>
    public class ContextMenu : ContextMenuStrip
    {
        private ToolStripItem viewDetails;

        public ContextMenu()
            : base()
        {
            // The ampersand makes V the keyboard mnemonic; Items.Add returns the created item so
            // the click handler can be attached.
            viewDetails = this.Items.Add("&View details");
            viewDetails.Click +=new EventHandler(viewDetails_Click);
        }

        void viewDetails_Click(object sender, EventArgs e)
        {
            // Only sources of type DataGrid with a current cell are handled; no source, any other
            // control, or an empty grid makes the item do nothing.
            DataGrid grid = this.SourceControl as DataGrid;
            if (grid != null && grid.CurrentCell != null)
            {
                object value = grid.CurrentCell.Value;
                if (grid.Columns[grid.CurrentCell.ColumnIndex] is DataGridViewComboBoxColumn)
                {
                    DataGridViewComboBoxColumn column = grid.Columns[grid.CurrentCell.ColumnIndex] as DataGridViewComboBoxColumn;
                    // A string in the column's Tag is the form type name handed to FormHelper,
                    // together with the current cell value as the filter.
                    if (column.Tag is string)
                    {
                        FormHelper.ReffenceForm(column.Tag as string, value);
                    }
                }
            }
        }
    }
}
